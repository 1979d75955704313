
/*
 * The map phase of a case, where the player travels between connected cities and their locations
 * and then names a suspect. Each move costs hours on a UITimer. Run places the player at the first
 * city. PostRun and Ready start the timer either fresh from HoursLeft or from the stored remaining
 * time. Travel is checked with CanSetCity or CanSetLocation, then SetCity or SetLocation updates
 * city, location and visitedCities at once. The hours are taken only after the emitted text
 * finishes, both from the timer and from stored time. Validate ends the phase or charges a
 * penalty. Dispose clears the per-run state.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class UIMapPhase : UIPhase
{
	#region Exposed members

	[SerializeField]
	private RectTransform content;
	[SerializeField]
	private UITimer timer;
    /// <summary>
    /// The timer value at or below which the one-time low-time warning appears.
    /// </summary>
    [SerializeField]
    private int warningThreshold;

	#endregion

    #region Private members
    
    private UIMapSelectableButton[] buttons;
    private CityData city;
    private LocationData location;
    /// <summary>
    /// Each city entered this run mapped to the distinct locations visited there;
    /// CheckAllLocationsVisited counts these.
    /// </summary>
    private Dictionary<CityData, List<LocationData>> visitedCities = new Dictionary<CityData, List<LocationData>>();
    private SuspectData currentSuspect;

    [SerializeField]
    private AudioRepeat villainLaugh;

    /// <summary>
    /// Both flags keep their messages to once per run and are reset in Dispose.
    /// </summary>
    private bool warningShown = false;
    private bool allCitiesVisitedMessageShown = false;

    #endregion

    #region Public properties

    public UITimer Timer
    {
        get { return timer; }
    }
    
    private List<CityData> Cities
    {
        get { return Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.Cities; }
    }
    
    public CityData City
    {
        get { return this.city; }
    }

    public LocationData Location
    {
        get { return this.location; }
    }

    public List<ConnectionData> Connections
    {
        get { return this.city.Connections; }
    }

    public List<CityData> ConnectedCities
    {
        // Cases cities whose Id appears among the current city's connection Ids, in the order of
        // Cities.
        get { return Cities.Where(c => city.Connections.Select(con => con.Id).Contains(c.Id)).ToList(); }
    }
    
    public VillainData VillainData
    {
        get { return Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.Villain; }
    }

	/// <summary>
	/// A non-negative value selects the button whose Id equals it, not the one at that array
	/// position, so such a button must exist. A negative value deselects all buttons.
	/// </summary>
	public int SelectedIndex
    {
        set
        {
            if (value >= 0)
                GetButton(value).IsSelected = true;
            else
                buttons.ForEach(b => b.IsSelected = false);
        }
    }

    public bool CanReport
    {
        get { return timer.CanConsume(VillainData.HoursSubstraction); }
    }

    #endregion
    
    #region Unity lifecycle

    protected override void Awake()
	{
		base.Awake();

        // Passing true includes inactive buttons, which matters because ToggleButtons deactivates
        // them.
        buttons = GetComponentsInChildren<UIMapSelectableButton>(true);

        timer.OnChanged += (UITimer sender) =>
        {
            // With a threshold of 12 and the timer dropping from 14 to 10, the warning shows once;
            // later drops do not show it again until Dispose.
            if (timer.Value <= warningThreshold && !warningShown)
            {
                warningShown = true;
                Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(
                    DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_time_warning),
                    () => { },
                    null,
                    null
                );
            }
        };

        timer.OnCompleted += (UITimer sender) =>
        {
            Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(
                DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_time_error),
                () => { },
                null,
                null
            );
        };
    }

    #endregion

    #region Public methods

    public override void Run()
    {
        base.Run();

        ToggleButtons(true);

        // Registering the starting city is needed because SetLocation indexes visitedCities[city]
        // directly.
        city = Cities.FirstOrDefault();
        
		if (!visitedCities.ContainsKey(city))
			visitedCities.Add(city, new List<LocationData>());
			
        SelectedIndex = -1;

        PostRun();
    }

    public override void PostRun()
    {
        // Resets and starts the timer here only while the tutorial for the current phase is not
        // completed.
        if (!Controller<Tutorial>.GetInstance().IsCompleted(Controller<AppLogic>.GetInstance().CurrentPhase.Id))
        {
            DataLoader<UserDataManager, UserData>.GetInstance().ResetRemainingTime(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft);
            
            timer.Show();
            timer.Init(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft);
        }

        base.PostRun();
    }
    
    public override void Ready()
    {
        base.Ready();

		timer.Show();

        // Check for restore or reset
        if (IsCompleted || !DataLoader<UserDataManager, UserData>.GetInstance().GetUnlockedLocations(Controller<AppLogic>.GetInstance().CurrentCase.Id).Any())
        {
            DataLoader<UserDataManager, UserData>.GetInstance().ResetRemainingTime(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft);
            timer.Init(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft);
        }
        else
        {
            timer.Init(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft, DataLoader<UserDataManager, UserData>.GetInstance().GetRemainingTime());
        }
	    
		// Selects the button with Id 0.
		SelectedIndex = 0;
        
    	Controller<InterfaceManager>.GetInstance().GetScreen<UITipSelector>().SetParent(content);
    	
    	villainLaugh.Play();
    }

    protected override void SetActionsVisible(bool visible)
    {
        base.SetActionsVisible(visible);
        Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().TipButtonVisible = visible;
    }

    /// <summary>
    /// Stored time and the case's locations are cleared before the base reset runs.
    /// </summary>
    protected override void ResetProgress()
    {
        DataLoader<UserDataManager, UserData>.GetInstance().ResetRemainingTime(Controller<AppLogic>.GetInstance().CurrentCase.PhaseThree.HoursLeft);
        DataLoader<UserDataManager, UserData>.GetInstance().RemoveLocations(Controller<AppLogic>.GetInstance().CurrentCase.Id);

        base.ResetProgress();
    }

    public void SetSuspect(SuspectData data)
    {
        currentSuspect = data;
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspect>().Show(data);
    }

    public void UnselectSuspect()
    {
        currentSuspect = null;
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspects>().Show();
    }

    /// <summary>
    /// Needs a suspect set through SetSuspect first. A correct pick plays the success sound, stops
    /// the laugh and completes the phase through the end tip, then shows the case overview. A wrong
    /// pick costs HoursSubstraction after the modal is confirmed, or shows game over when the timer
    /// cannot cover it. Returns whether the pick was correct.
    /// </summary>
    public override bool Validate()
    {
        // Validate
        var result = currentSuspect.Id.Equals(VillainData.Id);
		
		if (result)
		{
			Controller<AppLogic>.GetInstance().PlayOk();
            villainLaugh.Stop();

	        ShowEndTipAndComplete(() => {
	            Controller<InterfaceManager>.GetInstance().GetScreen<UICaseOverview>().Show();
	        });
		}
		else
		{
		    Controller<AppLogic>.GetInstance().PlayWrong();
		    
            if (CanReport)
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIModalCib>("modal_cib").Show(
                    DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_villain_error),
                    () => {
                        // Emit
                        var source = Controller<InterfaceManager>.GetInstance().GetScreen<UISuspect>().Center;
                        EmitScore(source, VillainData.HoursSubstraction, () => {
                            Consume(VillainData);
                        });
                    },
                    null,
                    null
                );
            }
            else
            {
                Controller<InterfaceManager>.GetInstance().GetScreen<UIModalCib>("modal_cib").Show(
                    DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_game_over),
                    () => {
                        Controller<AppLogic>.GetInstance().ReturnToPhaseSelector();
                    },
                    null,
                    null
                );
            }
        }
		
		// Return
		return result;
    }

    /// <summary>
    /// Hides the timer and the map buttons while this window is showing.
    /// </summary>
    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        timer.Hide();
        ToggleButtons(false);
    }

    /// <summary>
    /// Sub-screens opened from this phase are hidden along with it.
    /// </summary>
    protected override void HideStarted(UIWindow sender)
    {
        base.HideStarted(sender);

        Controller<InterfaceManager>.GetInstance().GetScreen<UILocationOverview>().Hide();
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspectSearch>().Hide();
        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspect>().Hide();
    }

    private void ToggleButtons(bool visible)
    {
        buttons.ForEach(b => b.gameObject.SetActive(visible));
    }

    public UIMapSelectableButton GetButton(int id)
    {
        return buttons.FirstOrDefault(b => b.Id == id);
    }

    public void SetButtonsEnabled(bool enabled)
    {
        buttons.ForEach(b => b.IsEnabled = enabled);
    }

    public void SetButtonEnabled(int id, bool enabled)
    {
        GetButton(id).IsEnabled = enabled;
    }

	/// <summary>
	/// Requires cityData to be connected to the current city, since GetConnection returns null
	/// otherwise.
	/// </summary>
	public bool CanSetCity(CityData cityData)
	{
	    var travelTime = GetTravelTime(cityData);
	    return timer.CanConsume(travelTime);
	}

    /// <summary>
    /// The travel time and connection are read before SetCity switches city, because both are
    /// looked up in the current city's Connections. After the switch they would be searched among
    /// the destination's connections instead.
    /// </summary>
    public void SetCity(UICityMarkerBox box)
    {
        var travelTime =  GetTravelTime(box.Data);
        var connection = GetConnection(box.Data);

        SetCity(box.Data);

        EmitScore(box.Center, travelTime, () => {
			Consume(connection);
		});
    }

    private void SetCity(CityData cityData)
    {
        city = cityData;

		if (!visitedCities.ContainsKey(city))
			visitedCities.Add(city, new List<LocationData>());
    }

	private void CheckAllLocationsVisited()
    {
        // Only cities marked Correct count. For example, correct cities with 3 and 2 locations
        // give 5, and the message shows once 5 distinct locations in them have been visited.
        var totalCount = Cities.Where(c => c.Correct).SelectMany(c => c.Locations).Count();
        var visitCount = visitedCities.Where(pair => pair.Key.Correct).SelectMany(pair => pair.Value).Count();

        if (totalCount == visitCount && !allCitiesVisitedMessageShown)
        {
            allCitiesVisitedMessageShown = true;
            Controller<InterfaceManager>.GetInstance().GetScreen<UIModalDialog>("modal_dialog").Show(
                DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(R.Locale.map_all_cities_visited),
                () => { },
                null,
                null
            );
        }
    }

	public bool CanSetLocation(LocationData locationData)
	{
	    var travelTime =  GetTravelTime(city, locationData);
	    return timer.CanConsume(travelTime);
	}

	public void SetLocation(UILocation location)
    {
	    // Computed while city is still the one the location belongs to.
	    var travelTime =  GetTravelTime(city, location.LocationData);
	    
        SetLocation(location.LocationData);
	    CheckAllLocationsVisited();

        EmitScore(location.Center, travelTime, () => {
            var definition = GetLocationDefinition(city, location.LocationData);
			Consume(definition);
		});
		
		// A location with a positive hint score that is not stored yet flies its score to the
		// header and is stored when that ends. Any other location is stored right away.
		if (this.location.Hint.Score > 0 && !DataLoader<UserDataManager, UserData>.GetInstance().HasLocation(city, this.location))
		{
			var target = Controller<InterfaceManager>.GetInstance().GetScreen<UIHeader>().TextEmitterTarget;

			// Add
    	    TextEmitter.Emit(location.Center, target, this.location.Hint.Score, false, null, () => {
				DataLoader<UserDataManager, UserData>.GetInstance().AddLocation(city, location.LocationData);
			});
		}
    	else
		DataLoader<UserDataManager, UserData>.GetInstance().AddLocation(city, this.location);
    }

    private void SetLocation(LocationData locationData)
    {
		location = locationData;

        // Skipping duplicates means revisiting a location does not raise the visit count.
        if (!visitedCities[city].Contains(location))
            visitedCities[city].Add(location);

    }

    /// <summary>
    /// Each Consume overload takes the same number of hours from the timer and from the stored
    /// remaining time, keeping the two in step.
    /// </summary>
    private void Consume(VillainData villainData)
    {
        timer.Consume(villainData.HoursSubstraction);
        DataLoader<UserDataManager, UserData>.GetInstance().UpdateRemainingTime(villainData.HoursSubstraction);
    }

    private void Consume(ConnectionData connectionData)
    {
        timer.Consume(connectionData.TravelTime);
        DataLoader<UserDataManager, UserData>.GetInstance().UpdateRemainingTime(connectionData.TravelTime);
    }

    private void Consume(LocationDefinitionData locationDefinitionData)
    {
        timer.Consume(locationDefinitionData.TravelTime);
        DataLoader<UserDataManager, UserData>.GetInstance().UpdateRemainingTime(locationDefinitionData.TravelTime);
    }

	private void EmitScore(RectTransform source, int value, Action callback = null)
	{
		// Emits the hours negated with the format "{0} h", and the callback does the actual
		// deduction.
		TextEmitter.Emit(source, -value, false, "{0} h", callback);
	}

    public int GetTravelTime(CityData cityData)
    {
        return GetConnection(cityData).TravelTime;
    }

    public int GetTravelTime(CityData cityData, LocationData locationData)
    {
        return GetLocationDefinition(cityData, locationData).TravelTime;
    }

    private ConnectionData GetConnection(CityData cityData)
    {
        // Matches a connection whose Id equals the city's Id; the result is null when none
        // matches.
        return Connections.FirstOrDefault(c => c.Id.Equals(cityData.Id));
    }

    private LocationDefinitionData GetLocationDefinition(CityData cityData, LocationData locationData)
    {
        return Controller<AppLogic>.GetInstance().Data.GetLocation(cityData.Id, locationData.Id);
    }

    /// <summary>
    /// Clears visited cities, one-time message flags, button selection and the chosen suspect, so
    /// the next Run starts from a clean state.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
		
		visitedCities.Clear();
        warningShown = false;
        allCitiesVisitedMessageShown = false;
        SelectedIndex = -1;
		currentSuspect = null;
		
		Controller<InterfaceManager>.GetInstance().GetScreen<UITipSelector>().Restore();
        villainLaugh.Stop();

        Controller<InterfaceManager>.GetInstance().GetScreen<UISuspectSearch>().Dispose();
    }

	#endregion
}
