public partial class UIVideoPlayer
{
	/// <summary>
	/// Puts the items in the stopped state, unless a clip already plays (a clip started before the
	/// player's first Start).
	/// </summary>
	void Init()
	{
		if (this.videoController.IsPlaying) return;

		OnVideoStopped(this.videoController);
	}
}
