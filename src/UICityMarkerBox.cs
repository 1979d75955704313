/*
 * Map marker for a city in the map phase. Load places it at the city's defined coordinates and
 * shows its stamp, localized name and travel time from UIMapPhase. A click asks UIMapPhase whether
 * the city can be chosen. If so, it sets the city and switches the map phase to its first tab;
 * otherwise it shows a localized travel error in the modal dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICityMarkerBox : MonoBehaviour
{
    [SerializeField]
    private Image thumbnail;
    [SerializeField]
    private Text label;
    [SerializeField]
    private Text travelTimeLabel;
    [SerializeField]
    private Button button;

    /// <summary>
    /// Set by Load and read by the click handler, so Load must run before the marker is clicked.
    /// </summary>
    private CityData data;

    public CityData Data
    {
        get { return this.data; }
    }

    public RectTransform Center
    {
        get { return thumbnail.rectTransform; }
    }

    public bool IsEnabled
    {
        set { button.interactable = value; }
    }

    private void Awake()
    {
        button.onClick.AddListener(() =>
        {
            var mapPhase = Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>();

            if (mapPhase.CanSetCity(data))
            {
                mapPhase.SetCity(this);
                // Back to visit: the travel button hides this selector, the visit button shows the new city
                mapPhase.SelectedIndex = 0;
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
        });
    }

    public void Load(CityData data)
    {
        this.data = data;

        // Re-enabled on each load, since SetMarkersEnabled on the selector may have left a pooled
        // marker disabled.
        IsEnabled = true;

        // Place on the map
        var definition = Controller<AppLogic>.GetInstance().Data.GetCity(data.Id);
        // The position comes from the app's city definition looked up by id, not from the CityData
        // passed in.
        GetComponent<RectTransform>().anchoredPosition = new Vector2(definition.X, definition.Y);

        thumbnail.sprite = Controller<ResourceManager>.GetInstance().GetCityStampSprite(data.Id);
        label.text = definition.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        // For example, a travel time of 3 reads "3 h".
        travelTimeLabel.text = string.Format("{0} h", Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().GetTravelTime(data));
    }
}
