using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps its RectTransform no taller than maxHeight once the layout has sized it.
/// </summary>
public class LayoutSizeLimit : MonoBehaviour
{
    [SerializeField]
    private float maxHeight;

    public void Calculate()
    {
        var rectTransform = GetComponent<RectTransform>();

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        if (rectTransform.rect.height > maxHeight)
        {
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, maxHeight);
        }
    }
}
