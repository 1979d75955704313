/*
 * Sizes a RawImage around its parent's centre to match its texture's aspect ratio, using the size
 * and ratios from the Stretch base class's GetData. ScaleToFit shrinks one side of that size and
 * StretchToFill keeps it as is. ScaleAndCrop also keeps the size but narrows uvRect so only part
 * of the texture shows; cropPivot places that part and uvOffset shifts it. Setting any of the
 * three properties re-runs the layout, and swapping the texture counts as a change.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(RawImage))]
public class StretchRawImage : Stretch
{
	[SerializeField]
	private ScaleMode scale = ScaleMode.ScaleToFit;

	[SerializeField]
	private CropPivots cropPivot = CropPivots.Center;

	[SerializeField]
	private Vector2 uvOffset;

	public ScaleMode Scale
	{
		get
		{
			return scale;
		}
		set
		{
			scale = value;
			DoStretch ();
		}
	}

	public CropPivots CropPivot
	{
		get
		{
			return cropPivot;
		}
		set
		{
			cropPivot = value;
			DoStretch ();
		}
	}

	public Vector2 UvOffset
	{
		get
		{
			return uvOffset;
		}
		set
		{
			uvOffset = value;
			DoStretch ();
		}
	}

	private RawImage rawImage;
	private Texture previousTexture;
	private RectTransform rawImageRect;

	protected override float targetWidth
	{
		get
		{
			return rawImage.texture.width;
		}
	}

	protected override float targetHeight
	{
		get
		{
			return rawImage.texture.height; 
		}
	}

	protected override void Awake()
	{
		base.Awake ();
		rawImage = GetComponent<RawImage> ();
		rawImageRect = rawImage.GetComponent<RectTransform> ();
	}

	protected override void Start ()
	{
		base.Start ();
		DoStretch ();
		previousTexture = rawImage.texture;
	}

	protected override void Update ()
	{
		base.Update ();
		// Recorded after base.Update, so any HasChanged call made during that update still
		// compares against the previous frame's texture.
		if (rawImage)
			previousTexture = rawImage.texture;
	}

	protected override bool CanStretch ()
	{
		// Unity's bool conversion makes this false for a missing or destroyed texture.
		return rawImage.texture;
	}

	protected override bool HasChanged ()
	{
		return rawImage && (base.HasChanged () || (rawImage.texture && rawImage.texture != previousTexture));
	}

	public override void DoStretch ()
	{
		if (!CanStretch ())
			return;

		Vector3 targetScreenSize;
		float targetRatio, screenRatio;
		GetData (out targetScreenSize, out targetRatio, out screenRatio);

		switch (scale)
		{
			case ScaleMode.ScaleAndCrop:
				float uvx, uvy, uvw, uvh;
				if (screenRatio > targetRatio)
				{
					uvw = 1;
					uvh = targetRatio / screenRatio;
					// Only vertical cropping happens in this branch, so the horizontal part of the
					// pivot is ignored. For example, targetRatio 1 and screenRatio 2 give uvh 0.5,
					// with uvy 0.25 for Center, 0.5 for Top and 0 for Bottom.
					if (cropPivot == CropPivots.Center || cropPivot == CropPivots.Left || cropPivot == CropPivots.Right)
					{
						uvx = 0;
						uvy = (1 - targetRatio / screenRatio) / 2f;
					}
					else if (cropPivot == CropPivots.Top || cropPivot == CropPivots.TopLeft || cropPivot == CropPivots.TopRight)
					{
						uvx = 0;
						uvy = 1 - targetRatio / screenRatio;
					}
					else
					{
						uvx = 0;
						uvy = 0;
					}
				}
				else
				{
					// Mirror case with horizontal cropping: screenRatio 0.5 against targetRatio 1
					// gives uvw 0.5, with uvx 0.25 at Center, 0 for the left pivots and 0.5 for
					// the right ones.
					uvw = screenRatio / targetRatio;
					uvh = 1;
					if (cropPivot == CropPivots.Center || cropPivot == CropPivots.Top || cropPivot == CropPivots.Bottom)
					{
						uvx = (1 - screenRatio / targetRatio) / 2f;
						uvy = 0;
					}
					else if (cropPivot == CropPivots.Left || cropPivot == CropPivots.TopLeft || cropPivot == CropPivots.BottomLeft)
					{
						uvx = 0;
						uvy = 0;
					}
					else
					{
						uvx = 1 - screenRatio / targetRatio;
						uvy = 0;
					}
				}
				rawImage.uvRect = new Rect(uvx+uvOffset.x, uvy+uvOffset.y, uvw, uvh);
				break;
			case ScaleMode.ScaleToFit:
				if (screenRatio > targetRatio)
					targetScreenSize.x *= targetRatio / screenRatio;
				else
					targetScreenSize.y *= screenRatio / targetRatio;
				break;
			case ScaleMode.StretchToFill:
				break;
		}

		if (scale != ScaleMode.ScaleAndCrop)
			rawImage.uvRect = new Rect(0, 0, 1, 1);

		rawImageRect.anchorMin = Vector2.one * 0.5f;
		rawImageRect.anchorMax = Vector2.one * 0.5f;
		rawImageRect.sizeDelta = new Vector2(Mathf.RoundToInt(targetScreenSize.x), Mathf.RoundToInt(targetScreenSize.y));
	}

	public enum CropPivots
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

}
