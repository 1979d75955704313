/*
 * Help screen whose single localized description is switched on each show to the text for the
 * current phase: scene, mail or map. The close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelp : UIBaseScreen
{
    [SerializeField]
    private I18nUILocaleText description;
    [SerializeField]
    private Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        closeButton.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // Help of the current phase
        switch (Controller<AppLogic>.GetInstance().CurrentPhase.Id)
        {
            // Phase ids are compared as ints against the PhaseID enum. Any other id keeps whatever
            // text was set before.
            case (int)AppLogic.PhaseID.SCENE:
                description.ChangePopupId(R.Locale.scene_help_description_01);
                break;
            case (int)AppLogic.PhaseID.MAIL:
                description.ChangePopupId(R.Locale.email_description_01);
                break;
            case (int)AppLogic.PhaseID.MAP:
                description.ChangePopupId(R.Locale.map_help_description_01);
                break;
        }
    }
}
