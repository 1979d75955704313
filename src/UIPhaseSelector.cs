/*
 * Lists the current case's phases through the UIPhaseButtons among its children, each unlocking
 * after the previous phase is completed. Picking a completed phase asks for confirmation in the
 * modal dialog; otherwise the phase is set and its UIPhase screen shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPhaseSelector : UIBaseScreen
{
    [SerializeField]
    Text mainTitle;
    [SerializeField]
    Text title;
    [SerializeField]
    Text subtitle;

    UIPhaseButton[] buttons;

    protected override void Awake()
    {
		base.Awake();

        buttons = GetComponentsInChildren<UIPhaseButton>();

        buttons.ForEach(b => {
            b.OnClicked += OnButtonClicked;
        });
    }

    private void OnButtonClicked(UIPhaseButton sender)
    {   
        if (DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(AppLogic.GetInstance().CurrentCase.Id, sender.Id)) {
            // The empty cancel action is needed because the dialog shows its cancel button only
            // for a non-null cancel callback.
            InterfaceManager.GetInstance().GetScreen<UIModalDialog>(UIModalDialog.defaultId).Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.case_phase_reset_confirmation),
                () => {
                    SetPhase(sender.Id);
                },
                () => {
                
                }
            );
        } else {
            SetPhase(sender.Id);
        }
    }

    private void SetPhase(int id)
    {
        Hide();

        AppLogic.GetInstance().SetPhase(id);
        
        InterfaceManager.GetInstance().GetScreen<UIPhase>(id.ToString()).Show();
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        var data = AppLogic.GetInstance().CurrentCase;

        mainTitle.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetTextAndFormat(R.Locale.case_title, data.Id);
        title.text = data.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        subtitle.text = data.Description[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];

        for (int i = 0; i < buttons.Length; i++) {
            // The first button in hierarchy order is always enabled; any other unlocks when the
            // phase with Id one lower is completed, e.g. the Id 3 button once phase 2 is done.
            buttons[i].IsEnabled = (i == 0) ? true : DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(data.Id, buttons[i].Id - 1);
            buttons[i].IsCompleted = DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(data.Id, buttons[i].Id);
        }
    }
}
