/*
 * Drives the top bar. It shows the user's score and shield totals, shows chat, tip and help
 * buttons only in matching phases, and controls a progress display. It also routes the home,
 * settings, chat, tip and help buttons to other screens. Awake wires the listeners, hides the
 * phase buttons and the progress display, and fills the labels. Start fills the labels again and
 * subscribes to case, phase and user data events, so from then on the header follows AppLogic and
 * user data. SelectedIndex is remembered so the case-change handler can later deselect that main
 * menu button.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIHeader : UIBaseScreen
{
    [SerializeField]
    private Button homeButton;
    [SerializeField]
    private Button settingsButton;

    /// <summary>
    /// Write-only; it only changes whether the home button responds to clicks.
    /// </summary>
    public bool HomeButtonEnabled
    {
        set
        {
            this.homeButton.interactable = value;
        }
    }

    [SerializeField]
    private Transform mainMenHeaderButtonsContainer;

    private UIMainMenuSelectableButton[] mainMenuHeaderButtons;

    private int selectedIndex;
    /// <summary>
    /// The value is matched against button Ids, not array positions. It must match one of the
    /// header buttons, since the FirstOrDefault result is used without a null check.
    /// </summary>
    public int SelectedIndex
    {
        set
        {
            this.selectedIndex = value;

            this.mainMenuHeaderButtons.FirstOrDefault(b => b.Id == value).IsSelected = true;
        }
    }

    [SerializeField]
    private GameObject progressContainer;
    [SerializeField]
    private Text progressNameLabel;
    [SerializeField]
    private Text progressLabel;

    public string ProgressText
    {
        set
        {
            this.progressLabel.text = value;
        }
    }

    [SerializeField]
    private Button chatButton;
    [SerializeField]
    private Button tipButton;
    [SerializeField]
    private Button helpButton;

    public bool ChatButtonVisible
    {
        set
        {
            this.chatButton.gameObject.SetActive(value);
        }
    }

    public bool TipButtonVisible
    {
        set
        {
            this.tipButton.gameObject.SetActive(value);
        }
    }

    public bool HelpButtonVisible
    {
        set
        {
            this.helpButton.gameObject.SetActive(value);
        }
    }

    [SerializeField]
    private Text karmaLabel;
    [SerializeField]
    private Text goldLabel;
    [SerializeField]
    private Text silverLabel;
    [SerializeField]
    private Text bronzeLabel;

    [SerializeField]
    private RectTransform textEmitterTarget;
    public RectTransform TextEmitterTarget
    {
        get
        {
            return this.textEmitterTarget;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Passing true also collects buttons on inactive children, so they are found even while
        // the container is hidden.
        this.mainMenuHeaderButtons = mainMenHeaderButtonsContainer.GetComponentsInChildren<UIMainMenuSelectableButton>(true);

        // Home asks for confirmation before leaving an active phase or case. The phase is checked
        // first, so a running phase returns to the phase selector rather than the case selector.
        // With neither active, it shows the exit confirmation, but only when ExitEnabled is true.
        this.homeButton.onClick.AddListener(() =>
        {
            if (Controller<AppLogic>.GetInstance().CurrentPhase != null)
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.case_phase_exit_confirm),
                    () =>
                    {
                        Controller<AppLogic>.GetInstance().ReturnToPhaseSelector();
                    },
                    () =>
                    {

                    });
            }
            else if (Controller<AppLogic>.GetInstance().CurrentCase != null)
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.case_exit_confirm),
                    () =>
                    {                        
                        Controller<AppLogic>.GetInstance().ReturnToCaseSelector();
                    },
                    () =>
                    {

                    });
            }
            else if (Controller<AppLogic>.GetInstance().ExitEnabled)
            {
                Controller<AppLogic>.GetInstance().ShowExitConfirmation();
            }
        });

        this.settingsButton.onClick.AddListener(() =>
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UISettings>().Show();
        });

        this.chatButton.onClick.AddListener(() =>
        {
            // A click during the chat window's show or hide animation is ignored, so the button
            // cannot start a second transition mid-animation.
            if (Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Window.IsAnimating)
            {
                return;
            }

            if (!Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Window.IsVisible)
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Open();
            }
            else
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIChat>().Close();
            }
        });

        this.tipButton.onClick.AddListener(() =>
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UISuspectTipsOverview>().Show();
        });

        this.helpButton.onClick.AddListener(() =>
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UIHelp>().Show();
        });

        // These stay hidden until OnPhaseChanged sets them for the current phase.
        this.chatButton.gameObject.SetActive(false);
        this.tipButton.gameObject.SetActive(false);
        this.helpButton.gameObject.SetActive(false);

        this.UpdateData();

        this.ToggleProgress(false);
    }

    protected override void Start()
    {
        base.Start();

        // The header starts once shown, after the user data has loaded
        this.UpdateData();

        // Main menu buttons are shown only outside a case. Entering a case also deselects the
        // button last set through SelectedIndex.
        Controller<AppLogic>.GetInstance().OnCaseChanged += ((sender) =>
        {
            this.mainMenHeaderButtonsContainer.gameObject.SetActive(Controller<AppLogic>.GetInstance().CurrentCase == null);

            if (Controller<AppLogic>.GetInstance().CurrentCase != null)
            {
                this.mainMenuHeaderButtons.FirstOrDefault(b => b.Id == this.selectedIndex).IsSelected = false;
            }
        });

        Controller<AppLogic>.GetInstance().OnPhaseChanged += ((sender) =>
        {
            // Chat appears only in the SCENE phase, tips only in MAP, and help in any phase.
            this.ChatButtonVisible = Controller<AppLogic>.GetInstance().CurrentPhase != null && Controller<AppLogic>.GetInstance().CurrentPhase.Id == (int)AppLogic.PhaseID.SCENE;
            this.TipButtonVisible = Controller<AppLogic>.GetInstance().CurrentPhase != null && Controller<AppLogic>.GetInstance().CurrentPhase.Id == (int)AppLogic.PhaseID.MAP;
            this.HelpButtonVisible = Controller<AppLogic>.GetInstance().CurrentPhase != null;
        });

        // Both the first load and later changes of user data refresh the four totals.
        DataLoader<UserDataManager, UserData>.GetInstance().OnLoadCompleted += ((sender) =>
        {
            this.UpdateData();
        });

        DataLoader<UserDataManager, UserData>.GetInstance().OnDataChanged += ((sender) =>
        {
            this.UpdateData();
        });
    }

    private void UpdateData()
    {
        this.karmaLabel.text = DataLoader<UserDataManager, UserData>.GetInstance().TotalScore.ToString();
        this.goldLabel.text = DataLoader<UserDataManager, UserData>.GetInstance().TotalGoldShields.ToString();
        this.silverLabel.text = DataLoader<UserDataManager, UserData>.GetInstance().TotalSilverShields.ToString();
        this.bronzeLabel.text = DataLoader<UserDataManager, UserData>.GetInstance().TotalBronzeShields.ToString();
    }

    public void AnimateProgress()
    {
        this.AnimateLabel(this.progressLabel);
    }

    public void AnimateScore()
    {
        this.AnimateLabel(this.karmaLabel);
    }

    /// <summary>
    /// Scales the label up to 1.25 and back to 1, taking 0.25 seconds for each step, half a second
    /// in all.
    /// </summary>
    private void AnimateLabel(Text label)
    {
        Sequence lSequence = DOTween.Sequence();

        lSequence.Append(label.transform.DOScale(1.25f, 0.25f));
        lSequence.Append(label.transform.DOScale(1, 0.25f));
    }

    /// <summary>
    /// When shown, the name label gets the locale text keyed by the current phase Id; for phase 2
    /// the key is "case_phase_2_score". Showing therefore needs a current phase, while hiding does
    /// not.
    /// </summary>
    public void ToggleProgress(bool visible)
    {
        if (visible)
        {
            this.progressNameLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(string.Format("case_phase_{0}_score", Controller<AppLogic>.GetInstance().CurrentPhase.Id));
        }

        this.progressContainer.SetActive(visible);
    }
}
