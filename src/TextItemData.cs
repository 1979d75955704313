/*
 * One locale/text pair. I18nBaseString matches the locale case-insensitively.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TextItemData
{
	[SerializeField]
	private string locale;

	[SerializeField]
	private string text;

	public TextItemData() { }

	public TextItemData(string locale, string text)
	{
		this.locale = locale;
		this.text = text;
	}

	public string Locale { get => locale; set => locale = value; }

	public string Text { get => text; set => text = value; }
}
