// Stand-in for RenderHeads.Media.AVProVideo.MediaPlayerEvent (AVPro Video is not on this machine): the
// event a MediaPlayer raises from its Update as the clip opens, plays, ends, closes or fails.
using System;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo {
	[Serializable]
	public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode> {
		public enum EventType {
			MetaDataReady,
			ReadyToPlay,
			Started,
			FirstFrameReady,
			FinishedPlaying,
			Closing,
			Error
		}
	}
}
