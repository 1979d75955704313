/*
 * Each method replaces one axis of a RectTransform's anchored position, anchor or pivot, building
 * a new Vector2 that keeps the other axis.
 */
using UnityEngine;

public static class RectTransformExtensions
{
	public static void SetAnchoredPositionX(this RectTransform source, float x)
	{
		// The property returns a struct copy, so one component can't be set in place; the whole
		// vector is assigned back.
		source.anchoredPosition = new Vector2(x, source.anchoredPosition.y);
	}

	public static void SetAnchoredPositionY(this RectTransform source, float y)
	{
		source.anchoredPosition = new Vector2(source.anchoredPosition.x, y);
	}

	public static void SetAnchorMinX(this RectTransform source, float x)
	{
		source.anchorMin = new Vector2(x, source.anchorMin.y);
	}

	public static void SetAnchorMaxX(this RectTransform source, float x)
	{
		source.anchorMax = new Vector2(x, source.anchorMax.y);
	}

	public static void SetPivotX(this RectTransform source, float x)
	{
		source.pivot = new Vector2(x, source.pivot.y);
	}
}
