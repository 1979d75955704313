/*
 * A locale text label that cross-fades to new text on culture or format changes instead of
 * replacing it at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class I18nUILocaleAnimatedText : I18nUILocaleText
{
    private UITextFader textFader;

    protected override void Awake()
    {
        // Runs first so the base class has cached the Text component that the fader animates.
        base.Awake();
        textFader = new UITextFader(text, (targetText) => { SetText(text, targetText); });
    }

    protected override void Set(string text)
    {
        textFader.Text = text;
    }
}
