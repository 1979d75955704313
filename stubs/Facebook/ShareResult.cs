// Stand-in for Facebook.Unity's result types (the Facebook SDK is not on this machine): what FB.FeedShare
// answers with.
namespace Facebook.Unity {
	public interface IResult {
		string Error { get; }
		string RawResult { get; }
	}

	public interface IShareResult : IResult {
	}

	internal class ShareResult : IShareResult {
		internal ShareResult(string rawResult, string error) {
			RawResult = rawResult;
			Error = error;
		}

		public string Error { get; private set; }
		public string RawResult { get; private set; }
	}
}
