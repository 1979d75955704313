/*
 * On each show, rebuilds a chat-style list of the hint dialogs from every unlocked location of the
 * current case, reusing pooled UIChatMessage items.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISuspectTipsOverview : UIBaseScreen
{
    [SerializeField]
    PooleableBehaviour tipPool;
    [SerializeField]
    Button continueButton;

    protected override void Awake()
    {
        base.Awake();

        continueButton.onClick.AddListener(() => {
            Hide();
        });
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        tipPool.Clear();
        
        var locations = DataLoader<UserDataManager, UserData>.GetInstance().GetUnlockedLocations(AppLogic.GetInstance().CurrentCase.Id);
        // Side alternates per message and carries across locations, e.g. three dialogs get -1, 1,
        // -1.
        var side = -1;

        foreach(var location in locations)
        {
            foreach(var dialog in location.Hint.Dialogs)
            { 
                var message = tipPool.Get<UIChatMessage>();
                message.Load(dialog, side); 
                // Moving each message last keeps the on-screen order equal to load order for
                // reused pool items.
                message.transform.SetAsLastSibling();

                side = (side == 1) ? -1 : 1;
            }

        }
    }
}
