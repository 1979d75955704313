/*
 * Replaces a Graphic's colour with a copy that differs only in alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UIExtensions
{
	public static void ChangeAlpha(this Graphic source, float alpha)
	{
		source.color = new Color(source.color.r, source.color.g, source.color.b, alpha);
	}

}
