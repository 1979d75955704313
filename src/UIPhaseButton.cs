/*
 * Selector button for one phase of the current case, with a settable enabled state that fades and
 * locks it and a completed state that shows a tick. Clicks are forwarded through OnClicked with
 * the button itself as sender.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIPhaseButton : MonoBehaviour
{
    public int Id {
        get {
            return id;
        }
    }

    /// <summary>
    /// Uses the CanvasGroup cached in Awake, so it must not be set before Awake runs; disabled
    /// fades to half opacity over 0.3 s and shows the lock.
    /// </summary>
    public bool IsEnabled {
        set {
            canvasGroup.DOFade(value ? 1.0f : 0.5f, 0.3f);
            lockSprite.gameObject.SetActive(!value);
            button.interactable = value;

            if(shield) {
                var isCompleted = DataLoader<UserDataManager, UserData>.GetInstance().IsCompleted(AppLogic.GetInstance().CurrentCase.Id, id);
                var shieldId = DataLoader<UserDataManager, UserData>.GetInstance().GetShield(AppLogic.GetInstance().CurrentCase.Id, id);

                // The shield badge shows only for a completed phase whose shield id is above -1;
                // otherwise the image is tinted with the bronze shield color.
                shieldContainer.SetActive(isCompleted && shieldId > -1);

                shield.color = (isCompleted && shieldId > -1) ? ResourceManager.GetInstance().GetShieldColor(shieldId).Value : ResourceManager.GetInstance().GetShieldColor(UserDataManager.BronzeShieldId).Value;
            }
        }
    }

    public bool IsCompleted {
        set {
            tickSprite.gameObject.SetActive(value);
        }
    }

    [IntRange(1, 3)]
    [SerializeField]
    int id;
    [SerializeField]
    Image lockSprite;
    [SerializeField]
    Image tickSprite;
    [SerializeField]
    Button button;
    [SerializeField]
    GameObject shieldContainer;
    [SerializeField]
    Image shield;

    CanvasGroup canvasGroup;

    public event ClickHandler OnClicked;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        button.onClick.AddListener(() => {
            if (OnClicked != null) {
                OnClicked(this);
            }
        });
    }

    public delegate void ClickHandler(UIPhaseButton sender);
}
