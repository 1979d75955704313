/*
 * One row of the case list. Load fills it from a CaseData, and a click sets that case in AppLogic,
 * hides the case selector and shows the phase selector.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UICaseItem : UILoadableItem<CaseData>
{
    [SerializeField]
    private Text titleLabel;
    [SerializeField]
    private Text nameLabel;
    [SerializeField]
    private Text progressLabel;
    [SerializeField]
    private Button button;

    private void Awake()
    {
        button.onClick.AddListener(() =>
        {
            Controller<AppLogic>.GetInstance().SetCase(Data);
            Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Hide();
            Controller<InterfaceManager>.GetInstance().GetScreen<UIPhaseSelector>().Show();
        });
    }

    public override void Load(CaseData data)
    {
        base.Load(data);

        // The title is the localized case_title text formatted with the case id. The name is
        // picked from the case's per-culture names using the current culture.
        titleLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetTextAndFormat(R.Locale.case_title, data.Id);
        nameLabel.text = data.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        // Completed phases of the three
        progressLabel.text = string.Format("{0}/3", Enumerable.Range(1, 3).Count(p => DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(data.Id, p)));
    }
}
