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

        // Help of the current phase: 1 scene, 2 email, 3 map
        switch (Controller<AppLogic>.GetInstance().CurrentPhase.Id)
        {
            case 1:
                description.ChangePopupId(R.Locale.scene_help_description_01);
                break;
            case 2:
                description.ChangePopupId(R.Locale.email_description_01);
                break;
            case 3:
                description.ChangePopupId(R.Locale.map_help_description_01);
                break;
        }
    }
}
