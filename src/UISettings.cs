/*
 * Each show fills the font size dropdown with localized small, medium and big labels and selects
 * the stored increment. Picking an option stores its index back. Reset asks for confirmation in
 * the modal dialog, and on accept hides the screen and then resets the game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music and effects are UIToggleSetting toggles and the languages LocaleSwitchUI buttons, each
/// working on its own; this screen fills the font size dropdown and resets the game.
/// </summary>
public class UISettings : UIBaseScreen
{
    [SerializeField]
    private UIDropdown fontSizeDropdown;
    [SerializeField]
    private Button resetButton;
    [SerializeField]
    private Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        // The option index is stored as is, so 0, 1 and 2 stand for small, medium and big.
        fontSizeDropdown.GetComponent<Dropdown>().onValueChanged.AddListener((value) =>
        {
            Controller<AccessibilityController>.GetInstance().FontSizeUnitsIncrement = value;
        });

        resetButton.onClick.AddListener(() =>
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.settings_reset_game_confirm),
                () =>
                {
                    Hide();
                    Controller<AppLogic>.GetInstance().ResetGame();
                },
                () =>
                {

                });
        });

        closeButton.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // Items are set before SelectedIndex because the dropdown clamps its value to the options
        // present.
        fontSizeDropdown.Items = new List<I18nBaseString> {
            DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.settings_font_size_small),
            DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.settings_font_size_medium),
            DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.settings_font_size_big)
        };
        // If this changes the value, onValueChanged fires and writes the same increment back.
        fontSizeDropdown.SelectedIndex = Controller<AccessibilityController>.GetInstance().FontSizeUnitsIncrement;
    }
}
