
/*
 * A screen with the details of a chosen location: thumbnail, localized name and a hint chat
 * message. Show(city, location) opens the screen, makes the close button interactive again and
 * fills in the content. Closing hides it and reopens the location selector, so the two screens
 * take turns.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UILocationOverview : UIBaseScreen
{

	#region Exposed members

    [SerializeField]
    private Image thumbnail;
    [SerializeField]
    private Text label;
    [SerializeField]
    private UIChatMessage message;
    [SerializeField]
    private Button closeButton;

	#endregion

	#region Public properties

	/// <summary>
	/// Write-only; it only controls whether the close button accepts clicks.
	/// </summary>
	public bool IsEnabled
    {
        set
        {
            closeButton.interactable = value;
        }
    }

	#endregion

	#region Unity lifecycle

	protected override void Awake()
	{
		base.Awake();

		// Bind events
    	closeButton.onClick.AddListener(() =>
    	{
        	Hide();
            Controller<InterfaceManager>.GetInstance().GetScreen<UILocationSelector>().Show();
    	});
    }

	#endregion

	#region Public methods

	public void Show(CityData cityData, LocationData locationData)
	{
		Show();

		// Enable
		IsEnabled = true;
		
		// Image
	    thumbnail.sprite = Controller<ResourceManager>.GetInstance().GetLocationSprite(cityData.Id, locationData.Id);

	    // Label
	    var definition = Controller<AppLogic>.GetInstance().Data.GetLocation(cityData.Id, locationData.Id);
	    label.text = definition.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];

	    // Hint
	    var direction = (UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1);
	    // If the hint has no dialogs, FirstOrDefault passes null.
	    message.Load(locationData.Hint.Dialogs.FirstOrDefault(), direction);
	}

	#endregion
}
