/*
 * Ties a map button to one of three map screens by its serialized id: 0 locations, 1 cities, 2
 * suspects. Selection changes and enabled clicks both run Toggle. Toggle first hides the location
 * overview, suspect search and suspect screens, then shows or hides the chosen screen. Clicks also
 * raise OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UISelectableButton))]
public class UIMapSelectableButton : MonoBehaviour, IPointerClickHandler
{
    public delegate void ClickHandler(UIMapSelectableButton sender);
    public event ClickHandler OnClick;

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

    public bool IsEnabled
    {
        get { return this.button.IsEnabled; }
        set { this.button.IsEnabled = value; }
    }

    private void Awake()
    {
        this.button = this.GetComponent<UISelectableButton>();
        this.button.OnSelectionChanged += ((sender) =>
        {
            this.Toggle(sender.IsSelected);
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Disabled buttons ignore clicks entirely, and OnClick listeners are not notified.
        if (!this.button.IsEnabled)
        {
            return;
        }

        // A click always shows the screen, whatever the current selection; within this class only
        // the selection handler can hide it.
        this.Toggle(true);

        if (this.OnClick != null)
        {
            this.OnClick.Invoke(this);
        }
    }

    private void Toggle(bool visible)
    {
        Controller<InterfaceManager>.GetInstance().GetScreen<UILocationOverview>().Hide();
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspectSearch>().Hide();
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspect>().Hide();

        UIBaseScreen lScreen = null;

        // The id must be 0, 1 or 2, since lScreen is used without a null check.
        switch (id)
        {
            case 0:
                lScreen = Controller<InterfaceManager>.GetInstance().GetScreen<UILocationSelector>();
                break;

            case 1:
                lScreen = Controller<InterfaceManager>.GetInstance().GetScreen<UICitySelector>();
                break;

            case 2:
                lScreen = Controller<InterfaceManager>.GetInstance().GetScreen<UISuspects>();
                break;
        }

        if (visible)
        {
            lScreen.Show();
        }
        else
        {
            lScreen.Hide();
        }
    }
}
