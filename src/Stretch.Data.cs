using UnityEngine;

public abstract partial class Stretch
{
    /// <summary>
    /// The area to fill (the bounds, or else the screen in canvas units; a width or height above
    /// zero replaces that side), and the width to height ratios of the target and of the area.
    /// </summary>
    protected void GetData(out Vector3 size, out float targetRatio, out float screenRatio)
    {
        Vector2 area = bounds ? bounds.rect.size : new Vector2(Screen.width, Screen.height) * ScaleFactor;

        size = new Vector3(width > 0 ? width : area.x, height > 0 ? height : area.y, 0);
        targetRatio = targetWidth / targetHeight;
        screenRatio = size.x / size.y;
    }
}
