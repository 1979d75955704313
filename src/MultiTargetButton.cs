/*
 * A Button that applies its colour-tint transition to an array of graphics, cross-fading each one
 * to the colour for the current selection state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MultiTargetButton : Button
{
	[SerializeField]
	private Graphic[] targetGraphics;

	public bool GraphicsRaycastTarget
	{
		set
		{
			targetGraphics.ForEach (t => t.raycastTarget = value);
		}
	}

	protected override void DoStateTransition (SelectionState state, bool instant)
	{
		Color tintColor;
		switch (state)
		{
			case SelectionState.Normal:
				tintColor = colors.normalColor;
				break;
			case SelectionState.Highlighted:
				tintColor = colors.highlightedColor;
				break;
			case SelectionState.Pressed:
				tintColor = colors.pressedColor;
				break;
			case SelectionState.Disabled:
				tintColor = colors.disabledColor;
				break;
			// States without a case of their own tint to black before the multiplier is applied.
			default:
				tintColor = Color.black;
				break;
		}

		if (gameObject.activeInHierarchy)
		{
			switch (transition)
			{
				case Transition.ColorTint:
					ColorTween(tintColor * colors.colorMultiplier, instant);
					break;
				// Only ColorTint is handled; sprite swap or animation transitions throw while the
				// object is active in the hierarchy.
				default:
					throw new NotSupportedException();
			}
		}
	}

	private void ColorTween (Color targetColor, bool instant)
	{
		if (targetGraphics == null)
			return;
		
		foreach (var targetGraphic in targetGraphics)
		{
			// Unassigned or destroyed entries are skipped, and a zero duration makes the colour
			// change instant.
			if (!targetGraphic)
				continue;
			targetGraphic.CrossFadeColor (targetColor, instant ? 0.0f : colors.fadeDuration, true, true);
		}
	}

}
