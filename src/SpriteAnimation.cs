/*
 * Animation that shows sprites on a UI Image, copying the sprite list into frames on each Play so
 * reversal leaves sprites untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : GraphicAnimation {
    [SerializeField]
	private Image target;

    // Exposición a Editor
    [SerializeField]
    private List<Sprite> sprites;

    // Datos usados para la animacion
    private List<Sprite> frames;

	protected override void Awake()
	{
		if (!target) {
			// Falls back to an Image on the same GameObject.
			target = GetComponent<Image>();
		}
		base.Awake();
	}

	protected override bool HasTarget
	{
		get { return target != null; }
	}

    public override int ItemCount
    {
        get { return frames.Count; }
    }

    public List<Sprite> Sprites {
        get { return sprites; }
    }

    public void Play(List<Sprite> sprites, bool reverse, bool reset = true, bool applyTexture = true) {
        this.sprites = sprites;
        Play(reverse, reset, applyTexture);
    }

    protected override void Play(bool reverse, bool reset = true, bool applyTexture = true)
    {
        // Frames are rebuilt from sprites on each call, so list changes take effect on the next
        // Play.
        frames = new List<Sprite>(sprites);
        if (reverse) {
            frames.Reverse();
        }

        base.Play(reverse, reset, applyTexture);
    }

    public override void Stop(bool applyTexture = true)
    {
        if (frames == null) {
            // Without a prior Play, frames points at the sprites list itself rather than a copy.
            frames = sprites;
        }
        base.Stop(applyTexture);
    }

    protected override void ChangeTexture(int index)
    {
        target.sprite = frames[index];
        // Snap resizes the Image to the sprite's native size on every frame.
        if (Snap) {
            target.SetNativeSize();
        }
    }
}
