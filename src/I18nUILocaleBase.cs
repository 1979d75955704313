/*
 * Base for components that show a localized text chosen by textId, which has the form
 * "group_text". On Start it finds the LocaleManager and fetches the I18nBaseString once data is
 * loaded. Each culture change then picks a language code, optionally formats the text with stored
 * arguments, adds the prefix and suffix, applies letter case, and hands the result to the subclass
 * through SetLabel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public abstract class I18nUILocaleBase : MonoBehaviour
{
    /// <summary>
    /// A localeIndex of 0 means "follow the manager's current culture"; any other value pins a
    /// fixed culture.
    /// </summary>
    private const int CurrentCulture = 0;

    private LocaleManager localeManager;

    public enum Case
    {
        None,
        Upper,
        Lower,
        Capitalize
    }

    [SerializeField] public string textId;
    [SerializeField] public string textPopupId;
    [SerializeField] private string preffix;
    [SerializeField] private string suffix;
    [SerializeField] private Case textCase;
    [SerializeField] private int localeIndex;

    protected I18nBaseString i18nString;
    private string currentLanguageCode;

    protected abstract void SetLabel(string text);

    /// <summary>
    /// Kept so a culture change can reformat the new language's text with the same arguments.
    /// </summary>
    private List<object> args = new List<object>();

    protected abstract void SetText(UnityEngine.UI.Text textComponent, string text);

    public string Preffix { get => preffix; set => preffix = value; }
    public string Suffix { get => suffix; set => suffix = value; }
    public Case TextCase { get => textCase; set => textCase = value; }

    /// <summary>
    /// Throws if read before OnLoaded has fetched the string. Yields null for a language the string
    /// has no entry for.
    /// </summary>
    protected string currentText { get { return i18nString[currentLanguageCode]; } }

    protected virtual void Awake() { }

    protected virtual void Start()
    {
        localeManager = LocaleManager.GetInstance(gameObject);
        localeManager.OnCultureChanged += OnCultureChanged;

        // When already loaded, the text is fetched before the first culture update, because the
        // update reads currentText.
        if (localeManager.Loaded)
        {
            OnLoaded(null);
            OnCultureChanged(localeManager, localeManager.CurrentCulture);
        }
        else
        {
            localeManager.OnLoadCompleted += OnLoaded;
        }
    }

    protected virtual void OnDestroy()
    {
        if (localeManager)
        {
            localeManager.OnCultureChanged -= OnCultureChanged;
        }
    }

    private void OnLoaded(ILoader sender)
    {
        // Unsubscribes here so a later reload does not refetch through this handler.
        localeManager.OnLoadCompleted -= OnLoaded;
        i18nString = localeManager.GetText(textId);
    }

    protected void OnCultureChanged(LocaleManager sender, CultureInfo currentCulture)
    {
        OnCultureChanged(currentCulture.Name);
    }

    protected void OnCultureChanged(string languageCode)
    {
        if (localeIndex == CurrentCulture)
        {
            currentLanguageCode = languageCode;
        }
        else
        {
            // Offset by one because 0 is reserved for "current culture". For example, localeIndex
            // 2 pins AvailableCultures[1].
            currentLanguageCode = LocaleManager.GetInstance(gameObject).AvailableCultures[localeIndex - 1].Name;
        }

        switch (args.Count)
        {
            case 0:
                UpdateLabel(currentText, true);
                break;
            default:
                FormatLabel(true, args.ToArray());
                break;
        }
    }

    private void FormatLabel(bool cultureChanged, params object[] args)
    {
        // Stores the arguments so the next culture change reapplies them via the default branch
        // above.
        this.args = args.ToList();
        UpdateLabel(string.Format(currentText, args), cultureChanged);
    }

    public void FormatLabel(params object[] args)
    {
        this.args = args.ToList();
        UpdateLabel(string.Format(currentText, args), false);
    }

    public void ChangePopupId(string textPopupId)
    {
        this.textPopupId = textPopupId;
        // Converts a popup key "group/text" from TextGroupData.GetPopupKeys into the "group_text"
        // key LocaleManager indexes by.
        this.textId = textPopupId.Replace("/", "_");
        if (localeManager)
        {
            i18nString = localeManager.GetText(textId);
            OnCultureChanged(localeManager.CurrentCulture.Name);
        }
    }

    private void UpdateLabel(string text, bool cultureChanged)
    {
        // Affixes are added before casing, so they are cased too.
        text = string.Format("{0}{1}{2}", preffix, text, suffix);

        switch (textCase)
        {
            case Case.Upper:
                text = text.ToUpper();
                break;
            case Case.Lower:
                text = text.ToLower();
                break;
            case Case.Capitalize:
                // Capitalize keeps only the first character uppercase. For example, "[hELLO]"
                // stays "[hello]" because its first character is '['.
                if (text.Length <= 1)
                {
                    text = text.ToUpper();
                }
                else
                {
                    text = char.ToUpper(text[0]) + text.Substring(1).ToLower();
                }
                break;
        }

        SetLabel(text);
    }
}
