/*
 * Turns each ScrollRect axis off while the content fits inside this object's rect and back on when
 * the content overflows. It never enables an axis that was off at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectDragEnabler : MonoBehaviour
{
	private ScrollRect scrollRect;
	private RectTransform rectTransform;

	private bool defaultVerticalEnabled, defaultHorizontalEnabled;
	private bool wasVerticalEnabled, wasHorizontalEnabled;

	private void Awake()
	{
		scrollRect = GetComponent<ScrollRect> ();
		rectTransform = GetComponent<RectTransform> ();

		defaultVerticalEnabled = scrollRect.vertical;
		defaultHorizontalEnabled = scrollRect.horizontal;

		wasVerticalEnabled = defaultVerticalEnabled;
		wasHorizontalEnabled = defaultHorizontalEnabled;
	}

	private void Update()
	{
		bool enableVertical = scrollRect.content.rect.height > rectTransform.rect.height;
		if (!defaultVerticalEnabled)
			enableVertical = false;
		bool enableHorizontal = scrollRect.content.rect.width > rectTransform.rect.width;
		if (!defaultHorizontalEnabled)
			enableHorizontal = false;

		// Writes only when the wanted value differs from last frame's. It then records what the
		// ScrollRect actually holds, so a change made elsewhere is picked up on the next frame.
		if (enableVertical != wasVerticalEnabled)
			scrollRect.vertical = enableVertical;
		if (enableHorizontal != wasHorizontalEnabled)
			scrollRect.horizontal = enableHorizontal;
		
		wasVerticalEnabled = scrollRect.vertical;
		wasHorizontalEnabled = scrollRect.horizontal;
	}

}
