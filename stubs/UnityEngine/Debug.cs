// Stand-in for UnityEngine.Debug (Unity is not on this machine): log lines go to standard output,
// warnings and errors marked as such.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Write("", message);
		}

		public static void LogWarning(object message) {
			Write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context) {
			Write("Warning: ", message);
		}

		public static void LogWarningFormat(string format, params object[] args) {
			Write("Warning: ", string.Format(format, args));
		}

		public static void LogError(object message) {
			Write("Error: ", message);
		}

		public static void LogErrorFormat(string format, params object[] args) {
			Write("Error: ", string.Format(format, args));
		}

		public static void LogErrorFormat(Object context, string format, params object[] args) {
			Write("Error: ", string.Format(format, args));
		}

		// The exception's type, message and stack trace.
		public static void LogException(Exception exception) {
			Write("Error: ", exception);
		}

		static void Write(string kind, object message) {
			Console.Out.WriteLine(kind + (message != null ? message.ToString() : "Null"));
		}
	}
}
