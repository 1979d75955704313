// Stand-in for RenderHeads.Media.AVProVideo.DisplayUGUI (AVPro Video is not on this machine): the UI element
// that shows the frames of the MediaPlayer set in _mediaPlayer, keeping the video's aspect ratio when
// _keepAspectRatio is set.
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo {
	public class DisplayUGUI : MaskableGraphic {
		public MediaPlayer _mediaPlayer;
		public bool _keepAspectRatio = true;
	}
}
