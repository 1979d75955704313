// Stand-in for UnityEngine.WWW (Unity is not on this machine): fetches a URL in the background and is waited on in
// a coroutine (see keepWaiting). file: URLs read the file; http(s) URLs make the real GET request. On failure error
// holds the HTTP status line ("404 Not Found") or the failure's message; it is null on success.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction {
		readonly ManualResetEventSlim finished = new ManualResetEventSlim();
		volatile bool done;
		byte[] data = new byte[0];
		string failure;

		public WWW(string url) {
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) {
				Finish(null, "Invalid URL: " + url);
				return;
			}
			if (uri.IsFile) {
				Read(uri.LocalPath);
				return;
			}
			ThreadPool.QueueUserWorkItem(_ => Fetch(uri));
		}

		// Asked once a frame by the waiting coroutine. The stand-in's frames take no time, so while the answer is
		// not in, the frame waits for it up to a frame's length, as a frame of the engine lasts that long.
		public override bool keepWaiting {
			get {
				if (!done)
					finished.Wait(TimeSpan.FromSeconds(Player.FrameTime));
				return !done;
			}
		}

		public string error { get { return done ? failure : null; } }

		// The body as UTF-8, without a byte order mark.
		public string text {
			get {
				byte[] b = done ? data : new byte[0];
				int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, start, b.Length - start);
			}
		}

		void Read(string path) {
			try {
				Finish(File.ReadAllBytes(path), null);
			}
			catch (Exception e) {
				Finish(null, "Couldn't open file " + path + ": " + e.Message);
			}
		}

		void Fetch(Uri uri) {
			HttpWebResponse response = null;
			try {
				try {
					response = (HttpWebResponse)WebRequest.Create(uri).GetResponse();
				}
				catch (WebException e) when (e.Response is HttpWebResponse) {
					response = (HttpWebResponse)e.Response;
				}
				int status = (int)response.StatusCode;
				string statusLine = status < 400 ? null : status + " " + response.StatusDescription;
				Finish(ReadBody(response), statusLine);
			}
			catch (Exception e) {
				Finish(null, e.Message);
			}
			finally {
				if (response != null)
					response.Close();
			}
		}

		static byte[] ReadBody(WebResponse response) {
			using (var stream = response.GetResponseStream())
			using (var memory = new MemoryStream()) {
				stream.CopyTo(memory);
				return memory.ToArray();
			}
		}

		void Finish(byte[] body, string message) {
			if (body != null)
				data = body;
			failure = message;
			done = true;
			finished.Set();
		}
	}
}
