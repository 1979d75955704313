/*
 * Skips the clip on click by calling End on the player's video controller, unless disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIVideoSkip : UIVideoBaseItem, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData) {
        if (!IsEnabled) {
            return;
        }
        videoPlayer.VideoController.End();
    }
}
