// Stand-in for RenderHeads.Media.AVProVideo's IMediaControl and IMediaInfo (AVPro Video is not on this
// machine): the playback controls and the clip facts a MediaPlayer gives through Control and Info.
// Times are in milliseconds.
namespace RenderHeads.Media.AVProVideo {
	public interface IMediaControl {
		void Play();
		void Pause();
		void Stop();
		void Rewind();
		void Seek(float timeMs);
		float GetCurrentTimeMs();
		bool IsPlaying();
		bool IsSeeking();
		bool IsBuffering();
		bool IsLooping();
		void SetLooping(bool looping);
		void SetVolume(float volume);
		float GetVolume();
	}

	public interface IMediaInfo {
		float GetDurationMs();
		int GetVideoWidth();
		int GetVideoHeight();
	}
}
