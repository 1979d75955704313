/*
 * Grid of suspect items built by UIGridScreen from the filtered characters in AppLogic.Suspects,
 * loaded once data loading completes. The search button hides the grid, opens UISuspectSearch and
 * raises OnSearchClick; clicking an item raises OnSuspectClick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISuspects : UIGridScreen<UISuspectItem, SuspectData>
{
    public RectTransform Container {
        get {
            return container;
        }
    }

    public Button SearchButton {
        get {
            return searchButton;
        }
    }

    public event SuspectHandler OnSuspectClick;
    public event SearchHandler OnSearchClick;

    protected override IEnumerable<SuspectData> Data {
        get {
            return AppLogic.GetInstance().Suspects.FilteredCharacters;
        }
    }

    [SerializeField]
    RectTransform container;
    [SerializeField]
    Button searchButton;

    protected override void Awake()
    {
        base.Awake();

        searchButton.onClick.AddListener(() => {
            Hide();

            InterfaceManager.GetInstance().GetScreen<UISuspectSearch>().Show();

            if (OnSearchClick != null) {
                OnSearchClick(this);
            }
        });

        AppLogic.GetInstance().OnLoadCompleted += (sender) => {
            Load();
        };
    }

    public void ToggleSuspects(bool enabled)
    {
        // Sets IsEnabled on every item currently in the grid.
        Items.ForEach(i => i.IsEnabled = enabled);
    }

    protected override void Process(UISuspectItem item, SuspectData data)
    {
        item.Load(data);
    }

    protected override void ProcessEvents(UISuspectItem item, bool isReturn)
    {
        // isReturn false attaches the click handler and true detaches it, so a returned and reused
        // item keeps a single subscription.
        if (!isReturn) {
            item.OnClick += OnSuspectClickHandler;
        } else {
            item.OnClick -= OnSuspectClickHandler;
        }
    }

    private void OnSuspectClickHandler(UISuspectItem sender) 
    {
        if (OnSuspectClick != null) {
            // The sender is this screen, not the clicked item.
            OnSuspectClick(this);
        }
    }

    public void Filter()
    {
        // Clearing first and then loading again rebuilds the items from the current filter
        // criteria.
        Clear();
        Load();
    }

    public delegate void SuspectHandler(UISuspects sender);
    public delegate void SearchHandler(UISuspects sender);
}
