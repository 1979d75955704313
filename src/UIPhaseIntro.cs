/*
 * Intro screen for a phase; its continue button hides it and runs the UIPhase screen registered
 * under the current phase's Id as a string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPhaseIntro : UIBaseScreen
{
    public float Width {
        get {
            return content.sizeDelta.x;
        }
    }

    [SerializeField]
    RectTransform content;
    [SerializeField]
    Button continueButton;

    protected override void Awake()
    {
        base.Awake();

        continueButton.onClick.AddListener(() => {
            Hide();
            InterfaceManager.GetInstance().GetScreen<UIPhase>(AppLogic.GetInstance().CurrentPhase.Id.ToString()).Run();
        });
    }
}
