// Stand-in for UnityEngine.Screen (Unity is not on this machine): a plain 1920x1080 window; full screen and the sleep
// timeout are kept as set (the stand-in has no display to resize or dim).
namespace UnityEngine {
	public static class Screen {
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }

		public static bool fullScreen { get; set; }

		// SleepTimeout.NeverSleep, SleepTimeout.SystemSetting or seconds.
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
