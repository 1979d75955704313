
/*
 * A screen listing the locations of the map phase's current city. Each time it starts showing, it
 * sets the city stamp and a welcome text built with the city's localized name. It then refills the
 * pool with one UILocation per location of that city. Items exposes the entries the pool has in
 * use.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

public class UILocationSelector : UIBaseScreen
{

	#region Exposed members

    [SerializeField]
    private Image thumbnail;
    [SerializeField]
    private Text label;
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private PooleableBehaviour locationPool;

	#endregion

	#region Public properties

	public RectTransform Container
    {
        get { return this.container; }
    }

    public List<UILocation> Items
    {
        get { return locationPool.GetUsedItems<UILocation>(); }
    }

	#endregion

	#region Base overrides

	protected override void ShowStarted(UIWindow sender)
	{
		base.ShowStarted(sender);

        var city = Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().City;

        // City
        thumbnail.sprite = Controller<ResourceManager>.GetInstance().GetCityStampSprite(city.Id);
        var definition = Controller<AppLogic>.GetInstance().Data.GetCity(city.Id);
        label.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetTextAndFormat(R.Locale.map_location_welcome, (object)definition.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture]);
        
        // Emptying the pool first means each show rebuilds the list from city.Locations alone.
        locationPool.Clear();
        foreach (var location in city.Locations)
        {
            var entry = locationPool.Get<UILocation>();
            entry.Load(city, location);
            // Moving each entry to the end in turn makes the sibling order match city.Locations,
            // whatever order the pool hands entries out in.
            entry.transform.SetAsLastSibling();
        }
	}

	#endregion
}
