/*
 * Animation that shows textures on a RawImage, copying the texture list into frames on each Play
 * so reversal leaves textures untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextureAnimation : GraphicAnimation
{
    [SerializeField]
	private RawImage target;

    // Exposición a Editor
    [SerializeField]
    private List<Texture2D> textures;

    // Datos usados para la animacion
    private List<Texture2D> frames;

    protected override void Awake()
	{
		// The base Awake is empty, so calling it before finding the target changes nothing.
		base.Awake();
		if (!target) {
			target = GetComponent<RawImage>();
		}
	}

	protected override bool HasTarget
	{
		get { return target != null; }
	}

    public override int ItemCount
    {
        get { return frames.Count; }
    }

    public List<Texture2D> Textures {
        get { return textures; }
    }

    protected override void ChangeTexture(int index)
    {
        target.texture = frames[index];
        // Snap resizes the RawImage to each texture's native size.
        if (Snap) {
            target.SetNativeSize();
        }
    }

    public void Play(List<Texture2D> textures, bool reverse, bool reset = true, bool applyTexture = true) {
        // Replaces the editor list, which later plays and Stop also read.
        this.textures = textures;
        Play(reverse, reset, applyTexture);
    }

    protected override void Play(bool reverse, bool reset = true, bool applyTexture = true)
    {
        frames = new List<Texture2D>(textures);
        if (reverse) {
            frames.Reverse();
        }

        base.Play(reverse, reset, applyTexture);
    }

    public override void Stop(bool applyTexture = true)
    {
        if (frames == null) {
            // Without a prior Play, frames points at the textures list itself rather than a copy.
            frames = textures;
        }
        base.Stop(applyTexture);
    }
}
