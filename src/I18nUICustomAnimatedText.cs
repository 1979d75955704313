/*
 * Drives a UI Text from a string supplied at runtime through Init rather than looked up by id. The
 * first value appears at once; later culture changes fade the label out and back in through
 * UITextFader.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class I18nUICustomAnimatedText : MonoBehaviour
{
    private Text text;
    private I18nBaseString i18nString;
    private UITextFader fader;

    private void Awake()
    {
        text = GetComponent<Text>();
        fader = new UITextFader(text);

        // Subscribes in Awake, so culture changes before Init are ignored by the null check in
        // CultureChanged.
        LocaleManager.GetInstance().OnCultureChanged += CultureChanged;
    }

    public void Init(I18nBaseString i18nString)
    {
        this.i18nString = i18nString;
        // Init on the fader sets the text immediately without animating.
        fader.Init(i18nString[LocaleManager.GetInstance().CurrentCulture]);
    }

    private void OnDestroy()
    {
        if (LocaleManager.GetInstance())
        {
            LocaleManager.GetInstance().OnCultureChanged -= CultureChanged;
        }
    }

    private void CultureChanged(LocaleManager sender, CultureInfo currentCulture)
    {
        if (i18nString != null)
        {
            fader.Text = i18nString[currentCulture];
        }
    }
}
