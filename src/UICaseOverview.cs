/*
 * End-of-case summary. Each show writes the current case score and tints one shield image per slot
 * from the stored shield ids of the current case. Continue returns to the phase selector. Share
 * posts through FacebookController and opens the default modal dialog with a localized error only
 * when sharing fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICaseOverview : UIBaseScreen
{
    [SerializeField]
    private Text scoreLabel;
    [SerializeField]
    private Image[] shields;
    [SerializeField]
    private Button continueButton;
    [SerializeField]
    private Button shareButton;

    protected override void Awake()
    {
        base.Awake();

        continueButton.onClick.AddListener(() =>
        {
            AppLogic.GetInstance().ReturnToPhaseSelector();
        });

        shareButton.onClick.AddListener(() =>
        {
            FacebookController.GetInstance().Share((success) =>
            {
                if (!success)
                {
                    InterfaceManager.GetInstance().GetScreen<UIModalDialog>(UIModalDialog.defaultId).Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.share_error), () => { });
                }
            });
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        scoreLabel.text = DataLoader<UserDataManager, UserData>.GetInstance().GetCurrentCaseScore().ToString();

        // One shield per phase; a phase that scored nothing shows none
        var shieldIds = DataLoader<UserDataManager, UserData>.GetInstance().GetShields(AppLogic.GetInstance().CurrentCase.Id);

        // shieldIds is read with the same index as the images, so it must have at least as many
        // entries as the shields array. For example, ids {2, -1, 0} show the first and third
        // shields and hide the second.
        for (int i = 0; i < shields.Length; i++)
        {
            shields[i].gameObject.SetActive(shieldIds[i] > -1);

            if (shieldIds[i] > -1)
            {
                // GetShieldColor returns a nullable colour, and .Value throws if no colour is
                // found for the id.
                shields[i].color = ResourceManager.GetInstance().GetShieldColor(shieldIds[i]).Value;
            }
        }
    }
}
