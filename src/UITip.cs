/*
 * Tip panel. On each show it lists, as pooled chat bubbles, the dialogs of every unlocked hint of
 * the current case and phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITip : UIBaseScreen
{
    [SerializeField]
    private PooleableBehaviour messagePool;
    [SerializeField]
    private Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        closeButton.onClick.AddListener(() =>
        {
            Hide();
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        messagePool.Clear();

        var hints = DataLoader<UserDataManager, UserData>.GetInstance().GetUnlockedHints(AppLogic.GetInstance().CurrentCase.Id, AppLogic.GetInstance().CurrentPhase.Id);
        var side = -1;

        foreach (var hint in hints)
        {
            foreach (var dialog in hint.Dialogs)
            {
                var message = messagePool.Get<UIChatMessage>();
                message.Load(dialog, side);
                message.transform.SetAsLastSibling();

                // Sides alternate on every line, even across hints: -1, 1, -1 and so on. This
                // differs from UIChat, which switches only when the speaker changes.
                side = (side == 1) ? -1 : 1;
            }
        }
    }
}
