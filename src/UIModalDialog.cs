/*
 * Reusable confirmation dialog that fills a title, body text and up to three button labels, then
 * shows itself. Each Show call stores the given callbacks, and a button is visible only when its
 * callback is non-null, so a caller must pass at least an empty action to get a button. Every
 * button listener hides the dialog first and then runs its stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIModalDialog : UIBaseScreen
{
    [SerializeField]
    Text titleLabel;
    [SerializeField]
    Text textLabel;
    [SerializeField]
    Button acceptButton;
    [SerializeField]
    Text acceptLabel;
    [SerializeField]
    Button cancelButton;
    [SerializeField]
    Text cancelLabel;
    [SerializeField]
    Button neutralButton;
    [SerializeField]
    Text neutralLabel;
    [SerializeField]
    LayoutSizeLimit layoutSizeLimit;

    /// <summary>
    /// Screen id under which callers look up the shared dialog instance through InterfaceManager.
    /// </summary>
    public const string defaultId = "modal_dialog";
    public const string defaultPositiveTextId = "ui_accept";
    public const string defaultNegativeTextId = "ui_cancel";

    private Action acceptCallback;
    private Action cancelCallback;
    private Action neutralCallback;

    protected override void Awake()
    {
        base.Awake();

        // Hide runs before the callback, so a callback that opens this same dialog again is not
        // closed right after.
        acceptButton.onClick.AddListener(() => {
            Hide();

            if(acceptCallback != null) {
                acceptCallback();
            }
        });
        
        cancelButton.onClick.AddListener(() => {
            Hide();

            if(cancelCallback != null) {
                cancelCallback();
            }
        });

        // The neutral button is optional in the layout; when it is unassigned, neutral callbacks
        // are stored but never shown or invoked.
        if(neutralButton) {
            neutralButton.onClick.AddListener(() => {
                Hide();

                if(neutralCallback != null) {
                    neutralCallback();
                }
            });
        }
    }

    /// <summary>
    /// Title-less overload: it passes a null title, which hides the title label.
    /// </summary>
    public virtual void Show(string text, Action acceptCallback = null, Action cancelCallback = null, Action neutralCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId, string neutralTextId = null)
    {
        Show(null, text, acceptCallback, cancelCallback, neutralCallback, positiveTextId, negativeTextId, neutralTextId);
    }

    public void Show(string title, string text, Action acceptCallback = null, Action cancelCallback = null, Action neutralCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId, string neutralTextId = null)
    {
        var hasTitle = !string.IsNullOrEmpty(title);

        titleLabel.gameObject.SetActive(hasTitle);

        if (hasTitle) {
            titleLabel.text = title;
        }

        textLabel.text = text;
        // Button captions are locale keys resolved at this point; with the defaults and only
        // acceptCallback given, only the accept button shows.
        acceptLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(positiveTextId);
        cancelLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(negativeTextId);
        
        // Without a neutral key the neutral label keeps whatever text it had from an earlier call.
        if (!string.IsNullOrEmpty(neutralTextId)) {
            neutralLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(neutralTextId);
        }

        this.acceptCallback = acceptCallback;
        this.cancelCallback = cancelCallback;
        this.neutralCallback = neutralCallback;

        acceptButton.gameObject.SetActive(this.acceptCallback != null);
        cancelButton.gameObject.SetActive(this.cancelCallback != null);
        
        if (neutralButton) {
            neutralButton.gameObject.SetActive(this.neutralCallback != null);
        }

        Show();

        // Calculate runs last, after the texts and button visibility have been set.
        if (layoutSizeLimit) {
            layoutSizeLimit.Calculate();
        }
    }
}
