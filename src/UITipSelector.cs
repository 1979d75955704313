/*
 * Tip button that unlocks and shows the next hint. When that is not possible, it explains why in
 * the "modal_cib" dialog. In the MAP phase the player is asked before a hint is unlocked. In every
 * other phase the next hint is unlocked at once. SetParent and Restore move the button under
 * another RectTransform and back to the parent and sibling index captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITipSelector : UIBaseScreen
{
    private RectTransform rectTransform;
    private Transform parent;
    private int siblingIndex;

    [SerializeField]
    private Button button;

    private bool isEnabled = true;
    public bool IsEnabled
    {
		get { return isEnabled; }
		// Disabling also turns off the Button component, and the click handler checks the flag as
		// well.
		set { isEnabled = value; button.enabled = isEnabled; }
    }

    protected override void Awake()
    {
        base.Awake();

        this.rectTransform = this.GetComponent<RectTransform>();
        // Captures the original parent and sibling index so that Restore can undo any SetParent.
        this.parent = this.transform.parent;
        this.siblingIndex = this.transform.GetSiblingIndex();

        this.button.onClick.AddListener(() =>
        {
			if(!isEnabled)
			{
				return;
			}

            InterfaceManager lInterface = Controller<InterfaceManager>.GetInstance();

			// Clicks during the tip window's animation are ignored.
			if (lInterface.GetScreen<UITip>().Window.IsAnimating)
			{
				return;
			}

            switch(Controller<AppLogic>.GetInstance().CurrentPhase.Id)
            {                
                // Outside MAP, a successful UnlockNextHint opens the tips directly. Otherwise the
                // dialog explains why, and accepting still opens the tip window.
                default:

                    if (DataLoader<UserDataManager, UserData>.GetInstance().UnlockNextHint())
                    {
                        lInterface.GetScreen<UITip>().Show();
                    }
                    else
                    {
                        // Phases other than SCENE and MAIL keep the empty string as the locale
                        // key.
                        string lText = string.Empty;

                        switch(Controller<AppLogic>.GetInstance().CurrentPhase.Id)
                        {
                            case (int)AppLogic.PhaseID.SCENE:
                                lText = R.Locale.scene_cib_help_none;
                                break;

                            case (int)AppLogic.PhaseID.MAIL:
                                lText = R.Locale.email_cib_help_none;
                                break;
                        }

                        lInterface.GetScreen<UIModalCib>("modal_cib").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(lText),
                            () =>
                            {
                                lInterface.GetScreen<UITip>().Show();
                            },
                            null,
                            null);
                    }

                    break;

                case (int)AppLogic.PhaseID.MAP:

                    // With a hint left and unlocking allowed, accepting unlocks it and shows the
                    // tips. Declining shows the tips only if this case and phase already have
                    // unlocked hints. In the other cases a matching message is shown, and
                    // accepting opens the tips.
                    if (DataLoader<UserDataManager, UserData>.GetInstance().HasNextHint())
                    {
                        if (DataLoader<UserDataManager, UserData>.GetInstance().CanUnlockHint())
                        {
                            lInterface.GetScreen<UIModalCib>("modal_cib").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_cib_help),
                                () =>
                                {
                                    DataLoader<UserDataManager, UserData>.GetInstance().UnlockNextHint();

                                    lInterface.GetScreen<UITip>().Show();
                                },
                                () =>
                                {
                                    if (DataLoader<UserDataManager, UserData>.GetInstance().HasUnlockedHints(Controller<AppLogic>.GetInstance().CurrentCase.Id, Controller<AppLogic>.GetInstance().CurrentPhase.Id))
                                    {
                                        lInterface.GetScreen<UITip>().Show();
                                    }
                                },
                                null);
                        }
                        else
                        {
                            lInterface.GetScreen<UIModalCib>("modal_cib").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_cib_help_error),
                                () =>
                                {
                                    lInterface.GetScreen<UITip>().Show();
                                },
                                null,
                                null);
                        }
                    }
                    else
                    {
                        lInterface.GetScreen<UIModalCib>("modal_cib").Show(DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_cib_help_none),
                            () =>
                            {
                                lInterface.GetScreen<UITip>().Show();
                            },
                            null,
                            null);
                    }

                    break;
            }
		});
	}

    public void SetParent(RectTransform parent)
    {
        // The parent change keeps the world position, then anchoredPosition is zeroed. The button
        // therefore sits at the new parent's anchor, behind its new siblings.
        this.transform.SetParent(parent, true);
        this.transform.SetSiblingIndex(0);

        this.rectTransform.anchoredPosition = Vector2.zero;
    }

    public void Restore()
    {
        this.transform.SetParent(this.parent, true);
        this.transform.SetSiblingIndex(this.siblingIndex);

        this.rectTransform.anchoredPosition = Vector2.zero;
        // Scale is also reset to one, which SetParent does not do.
        this.transform.localScale = Vector3.one;
    }
}
