/*
 * Loads LocaleData through the DataLoader base and indexes every text under a "group_text" key for
 * lookup by id. LoadData sets the current culture to the available entry matching the default
 * culture. It registers each text with this manager as context, then raises load completion and
 * OnCultureChanged in that order. Changing the culture by CultureInfo or by index swaps the
 * current entry and raises OnCultureChanged. The GetTextAndFormat overloads resolve a text and
 * pass it to string.Format.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class LocaleManager : DataLoader<LocaleManager, LocaleData>
{
	public delegate void CultureHandler(LocaleManager sender, CultureInfo currentCulture);
	public event CultureHandler OnCultureChanged;

	public override string RelativeDataPath { get { return "xml/texts.{0}"; } }
	public override string RelativeResourcesPath { get { return "xml/texts"; } }
	public override string RelativeStreamingAssetsPath { get { return "xml/texts.{0}"; } }
	public override string RelativePersistentDataPath { get { return "xml/texts.{0}"; } }

	/// <summary>
	/// Keys are "groupId_textId". Values are the same I18nString objects held in the loaded data.
	/// </summary>
	private Dictionary<string, I18nString> texts = new Dictionary<string, I18nString>();

	public List<CultureInfo> AvailableCultures
	{
		get { return data.AvailableCultures.Select((c) => c.CultureInfo).ToList(); }
	}

	public CultureInfo DefaultCulture { get { return data.DefaultCulture.CultureInfo; } }

	public CultureInfo CurrentCulture
	{
		get { return data.CurrentCulture.CultureInfo; }
		set
		{
			// Matched by culture name. An unknown culture only logs an error; the current culture
			// and listeners are left untouched.
			CultureData culture = data.AvailableCultures.FirstOrDefault((c) => c.CultureInfo.Name.Equals(value.Name));
			if (culture == null)
			{
				Debug.LogErrorFormat(gameObject, "Culture '{0}' not found in available cultures", value.DisplayName);
			}
			else
			{
				data.CurrentCulture = culture;
				if (OnCultureChanged != null)
					OnCultureChanged(this, data.CurrentCulture.CultureInfo);
			}
		}
	}

	public int CurrentCultureIndex
	{
		get
		{
			// Linear scan. When no available culture equals the current one, the result is the
			// list count, one past the last valid index.
			int index = 0;
			foreach (var availableCulture in data.AvailableCultures)
			{
				if (CurrentCulture.Equals(availableCulture.CultureInfo))
					break;
				index++;
			}
			return index;
		}
		set
		{
			if (value >= data.AvailableCultures.Count)
			{
				Debug.LogErrorFormat(gameObject, "Culture index '{0}' not found in available cultures", value);
			}
			else
			{
				data.CurrentCulture = data.AvailableCultures[value];
				if (OnCultureChanged != null)
					OnCultureChanged(this, data.CurrentCulture.CultureInfo);
			}
		}
	}

	protected override void LoadData(LocaleData data)
	{
		this.data = data;
		data.CurrentCulture = data.AvailableCultures.FirstOrDefault((c) => c.CultureInfo.Name.Equals(data.DefaultCulture.CultureInfo.Name));

		foreach (var group in data.TextGroups)
		{
			foreach (var text in group.Texts)
			{
				// The first text for a given key wins. A later duplicate id in the same group is
				// skipped instead of making Dictionary.Add throw.
				if (!ContainsText(group.Id, text.Id))
				{
					AddText(group.Id, text.Id, text.Texts);
				}
			}
		}

		// Outside play mode the data is loaded, but no completion or culture events are raised.
		if (Application.isPlaying)
		{
			LoadCompleted();
			if (OnCultureChanged != null)
				OnCultureChanged(this, data.CurrentCulture.CultureInfo);
		}
	}

	public override void Unload()
	{
		base.Unload();
		texts.Clear();
	}

	public TextGroupData GetGroup(string id)
	{
		return data.GetGroup(id);
	}

	private void AddText(string groupId, string textId, I18nString value)
	{
		AddText(string.Format("{0}_{1}", groupId, textId), value);
	}

	private void AddText(string key, I18nString value)
	{
		// Gives the string its context, which lets its implicit string conversion resolve the
		// current culture.
		value.Context = this;

		texts.Add(key, value);
	}

	public bool ContainsText(string groupId, string textId)
	{
		return ContainsText(string.Format("{0}_{1}", groupId, textId));
	}

	public bool ContainsText(string id)
	{
		return texts.ContainsKey(id);
	}

	public I18nString GetText(string id)
	{
		if (texts.ContainsKey(id))
		{
			return texts[id];
		}

		Debug.LogErrorFormat(gameObject, "Text with ID: '{0}' not found.", id);
		return null;
	}

	public string GetText(string id, CultureInfo culture)
	{
		return GetText(id)?[culture];
	}

	/// <summary>
	/// Looks the text up in the group data rather than the key dictionary, so duplicate ids return
	/// whichever one TextGroupData's indexer finds first.
	/// </summary>
	public I18nString GetText(string groupId, string textId)
	{
		TextGroupData group = data.GetGroup(groupId);
		if (group != null)
		{
			TextData text = group[textId];
			if (text != null)
			{
				return text.Texts;
			}
		}
		Debug.LogErrorFormat(gameObject, "Text with ID: '{0}_{1}' not found.", groupId, textId);
		return null;
	}

	public string GetText(string groupId, string textId, CultureInfo culture)
	{
		return GetText(groupId, textId)?[culture];
	}

	public string GetTextAndFormat(string id, params object[] args)
	{
		// The assignment applies I18nString's implicit conversion, taking the current culture's
		// text.
		string str = GetText(id);
		return string.Format(str, args);
	}

	public string GetTextAndFormat(string id, CultureInfo culture, params object[] args)
	{
		string str = GetText(id, culture);
		return string.Format(str, args);
	}

	public string GetTextAndFormat(string groupId, string textId, params object[] args)
	{
		string str = GetText(groupId, textId);
		return string.Format(str, args);
	}

	public string GetTextAndFormat(string groupId, string textId, CultureInfo culture, params object[] args)
	{
		string str = GetText(groupId, textId, culture);
		return string.Format(str, args);
	}
}
