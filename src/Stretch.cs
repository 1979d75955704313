/*
 * Base for components that resize a UI element. Setting Width, Height or Bounds restretches at
 * once, and each Update restretches when HasChanged reports a change: no bounds, bounds replaced
 * since the last frame, or the bounds transform flagged as changed. Subclasses supply the target
 * size and the stretch itself.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract partial class Stretch : MonoBehaviour
{
    protected CanvasScaler canvasScaler;

    [SerializeField]
    private float width;

    [SerializeField]
    private float height;

    [SerializeField]
    private RectTransform bounds;

    private RectTransform previousBounds;

    protected float ScaleFactor
    {
        get
        {
            // Reference height over screen height, e.g. 1080 / 720 = 1.5; it stays 1 until Start
            // finds a CanvasScaler, or if there is none.
            return canvasScaler ? canvasScaler.referenceResolution.y / Screen.height : 1;
        }
    }

    public float Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
            DoStretch();
        }
    }
    public float Height
    {
        get
        {
            return height;
        }
        set
        {
            height = value;
            DoStretch();
        }
    }

    public RectTransform Bounds
    {
        get
        {
            return bounds;
        }
        set
        {
            bounds = value;
            DoStretch();
        }
    }

    protected virtual bool HasChanged()
    {
        return !bounds || bounds != previousBounds || bounds.hasChanged;
    }

    protected virtual void Awake() { }

    protected virtual void Start()
    {
        canvasScaler = GetComponentInParent<CanvasScaler>();

        // Seeded so the first Update does not see the bounds as replaced.
        previousBounds = bounds;
    }

    protected virtual void Update()
    {
        if (HasChanged())
        {
            DoStretch();
        }

        // Recorded after the check so the next frame compares against this frame's bounds.
        previousBounds = bounds;
    }
    protected abstract float targetWidth { get; }
    protected abstract float targetHeight { get; }

    protected abstract bool CanStretch();
    public abstract void DoStretch();
}
