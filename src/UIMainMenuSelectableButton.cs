/*
 * Connects a main menu header button to the screens it opens. Awake takes the required
 * UISelectableButton and sends each selection change to Toggle, which shows or hides screens
 * according to the serialized id. Id 0 plays the trailer video over the intro, 1 shows the intro,
 * and 2 shows the case selector. When the trailer ends, OnVideoEnded unsubscribes itself and
 * selects header button 1 through UIHeader.
 */
using UnityEngine;

[RequireComponent(typeof(UISelectableButton))]
public class UIMainMenuSelectableButton : MonoBehaviour
{
    public int Id
    {
        get { return this.id; }
    }
    [SerializeField]
    private int id;

    private UISelectableButton button;

    public bool IsSelected
    {
        get { return this.button.IsSelected; }
        set { this.button.IsSelected = value; }
    }

    private void Awake()
    {
        this.button = this.GetComponent<UISelectableButton>();
        // Toggle receives the button's new selection state each time UISelectableButton raises
        // this event.
        this.button.OnSelectionChanged += ((sender) =>
        {
            this.Toggle(sender.IsSelected);
        });
    }

    private void Toggle(bool visible)
    {
        // Ids other than 0, 1 and 2 match no case and change nothing.
        switch(id)
        {
            //VIDEO
            case 0:
                if (visible)
                {
                    // The end handler is attached before the video starts, and the hide branch
                    // removes it, so a closed trailer no longer triggers OnVideoEnded.
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().MediaPlayer.VideoController.OnVideoEnded += OnVideoEnded;
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().MediaPlayer.SetVisibility(UIVideoBaseItem.ItemType.Skip, true);
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().Show(Controller<AppLogic>.GetInstance().Data.GetVideo(Data.trailerVideoId));

                    Controller<InterfaceManager>.GetInstance().GetScreen<UIIntro>().Show();
                }
                else
                {
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().MediaPlayer.VideoController.OnVideoEnded -= OnVideoEnded;
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().Hide();

                    Controller<InterfaceManager>.GetInstance().GetScreen<UIIntro>().Hide();
                }
                break;

            //INTRO
            case 1:
                if (visible)
                {
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIIntro>().Show();
                }
                else
                {
                    Controller<InterfaceManager>.GetInstance().GetScreen<UIIntro>().Hide();
                }
                break;

            //CASE SELECT
            case 2:
                if (visible)
                {
                    Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Show();
                }
                else
                {
                    Controller<InterfaceManager>.GetInstance().GetScreen<UICaseSelector>().Hide();
                }
                break;
        }
    }

    private void OnVideoEnded(VideoLoaderController sender)
    {
        // The handler removes itself first, so it runs once per trailer showing, then selects the
        // header button whose Id is 1.
        Controller<InterfaceManager>.GetInstance().GetScreen<UIVideo>().MediaPlayer.VideoController.OnVideoEnded -= OnVideoEnded;
        Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().SelectedIndex = 1;
    }
}
