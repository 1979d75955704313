/*
 * A thin layer over PlayerPrefs for string, int, float and bool settings. Each setter writes the
 * value, saves PlayerPrefs at once, and raises OnValueChanged with the key. Init and Load report
 * completion immediately, since there is nothing to prepare.
 */
using UnityEngine;

public class SettingsController : Controller<SettingsController>
{
	public delegate void StateHandler(SettingsController sender, string id);
	public event StateHandler OnValueChanged;

	public override void Init()
	{
		InitCompleted();
	}

	public override void Load()
	{
		base.Load();

		LoadCompleted();
	}

	public bool HasValue(string id)
	{
		return PlayerPrefs.HasKey(id);
	}

	public string GetValue(string id, string defaultValue)
	{
		return PlayerPrefs.GetString(id, defaultValue);
	}

	public void SetValue(string id, string value)
	{
		PlayerPrefs.SetString(id, value);
		DoSaveValue(id);
	}

	public int GetValue(string id, int defaultValue)
	{
		return PlayerPrefs.GetInt(id, defaultValue);
	}

	public void SetValue(string id, int value)
	{
		PlayerPrefs.SetInt(id, value);
		DoSaveValue(id);
	}

	public float GetValue(string id, float defaultValue)
	{
		return PlayerPrefs.GetFloat(id, defaultValue);
	}

	public void SetValue(string id, float value)
	{
		PlayerPrefs.SetFloat(id, value);
		DoSaveValue(id);
	}

	public bool GetValue(string id, bool defaultValue)
	{
		// Bools are stored as ints 1 and 0. Any stored int other than 1 reads as false, and a
		// missing key returns the default.
		return HasValue(id) ? PlayerPrefs.GetInt(id) == 1 : defaultValue;
	}

	public void SetValue(string id, bool value)
	{
		PlayerPrefs.SetInt(id, value ? 1 : 0);
		DoSaveValue(id);
	}

	private void DoSaveValue(string id)
	{
		// Saves to storage on every single set, before listeners run.
		PlayerPrefs.Save();
		if (OnValueChanged != null)
			OnValueChanged(this, id);
	}
}
