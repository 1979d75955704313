/*
 * Mail phase of a case, where the player ticks measures and presses check. Run rebuilds one pooled
 * toggle per measurement of the current case's PhaseTwo, then hands off to PostRun. Each toggle
 * adds or removes its measure in user data as it changes. Validate plays a sound, then either
 * completes the phase through the end tip and opens the case overview, or shows a localized hint
 * in the modal_cib dialog.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIMailPhase : UIPhase
{
    [SerializeField]
    private Image background;
    [SerializeField]
    private PooleableBehaviour measurementPool;
    [SerializeField]
    private Button checkButton;

    /// <summary>
    /// Read anew on every access, so it follows whatever case AppLogic currently holds.
    /// </summary>
    private PhaseTwoData Data
    {
        get { return Controller<AppLogic>.GetInstance().CurrentCase.PhaseTwo; }
    }

    protected override void Awake()
    {
        base.Awake();

        checkButton.onClick.AddListener(() =>
        {
            Validate();
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        background.color = new ConfigDataParam("color", Data.Background.Color);
        // The sprite is loaded from Resources at Backgrounds/{id}_{target} of the phase
        // background.
        background.sprite = Resources.Load<Sprite>(string.Format("Backgrounds/{0}_{1}", Data.Background.Id, Data.Background.Target));
    }

    public override void Run()
    {
        base.Run();

        measurementPool.Clear();

        foreach (var measurement in Data.Measurements)
        {
            var toggle = measurementPool.Get<Toggle>();

            // Pooled toggles keep their old listeners. Removing them before isOn is set stops the
            // restored state from writing back to user data, and the new listener is added only
            // afterwards.
            toggle.onValueChanged.RemoveAllListeners();
            toggle.GetComponentInChildren<Text>().text = measurement.Text[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
            // The ticked state comes from user data, so earlier choices reappear on a rerun.
            toggle.isOn = DataLoader<UserDataManager, UserData>.GetInstance().HasMeasurement(measurement.Id);
            toggle.onValueChanged.AddListener((isOn) =>
            {
                if (isOn)
                    DataLoader<UserDataManager, UserData>.GetInstance().AddMeasurement(measurement.Id);
                else
                    DataLoader<UserDataManager, UserData>.GetInstance().RemoveMeasurement(measurement.Id, true);
            });
            toggle.transform.SetAsLastSibling();
        }

        PostRun();
    }

    public override bool Validate()
    {
        // Right when every correct measure is chosen and no incorrect one; indifferent ones do not count
        var userData = DataLoader<UserDataManager, UserData>.GetInstance();
        // For example, with A correct, B incorrect and C indifferent: ticking A alone, or A and C,
        // passes. Ticking B, or leaving A unticked, fails.
        var result = Data.Measurements.All(m => m.Answer == MeasurementData.AnswerType.Indifferent || userData.HasMeasurement(m.Id) == (m.Answer == MeasurementData.AnswerType.Correct));

        if (result)
        {
            Controller<AppLogic>.GetInstance().PlayOk();

            ShowEndTipAndComplete(() => {
                Controller<InterfaceManager>.GetInstance().GetScreen<UICaseOverview>().Show();
            });
        }
        else
        {
            Controller<AppLogic>.GetInstance().PlayWrong();

            Controller<InterfaceManager>.GetInstance().GetScreen<UIModalCib>("modal_cib").Show(
                DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.email_description_02),
                () => { },
                null,
                null
            );
        }

        return result;
    }

    protected override void ResetProgress()
    {
        // The case's stored measurements are removed first, then the base removes the phase's
        // hints.
        DataLoader<UserDataManager, UserData>.GetInstance().RemoveMeasurements(Controller<AppLogic>.GetInstance().CurrentCase.Id);

        base.ResetProgress();
    }

    public override void Dispose()
    {
        base.Dispose();

        // The toggles are returned after the base has disposed the text emitter.
        measurementPool.Clear();
    }
}
