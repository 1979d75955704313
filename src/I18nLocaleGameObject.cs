/*
 * Shows exactly one of several GameObjects, chosen by the LocaleManager's current culture. The
 * cultureNames and gameObjects lists are parallel: the culture at index i selects the object at
 * index i. Awake hides all objects and shows the first. Start subscribes to culture changes and
 * applies the current culture if data is already loaded. Enabling or disabling the component shows
 * or hides only the currently selected object.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class I18nLocaleGameObject : MonoBehaviour
{
	private LocaleManager localeManager;

	[SerializeField]
	[HideInInspector]
	public List<GameObject> gameObjects;

	[SerializeField]
	[HideInInspector]
	public List<CultureData> cultureNames;

	private CultureInfo[] cultures;

	private int current;

	private void Awake()
	{
		current = 0;

		// Built once here, so later edits to cultureNames have no effect until the next Awake.
		cultures = new CultureInfo[cultureNames.Count];
		int i = 0;
		foreach (var item in cultureNames)
		{
			cultures[i++] = new CultureInfo(item.Name);
		}

		for (int j = 0; j < gameObjects.Count; j++)
		{
			gameObjects[j].SetActive(false);
		}

		if (enabled && gameObjects.Count > 0)
		{
			gameObjects[current].SetActive(true);
		}
	}

	private void Start()
	{
		localeManager = LocaleManager.GetInstance(gameObject);
		localeManager.OnCultureChanged += CultureChanged;
		if (localeManager.Loaded)
		{
			CultureChanged(localeManager, localeManager.CurrentCulture);
		}
	}

	private void CultureChanged(LocaleManager sender, CultureInfo currentCulture)
	{
		// Matching is by exact, case-sensitive culture name. A culture absent from the list leaves
		// the current object unchanged.
		for (int i = 0; i < cultures.Length; i++)
		{
			if (cultures[i].Name.Equals(currentCulture.Name))
			{
				if (current != -1)
				{
					gameObjects[current].SetActive(false);
				}
				current = i;

				// When disabled, the index is still updated, so OnEnable later shows the right
				// object.
				if (enabled)
				{
					gameObjects[current].SetActive(true);
				}
				break;
			}
		}
	}

	private void OnEnable()
	{
		if (gameObjects.Count > current && gameObjects[current])
		{
			gameObjects[current].SetActive(true);
		}
	}

	private void OnDisable()
	{
		if (gameObjects.Count > current && gameObjects[current])
		{
			gameObjects[current].SetActive(false);
		}
	}

	private void OnDestroy()
	{
		if (localeManager)
		{
			localeManager.OnCultureChanged -= CultureChanged;
		}
	}
}
