// Stand-in for Facebook.Unity.FB (the Facebook SDK is not on this machine): Init calls back at once, and
// FeedShare prints the post it was given to standard output and answers with a result without error
// (before Init it posts nothing and answers with an error).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity {
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public static class FB {
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete) {
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback) {
			if (!IsInitialized) {
				if (callback != null) callback(new ShareResult(null, "FB.Init has not been called"));
				return;
			}
			var post = new Dictionary<string, string> {
				{ "to", toId },
				{ "link", link != null ? link.ToString() : null },
				{ "title", linkName },
				{ "caption", linkCaption },
				{ "description", linkDescription },
				{ "picture", picture != null ? picture.ToString() : null },
				{ "media_source", mediaSource }
			};
			Console.WriteLine("[Facebook] Feed post");
			foreach (var field in post) {
				Console.WriteLine("  " + field.Key + ": " + field.Value);
			}
			if (callback != null) callback(new ShareResult(JsonConvert.SerializeObject(post), null));
		}
	}
}
