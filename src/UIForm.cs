using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first-start form; its fields keep their answers through UIInputFieldSetting.
/// </summary>
public class UIForm : UIBaseScreen
{
    [SerializeField]
    private Button acceptButton;

    protected override void Awake()
    {
        base.Awake();

        acceptButton.onClick.AddListener(() =>
        {
            Hide();
        });
    }
}
