// Stand-in for RenderHeads.Media.AVProVideo.DisplayUGUI (AVPro Video is not on this machine): the UI element
// that shows a MediaPlayer's frames, keeping the video's aspect ratio when _keepAspectRatio is set.
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo {
	public class DisplayUGUI : MaskableGraphic {
		public bool _keepAspectRatio = true;
	}
}
