/*
 * Sizes an Image's rect from its sprite. Anchors are centred and, in ScaleToFit, one axis of the
 * computed size is shrunk so the aspect matches the sprite's; StretchToFill keeps the computed
 * size as is. It restretches on Start, whenever a different non-null sprite appears, and whenever
 * the base reports a change, in edit mode too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode, RequireComponent(typeof(Image))]
public class StretchImage : Stretch
{
    private Image image;
    private Sprite previousSprite;
    private RectTransform imageRect;

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleToFit = 1
    }

    [SerializeField]
    private ScaleMode scale = ScaleMode.ScaleToFit;

    public ScaleMode Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
            DoStretch();
        }
    }

    /// <summary>
    /// Taken from the sprite's rect, so it may only be read while CanStretch holds.
    /// </summary>
    protected override float targetWidth
    {
        get
        {
            return image.sprite.rect.width;
        }
    }

    protected override float targetHeight
    {
        get
        {
            return image.sprite.rect.height;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        image = GetComponent<Image>();

        imageRect = image.GetComponent<RectTransform>();
    }

    protected override void Start()
    {
        base.Start();

        DoStretch();

        previousSprite = image.sprite;
    }

    protected override void Update()
    {
        base.Update();

        previousSprite = image.sprite;
    }

    protected override bool CanStretch()
    {
        return image.sprite;
    }

    protected override bool HasChanged()
    {
        return base.HasChanged() || image.sprite && image.sprite != previousSprite;
    }

    public override void DoStretch()
    {
        if (!CanStretch())
        {
            return;
        }

        Vector3 size;
        float targetRatio, screenRatio;
        GetData(out size, out targetRatio, out screenRatio);

        switch (scale)
        {
            // Example: screenRatio 2 and targetRatio 1 halve x. Otherwise y is scaled by
            // screenRatio / targetRatio, so 0.5 against 1 halves y.
            case ScaleMode.ScaleToFit:
                if (screenRatio > targetRatio)
                {
                    size.x *= targetRatio / screenRatio;
                } else
                {
                    size.y *= screenRatio / targetRatio;
                }
                break;
            
            case ScaleMode.StretchToFill:
                break;
        }

        // With both anchors at the centre, sizeDelta equals the rect's actual size.
        imageRect.anchorMin = Vector2.one * .5f;
        imageRect.anchorMax = Vector2.one * .5f;
        // Rounded to whole units.
        imageRect.sizeDelta = new Vector2(Mathf.RoundToInt(size.x), Mathf.RoundToInt(size.y));
    }
}
