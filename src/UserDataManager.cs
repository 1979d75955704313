/*
 * Turns the loaded UserData into scores and shield awards and records what the player unlocks.
 * Case definitions come from the AppLogic controller, mostly through the assignable Get* delegate
 * fields, and are matched against the user records by string id whenever a score is asked for.
 * Nothing is cached. Ids are built from definition objects when something is added and split again
 * when it is scored, resolved or removed, so the build and split helpers must stay in step.
 * Changes go through Add, Remove or a direct Notify, which saves first and then raises
 * OnDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


public class UserDataManager : DataLoader<UserDataManager, UserData>
{
	/// <summary>
	/// Observer pattern
	/// </summary>
	public delegate void StateHandler(UserDataManager sender);
	/// <summary>
	/// Raised by Notify after every save, so listeners always see data that is already persisted.
	/// </summary>
	public event StateHandler OnDataChanged;


	/// <summary>
	/// Being public Func fields, these lookups can be replaced at runtime. GetUnlockedHints,
	/// GetUnlockedLocations and the UserCaseData property still call the controller directly and
	/// ignore any replacement.
	/// </summary>
	public Func<UserData> GetData = () => DataLoader<UserDataManager, UserData>.GetInstance().Data;
	public Func<int, CaseData> GetCase = (id) => Controller<AppLogic>.GetInstance().GetCase(id);
	public Func<CaseData> GetCurrentCase = () => Controller<AppLogic>.GetInstance().CurrentCase;
	public Func<PhaseData> GetCurrentPhase = () => Controller<AppLogic>.GetInstance().CurrentPhase;


	public CaseData CurrentCase
	{
		get
		{
			return GetCurrentCase();
		}
	}

	public PhaseData CurrentPhase
	{
		get
		{
			return GetCurrentPhase();
		}
	}


	public const int GoldShieldId = 2;
	public const int SilverShieldId = 1;
	public const int BronzeShieldId = 0;


	#region Data Path

	public override string RelativeDataPath
	{
		get 
		{
			return "data.{0}";
		}
	}

	/// <summary>
	/// Unlike the other three paths, this one carries no {0} placeholder.
	/// </summary>
	public override string RelativeResourcesPath
	{
		get 
		{
			return "data";
		}
	}

	public override string RelativeStreamingAssetsPath
	{
		get 
		{
			return "data.{0}";
		}
	}

	public override string RelativePersistentDataPath
	{
		get 
		{
			return "data.{0}";
		}
	}

	#endregion


	#region Data

	/// <summary>
	/// Sums all three phases of every case present in UserData.Cases, so a case that was never
	/// started adds nothing.
	/// </summary>
	public float TotalScore
	{
		get
		{
			float score = 0;

			foreach (UserCaseData userCaseData in GetData().Cases)
			{
				CaseData caseData = GetCase(userCaseData.Id);
				score += GetScore(caseData, userCaseData);
			}

			return score;
		}
	}

	public int TotalGoldShields
	{
		get
		{
			return GetShieldCountByType(GoldShieldId);
		}
	}

	public int TotalSilverShields
	{
		get
		{
			return GetShieldCountByType(SilverShieldId);
		}
	}

	public int TotalBronzeShields
	{
		get
		{
			return GetShieldCountByType(BronzeShieldId);
		}
	}

	/// <summary>
	/// Builds one row per started case, in the order of UserData.Cases, with one column per phase.
	/// Each cell holds a shield id, or -1 where that phase scored zero or less.
	/// </summary>
	public int[,] GetShields()
	{
		int[,] shields = new int[GetData().Cases.Count, 3];

		int i = 0;
		foreach (UserCaseData userCaseData in GetData().Cases)
		{
			CaseData caseData = GetCase(userCaseData.Id);

			shields[i, 0] = GetShield(caseData, userCaseData, 1);
			shields[i, 1] = GetShield(caseData, userCaseData, 2);
			shields[i, 2] = GetShield(caseData, userCaseData, 3);

			i++;
		}

		return shields;
	}

	/// <summary>
	/// Rebuilds the whole grid on every call, so reading the three Total*Shields properties
	/// computes every score three times.
	/// </summary>
	public int GetShieldCountByType(int type)
	{
		int count = 0;

		int[,] shields = GetShields();
		for (int i = 0; i < shields.GetLength(0); i++)
		{
			count += shields[i, 0] == type ? 1 : 0;
			count += shields[i, 1] == type ? 1 : 0;
			count += shields[i, 2] == type ? 1 : 0;
		}
		
		return count;
	}

	public int GetShield()
	{
		return GetShield(CurrentCase.Id, CurrentPhase.Id);
	}

	public int[] GetShields(int caseId)
	{
		int[] shields = new int[3];

		shields[0] = GetShield(caseId, 1);
		shields[1] = GetShield(caseId, 2);
		shields[2] = GetShield(caseId, 3);

		return shields;
	}

	/// <summary>
	/// Counts how many of the case's three phases earned the given shield id, for example 2 when
	/// phases one and three are both gold.
	/// </summary>
	public int GetShields(int caseId, int type)
	{
		int[] shields = GetShields(caseId);

		return shields.Count(s => s == type);
	}

	/// <summary>
	/// Returns -1 when the case has no user record yet, the same value used for a phase that scored
	/// zero.
	/// </summary>
	public int GetShield(int caseId, int phaseId)
	{
		CaseData caseData = GetCase(caseId);
		UserCaseData userCaseData = GetUserCase(caseId);
		return userCaseData != null ? GetShield(caseData, userCaseData, phaseId) : -1;
	}

	public float GetCurrentPhaseScore()
	{
		return GetPhaseScore(CurrentCase.Id, CurrentPhase.Id);
	}

	public float GetCurrentCaseScore()
	{
		return GetCaseScore(CurrentCase.Id);
	}

	public float GetPhaseScore(int caseId, int phaseId)
	{
		CaseData caseData = GetCase(caseId);
		UserCaseData userCaseData = GetUserCase(caseId);
		return userCaseData != null ? GetScore(caseData, userCaseData, phaseId) : 0;
	}

	public float GetCaseScore(int caseId)
	{
		CaseData caseData = GetCase(caseId);
		UserCaseData userCaseData = GetUserCase(caseId);
		return userCaseData != null ? GetScore(caseData, userCaseData) : 0;
	}

	/// <summary>
	/// Thresholds are thirds of the phase maximum. With a maximum of 90, a score of 20 gives bronze
	/// (below 30), 45 gives silver (30 up to but not including 60), and 60 or more gives gold. A
	/// phaseId outside 1 to 3 leaves the score at 0 and returns -1.
	/// </summary>
	private int GetShield(CaseData caseData, UserCaseData userCaseData, int phaseId)
	{
		float score = 0;
		float maximumScore = 0;
		
		switch (phaseId)
		{
			case 1:
				score = GetScore(caseData, userCaseData, 1);
				maximumScore = caseData.GetPhaseMaximumScore(1);
				break;
				
			case 2:
				score = GetScore(caseData, userCaseData, 2);
				maximumScore = caseData.GetPhaseMaximumScore(2);
				break;
				
			case 3:
				score = GetScore(caseData, userCaseData, 3);
				maximumScore = caseData.GetPhaseMaximumScore(3);
				break;
		}

		if (score <= 0)
		{
			return -1;
		}
		else if (score > 0 && score < maximumScore / 3)
		{
			return BronzeShieldId;
		}
		else if (score >= maximumScore / 3 && score < maximumScore * 2/3)
		{
			return SilverShieldId;
		}
		else
		{
			return GoldShieldId;
		}
	}

	private float GetScore(CaseData caseData, UserCaseData userCaseData)
	{
		float score = 0;

		score += GetScore(caseData, userCaseData, 1);
		score += GetScore(caseData, userCaseData, 2);
		score += GetScore(caseData, userCaseData, 3);

		return score;
	}

	/// <summary>
	/// A phase score is its unlocked hints' scores plus the phase's own items: interactive objects
	/// in phase one, measurements in phase two and locations in phase three.
	/// </summary>
	private float GetScore(CaseData caseData, UserCaseData userCaseData, int phaseId)
	{
		float phaseScore = GetHintsScore(caseData.GetPhase(phaseId).Hints, userCaseData.GetPhase(phaseId).Hints);

		switch (phaseId)
		{
			case 1:
				phaseScore += GetInteractiveObjectsScore(caseData.PhaseOne.Scenes, userCaseData.PhaseOne.InteractiveObjects);
				break;

			case 2:
				phaseScore += GetMeasurementsScore(caseData.PhaseTwo.Measurements, userCaseData.PhaseTwo.Measurements);
				break;

			case 3:
				phaseScore += GetLocationsScore(caseData.PhaseThree.Cities, userCaseData.PhaseThree.Locations);
				break;
		}

		return phaseScore;
	}

	private float GetInteractiveObjectsScore(IEnumerable<SceneData> scenes, IEnumerable<UserEntityData> interactiveObjects)
	{
		float score = 0;

		// Each stored id is resolved back to its definition, and that definition's Score is added.
		foreach (UserEntityData entityData in interactiveObjects)
		{
			InteractiveObjectData interactiveObjectData = ToCaseInteractiveObject(scenes, entityData);
			score += interactiveObjectData.Score;
		}
		
		return score;
	}
	
	private float GetMeasurementsScore(IEnumerable<MeasurementData> measurements, IEnumerable<UserEntityData> userMeasurements)
	{
		float score = 0;
		
		foreach (UserEntityData entityData in userMeasurements)
		{
			// Definition ids are numeric, so they are compared through their string form with the
			// stored id.
			MeasurementData measurementData = measurements.FirstOrDefault(m => m.Id.ToString().Equals(entityData.Id));
			score += measurementData.Score;
		}
		
		return score;
	}

	private float GetLocationsScore(IEnumerable<CityData> cities, IEnumerable<UserEntityData> userLocations)
	{
		float score = 0;

		// Location ids are city id and location id joined by '_'. A city id that itself contains
		// underscores is rebuilt from every part but the last, in the same way as SplitLocationId.
		foreach (UserEntityData entityData in userLocations)
		{
			string[] ids = entityData.Id.Split('_');

			if (ids.Length > 2)
			{
				List<string> cityIds = new List<string>();
				for (int i = 0; i < ids.Length - 1; i++)
				{
					cityIds.Add(ids[i]);
				}

				ids[0] = string.Join("_", cityIds.ToArray());
				ids[1] = ids[ids.Length - 1];
				ids = ids.Take(2).ToArray();
			}

			CityData cityData = cities.FirstOrDefault(c => c.Id.Equals(ids[0]));
			LocationData locationData = cityData.Locations.FirstOrDefault(l => l.Id.ToString().Equals(ids[1]));
			score += locationData.Hint.Score;
		}

		return score;
	}

	private float GetHintsScore(IEnumerable<HintData> hints, IEnumerable<UserEntityData> userHints)
	{
		float score = 0;
		
		foreach (UserEntityData entityData in userHints)
		{
			HintData hintData = hints.FirstOrDefault(h => h.Id.ToString().Equals(entityData.Id));
			score += hintData.Score;
		}
		
		return score;
	}

	#endregion


	#region Hints

	/// <summary>
	/// True as soon as at least one stored hint id for the phase maps to a definition.
	/// </summary>
	public bool HasUnlockedHints(int caseId, int phaseId)
	{
		return GetUnlockedHints(caseId, phaseId).Count() > 0;
	}

	public IEnumerable<HintData> GetUnlockedHints(int caseId, int phaseId)
	{
		UserCaseData userCaseData = GetUserCase(caseId) ?? new UserCaseData(caseId);

		UserCasePhaseData phaseData = null;
		switch (phaseId)
		{
		case 1:
			phaseData = userCaseData.PhaseOne;
			break;
		case 2:
			phaseData = userCaseData.PhaseTwo;
			break;
		case 3:
			phaseData = userCaseData.PhaseThree;
			break;
		}

		var userHints = phaseData.Hints;
		var caseData = Controller<AppLogic>.GetInstance().GetCase(caseId);
		var phase = caseData.GetPhase(phaseId);
		// Stored hint ids are parsed back to int and handed to the phase definition, which chooses
		// the HintData objects that are returned.
		return phase.GetHints(userHints.Select(h => int.Parse(h.Id)));
	}

	/// <summary>
	/// Returns null for a case that has no user record. HasStarted relies on this, and unlike the
	/// UserCaseData property it never creates a record.
	/// </summary>
	private UserCaseData GetUserCase(int caseId)
	{
		return GetData().Cases.FirstOrDefault(c => c.Id == caseId);
	}

	#endregion

	
	#region User's Case

	/// <summary>
	/// The completion signal is sent only after the base work has returned.
	/// </summary>
	public override void Init()
	{
		base.Init();

		InitCompleted();
	}

	public override void Load()
	{
		base.Load();

		LoadCompleted();
	}

	/// <summary>
	/// Resolves the record of the controller's current case and creates it on first access. Because
	/// CreateUserCase calls Notify, even a read such as HasMeasurement can save data and fire
	/// OnDataChanged.
	/// </summary>
	private UserCaseData UserCaseData
	{
		get 
		{
			UserCaseData userCaseData = GetData().GetCase(Controller<AppLogic>.GetInstance().CurrentCase.Id);
			if (userCaseData == null)
			{
				userCaseData = CreateUserCase(Controller<AppLogic>.GetInstance().CurrentCase.Id);
			}
			return userCaseData;
		}
	}

	private UserCaseData CreateUserCase(int id)
	{
		UserCaseData userCaseData = new UserCaseData(id);
		
		GetData().Cases.Add(userCaseData);
		
		Notify();
		
		return userCaseData;
	}

	/// <summary>
	/// Walks every case definition in the controller's data. An empty definition list yields true.
	/// </summary>
	public bool AllCasesCompleted()
	{
		foreach (CaseDefinitionData caseDefinition in Controller<AppLogic>.GetInstance().Data.Cases)
		{
			if (!IsCompleted(caseDefinition.Id))
			{
				return false;
			}
		}

		return true;
	}

	public bool HasStarted(int caseId)
	{
		return GetUserCase(caseId) != null;
	}

	public void MarkAsCompleted(int caseId, int phaseId)
	{
		GetData().MarkAsCompleted(caseId, phaseId);
		
		Notify();
	}

	public bool IsCompleted(int caseId, int phaseId)
	{
		return GetData().IsCompleted(caseId, phaseId);
	}

	public bool IsCompleted(int caseId)
	{
		return GetData().IsCompleted(caseId);
	}

	#endregion


	#region Hints

	/// <summary>
	/// Picks the first hint of the current phase, in definition order, that is not unlocked yet and
	/// has no conditions. Hints that have conditions are never returned here.
	/// </summary>
	private HintData GetNextHint()
	{
		var unlockedHints = GetUnlockedHints(GetCurrentCase().Id, GetCurrentPhase().Id);
		
		foreach (HintData curHintData in GetCurrentPhase().Hints)
		{
			if (unlockedHints.FirstOrDefault(h => h.Id == curHintData.Id) == null && curHintData.Conditions.Count == 0)
			{
				return curHintData;
			}
		}

		return null;
	}

	public bool HasNextHint()
	{
		return GetNextHint() != null;
	}

	/// <summary>
	/// Unlocking is allowed while the current case's total plus the next hint's score stays at zero
	/// or above. For example, a total of 5 with a hint scored -10 gives -5, which returns false.
	/// </summary>
	public bool CanUnlockHint()
	{
		HintData nextHint = GetNextHint();
		return nextHint != null && GetScore(GetCurrentCase(), UserCaseData) + (nextHint.Score) >= 0;
	}

	public bool UnlockNextHint()
	{
		HintData nextHintData = GetNextHint();
		
		if (nextHintData != null)
		{
			UnlockHint(nextHintData.Id);

			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds the hint to the current phase of the current case. An id that is already there is not
	/// added again, but Notify still runs.
	/// </summary>
	public void UnlockHint(int id)
	{
		UserCasePhaseData phase = UserCaseData.GetPhase(GetCurrentPhase().Id);

		Add(phase.Hints, id.ToString(), (entityId) => new UserEntityData(entityId), true);
	}

	public void RemoveHints(int caseId, int phaseId)
	{
		// The hints are copied into a list first, because removing entries from phase.Hints while
		// the lazily built result is still being read from it would change the collection during
		// enumeration.
		var unlockedHints = new List<HintData>(GetUnlockedHints(caseId, phaseId));
		
		UserCaseData userCaseData = GetUserCase(caseId);
		UserCasePhaseData phase = userCaseData.GetPhase(phaseId);
		foreach (HintData unlockedHintData in unlockedHints)
		{
			Remove(phase.Hints, unlockedHintData.Id.ToString(), false);
		}
		
		Notify();
	}

	#endregion


	#region Interactive Objects

	/// <summary>
	/// Gives sceneId_sceneTarget_objectId_objectTarget, for example "3_1_7_0".
	/// </summary>
	private string BuildInteractiveObjectId(SceneData sceneData, InteractiveObjectData interactiveObjectData)
	{
		return string.Format("{0}_{1}_{2}_{3}", sceneData.Id, sceneData.Target, interactiveObjectData.Id, interactiveObjectData.Target);
	}

	/// <summary>
	/// When more than four parts appear, parts two through the second-to-last are joined back
	/// together as the object id. For example, "3_1_a_b_0" becomes ["3", "1", "a_b", "0"].
	/// Underscores inside a scene id or scene target are not reassembled.
	/// </summary>
	private string[] SplitInteractiveObjectId (UserEntityData entityData)
	{
		string[] ids = entityData.Id.Split('_');
		
		if (ids.Length > 4)
		{
			List<string> objectIds = new List<string>();
			for (int i = 2; i < ids.Length - 1; i++)
			{
				objectIds.Add(ids[i]);
			}
			
			ids[2] = string.Join("_", objectIds.ToArray());
			ids[3] = ids[ids.Length - 1];
			ids = ids.Take(4).ToArray();
		}

		return ids;
	}

	public void AddInteractiveObject(SceneData sceneData, InteractiveObjectData interactiveObjectData)
	{
		Add(UserCaseData.PhaseOne.InteractiveObjects, BuildInteractiveObjectId(sceneData, interactiveObjectData), (entityId) => new UserEntityData(entityId), true);
	}

	public bool HasInteractiveObject(SceneData sceneData, InteractiveObjectData interactiveObjectData)
	{
		return Get(UserCaseData.PhaseOne.InteractiveObjects, BuildInteractiveObjectId(sceneData, interactiveObjectData)) != null;
	}

	public void RemoveInteractiveObject(SceneData sceneData, InteractiveObjectData interactiveObjectData, bool notify)
	{
		Remove(UserCaseData.PhaseOne.InteractiveObjects, BuildInteractiveObjectId(sceneData, interactiveObjectData), notify);
	}
	
	public void RemoveInteractiveObjects(int caseId)
	{
		// The list is copied because each removal changes the stored list. The single removes run
		// with notify off, so data is saved and announced once, at the end.
		var interactiveObjects = new List<UserEntityData>(GetUserCase(caseId).PhaseOne.InteractiveObjects);
		var caseData = GetCase(caseId);
		foreach (UserEntityData entityData in interactiveObjects)
		{
			SceneData scene = ResolveScene(caseData, entityData);
			
			InteractiveObjectData interactiveObjectData = ToCaseInteractiveObject(caseData, entityData);
			Remove(GetUserCase(caseId).PhaseOne.InteractiveObjects, BuildInteractiveObjectId(scene, interactiveObjectData), false);
		}

		Notify();
	}

	/// <summary>
	/// Returns the stored list itself, so changes made through it are neither saved nor announced.
	/// </summary>
	public List<UserEntityData> GetInteractiveObjects(int caseId)
	{
		return GetUserCase(caseId).PhaseOne.InteractiveObjects;
	}

	public InteractiveObjectData ToCaseInteractiveObject(int caseId, UserEntityData entityData)
	{
		var caseData = GetCase(caseId);
		return ToCaseInteractiveObject(caseData.PhaseOne.Scenes, entityData);
	}
	
	public List<InteractiveObjectData> ToCaseInteractiveObject(CaseData caseData, List<UserEntityData> entitiesData)
	{
		return entitiesData.Select(e => ToCaseInteractiveObject(caseData.PhaseOne.Scenes, e)).ToList();
	}
	
	public InteractiveObjectData ToCaseInteractiveObject(CaseData caseData, UserEntityData entityData)
	{
		return ToCaseInteractiveObject(caseData.PhaseOne.Scenes, entityData);
	}
	
	/// <summary>
	/// The scene is matched on id and target, then the object is matched on the string forms of its
	/// Id and Target. The result is null when no object matches.
	/// </summary>
	private InteractiveObjectData ToCaseInteractiveObject(IEnumerable<SceneData> scenes, UserEntityData entityData)
	{
		string[] ids = SplitInteractiveObjectId(entityData);
		
		var scene = ResolveScene(scenes, entityData);
		return scene.InteractiveObjects.FirstOrDefault(i => i.Id.ToString().Equals(ids[2]) && i.Target.ToString().Equals(ids[3]));
	}

	private SceneData ResolveScene(CaseData caseData, UserEntityData entityData)
	{
		return ResolveScene(caseData.PhaseOne.Scenes, entityData);
	}

	private SceneData ResolveScene(IEnumerable<SceneData> scenes, UserEntityData entityData)
	{
		string[] ids = SplitInteractiveObjectId(entityData);

		return scenes.FirstOrDefault(c => c.Id.Equals(ids[0]) && c.Target.Equals(ids[1]));
	}

	#endregion


	#region Measurements

	public void AddMeasurement(int id)
	{
		Add(UserCaseData.PhaseTwo.Measurements, id.ToString(), (entityId) => new UserEntityData(entityId), true);
	}

	public bool HasMeasurement(int id)
	{
		return Get(UserCaseData.PhaseTwo.Measurements, id.ToString()) != null;
	}

	public void RemoveMeasurement(int id, bool notify)
	{
		Remove(UserCaseData.PhaseTwo.Measurements, id.ToString(), notify);
	}

	public void RemoveMeasurements(int caseId)
	{
		// The list is copied before removal for the same reason as in RemoveInteractiveObjects.
		var measurements = new List<UserEntityData>(GetUserCase(caseId).PhaseTwo.Measurements);
		foreach (UserEntityData entityData in measurements)
		{
			Remove(GetUserCase(caseId).PhaseTwo.Measurements, entityData.Id, false);
		}
		
		Notify();
	}

	#endregion


	#region Locations

	private string BuildLocationId(CityData cityData, LocationData locationData)
	{
		return string.Format("{0}_{1}", cityData.Id, locationData.Id);
	}
	
	/// <summary>
	/// "north_bay_4" splits to ["north", "bay", "4"], and the leading parts are rejoined to give
	/// ["north_bay", "4"]. Only the last part is treated as the location id.
	/// </summary>
	private string[] SplitLocationId(UserEntityData entityData)
	{
		string[] ids = entityData.Id.Split('_');

		if (ids.Length > 2)
		{
			List<string> cityIds = new List<string>();
			for (int i = 0; i < ids.Length - 1; i++)
			{
				cityIds.Add(ids[i]);
			}

			ids[0] = string.Join("_", cityIds.ToArray());
			ids[1] = ids[ids.Length - 1];
			ids = ids.Take(2).ToArray();
		}
		
		return ids;
	}

	public int GetRemainingTime()
	{
		return UserCaseData.PhaseThree.RemainingTime;
	}

	/// <summary>
	/// Neither this nor UpdateRemainingTime calls Notify, so the new time is written only when a
	/// later change saves.
	/// </summary>
	public void ResetRemainingTime(int value)
	{
		UserCaseData.PhaseThree.RemainingTime = value;
	}

	/// <summary>
	/// Subtracts elapsed time, for example 120 minus 15 leaves 105. Nothing here stops the value
	/// from going below zero.
	/// </summary>
	public void UpdateRemainingTime(int value)
	{
		UserCaseData.PhaseThree.RemainingTime -= value;
	}

	public void AddLocation(CityData cityData, LocationData locationData)
	{
		Add(UserCaseData.PhaseThree.Locations, BuildLocationId(cityData, locationData), (entityId) => new UserEntityData(entityId), true);
	}

	public bool HasLocation(CityData cityData, LocationData locationData)
	{
		return Get(UserCaseData.PhaseThree.Locations, BuildLocationId(cityData, locationData)) != null;
	}

	public void RemoveLocation(CityData cityData, LocationData locationData, bool notify)
	{
		Remove(UserCaseData.PhaseThree.Locations, BuildLocationId(cityData, locationData), notify);
	}

	public IEnumerable<LocationData> GetUnlockedLocations(int caseId)
	{
		var userCaseData = GetUserCase(caseId);
		var phaseThreeData = userCaseData.PhaseThree;
		var locations = phaseThreeData.Locations;
		var caseData = Controller<AppLogic>.GetInstance().GetCase(caseId);
		var phaseData = caseData.PhaseThree;
		// Select is lazy, so the ids are split, parsed and mapped each time the result is
		// enumerated, and the result reflects the stored list at that moment.
		return locations.Select(entityData =>
		                         {
			var ids = SplitLocationId(entityData);
			var cityId = ids[0];
			var locationId = int.Parse(ids[1]);
			return phaseData.GetLocation(cityId, locationId);
		});
	}
	
	public void RemoveLocations(int caseId)
	{
		// The list is copied before removal. Each city and location is resolved back to its
		// definition so that BuildLocationId recreates the stored id.
		var locations = new List<UserEntityData>(GetUserCase(caseId).PhaseThree.Locations);
		var caseData = GetCase(caseId);
		foreach (UserEntityData entityData in locations)
		{
			CityData cityData = ResolveCity(caseData, entityData);
			LocationData locationData = ToCaseLocation(caseData, entityData);
			Remove(GetUserCase(caseId).PhaseThree.Locations, BuildLocationId(cityData, locationData), false);
		}
		
		Notify();
	}

	public LocationData ToCaseLocation(int caseId, UserEntityData entityData)
	{
		var caseData = GetCase(caseId);
		return ToCaseLocation(caseData.PhaseThree.Cities, entityData);
	}
	
	public LocationData ToCaseLocation(CaseData caseData, UserEntityData entityData)
	{
		return ToCaseLocation(caseData.PhaseThree.Cities, entityData);
	}
	
	private LocationData ToCaseLocation(IEnumerable<CityData> cities, UserEntityData entityData)
	{
		string[] ids = SplitLocationId(entityData);

		var city = ResolveCity(cities, entityData);
		return city.Locations.FirstOrDefault(i => i.Id.ToString().Equals(ids[1]));
	}

	private CityData ResolveCity(CaseData caseData, UserEntityData entityData)
	{
		return ResolveCity(caseData.PhaseThree.Cities, entityData);
	}

	private CityData ResolveCity(IEnumerable<CityData> cities, UserEntityData entityData)
	{
		string[] ids = SplitLocationId(entityData);
		
		return cities.FirstOrDefault(c => c.Id.Equals(ids[0]));
	}

	#endregion


	#region Delete

	/// <summary>
	/// Notify runs after the base deletion, so the resulting state is saved and listeners are told.
	/// </summary>
	public override void Delete()
	{
		base.Delete();

		Notify();
	}

	#endregion
	
	#region Utilities
	
	/// <summary>
	/// Keeps each id at most once: an existing entry is left as it is, and instantiator is used
	/// only for a new one. Notify runs when asked, whether or not anything was added.
	/// </summary>
	private void Add<T>(List<T> list, string id, Func<string, T> instantiator, bool notify) where T: UserEntityData, new()
	{
		T entityData = Get(list, id);
		if (entityData == null)
		{
			list.Add(instantiator(id));
		}

		if (notify)
		{
			Notify();
		}
	}

	/// <summary>
	/// An id that is not present is ignored, but Notify still runs when asked.
	/// </summary>
	private void Remove<T>(List<T> list, string id, bool notify) where T: UserEntityData
	{
		T entityData = Get(list, id);
		if (entityData != null)
		{
			list.Remove(entityData);
		}
		
		if (notify)
		{
			Notify();
		}
	}
	
	private T Get<T>(List<T> list, string id) where T: UserEntityData
	{
		// Uses string equality on the id and returns the first match, or null when there is none.
		return list.FirstOrDefault(i => i.Id.Equals(id));
	}

	/// <summary>
	/// Saving comes before raising the event, so a handler that reloads finds the change already
	/// stored.
	/// </summary>
	private void Notify()
	{
		Save();

		if (OnDataChanged != null)
		{
			OnDataChanged(this);
		}
	}
	
	#endregion
}
