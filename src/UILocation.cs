

/*
 * A clickable location entry in the selector list. Load stores the city and location, then sets
 * the thumbnail sprite at native size and the location's name in the current culture. A click asks
 * the map phase whether the timer can afford the trip. If it can, the location is recorded on the
 * map phase, the selector is hidden and the overview is shown. If not, a modal error appears.
 * Either way, OnClick listeners are raised afterwards. Load must run before any click, since the
 * handler reads locationData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UILocation : MonoBehaviour
{

    #region Events

    public delegate void ClickHandler(UILocation sender);
    /// <summary>
    /// Raised after every click, whether or not the travel was allowed.
    /// </summary>
    public event ClickHandler OnClick;

    #endregion

    #region Exposed members

    [SerializeField]
    private Image thumbnail;
    [SerializeField]
    private Text label;
    [SerializeField]
    private Button button;

    #endregion

    #region Private members

    private CityData cityData;
    private LocationData locationData;

    #endregion

    #region Public properties

    /// <summary>
    /// The thumbnail's rect is the point that UIMapPhase.SetLocation emits hour and score text
    /// from.
    /// </summary>
    public RectTransform Center
    {
        get { return thumbnail.rectTransform; }
    }

    public CityData CityData
    {
        get { return this.cityData; }
    }

    public LocationData LocationData
    {
        get { return this.locationData; }
    }

    #endregion

    #region Unity lifecycle

    private void Awake()
    {
        // Bind events
        button.onClick.AddListener(() =>
        {
            // Checks the timer against the travel time between the map phase's current city and
            // this location.
            var isValid = Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().CanSetLocation(locationData);

			if (isValid)
			{
                // Passes this component so the map phase can read both LocationData and Center.
                Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().SetLocation(this);
                Controller<InterfaceManager>.GetInstance().GetScreen<UILocationSelector>().Hide();
                Controller<InterfaceManager>.GetInstance().GetScreen<UILocationOverview>().Show(cityData, locationData);
            }
			else
			{
		        Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(
                    DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_travel_error),
                    () => { },
                    null,
                    null
                );
            }

	        if (OnClick != null)
		        OnClick(this);
        });
    }

	#endregion

	#region Public methods

	/// <summary>
	/// Both values are kept for the click handler and for the CityData and LocationData properties.
	/// </summary>
	public void Load(CityData cityData, LocationData locationData)
	{
		this.cityData = cityData;
	    this.locationData = locationData;

	    // Image
	    thumbnail.sprite = Controller<ResourceManager>.GetInstance().GetLocationSprite(cityData.Id, locationData.Id);
	    thumbnail.SetNativeSize();

	    // Label
	    var definition = Controller<AppLogic>.GetInstance().Data.GetLocation(cityData.Id, locationData.Id);
	    label.text = definition.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
	}

	#endregion
}
