/*
 * One chat bubble. Load writes the speaker name and the line in the current culture, tints the
 * bubble with the character's chat colour setting and pins it to the left or right edge according
 * to side.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatMessage : MonoBehaviour
{
    [SerializeField]
    private Image bubble;
    [SerializeField]
    private Text nameLabel;
    [SerializeField]
    private Text textLabel;

    public void Load(DialogData data, int side)
    {
        var culture = DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture;
        var character = Controller<AppLogic>.GetInstance().Characters.GetCharacter(data.CharacterId);

        nameLabel.text = character.Name[culture];
        textLabel.text = data.Text[culture];
        // The setting value is wrapped in a ConfigDataParam and assigned straight to color, which
        // relies on its conversion to Color.
        bubble.color = new ConfigDataParam(CharacterData.ChatColorId, character.GetSetting(CharacterData.ChatColorId).Value);

        // Side -1 leans the bubble to the left, 1 to the right
        float x = side < 0 ? 0 : 1;
        // Setting the anchors and pivot to the same x, and zeroing the x offset, puts the bubble
        // flush against that edge: 0 for the left, 1 for the right.
        bubble.rectTransform.SetAnchorMinX(x);
        bubble.rectTransform.SetAnchorMaxX(x);
        bubble.rectTransform.SetPivotX(x);
        bubble.rectTransform.SetAnchoredPositionX(0);
    }
}
