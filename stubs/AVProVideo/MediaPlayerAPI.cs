/*
 * Declares AVPro enums for error codes and alpha packing arrangements.
 */
namespace RenderHeads.Media.AVProVideo {
	/// <summary>
	/// Error code
	/// </summary>
	public enum ErrorCode {
		/// <summary>
		/// No error
		/// </summary>
		None = 0,
		LoadFailed = 100,
	}
	public enum AlphaPacking {
		None = 0,
		TopBottom = 1,
		LeftRight = 2,
	}
}
