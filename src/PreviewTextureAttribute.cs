/*
 * Property attribute carrying a preview scale and an expiry value, plus runtime-only fields
 * (request, cached texture, last rect) that are kept out of serialization.
 */
using System;
using UnityEngine;

public class PreviewTextureAttribute: PropertyAttribute 
{
    public float scalePercent;

	[NonSerialized]
	public WWW www;
	[NonSerialized]
	public Texture2D cached;
	[NonSerialized]
	public Rect lastPosition = new Rect(0,0,0,0);
	[NonSerialized]
	public long expire = 6000000000;

    public PreviewTextureAttribute() : base() {
    }

	public PreviewTextureAttribute(int expire, float scalePercent = 0.75f) : base() {
		// The cast to long happens before the multiplication, so 300 becomes 3,000,000,000 instead
		// of overflowing int.
		this.expire = (long)expire * 1000 * 10000;
        this.scalePercent = scalePercent;
	}
}
