using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story and the main characters; its labels are I18nUILocaleText and CharacterInfo.
/// </summary>
public class UIIntro : UIBaseScreen
{
    [SerializeField]
    private Button playButton;

    protected override void Awake()
    {
        base.Awake();

        playButton.onClick.AddListener(() =>
        {
            // Header button 2: case selection
            Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 2;
        });
    }
}
