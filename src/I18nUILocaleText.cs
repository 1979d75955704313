/*
 * Writes the localized label into the sibling UI Text component. Subclasses can override Set to
 * change how text is applied while playing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class I18nUILocaleText : I18nUILocaleBase
{
    protected Text text;

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
    }

    protected override void SetLabel(string text)
    {
        // Outside play mode the component is looked up on each call instead of using the field
        // cached in Awake.
        if (!Application.isPlaying)
        {
            SetText(GetComponent<Text>(), text);
        }
        else
        {
            Set(text);
        }
    }

    protected virtual void Set(string text)
    {
        SetText(this.text, text);
    }

    protected override void SetText(Text textComponent, string text)
    {
        textComponent.text = text;
    }
}
