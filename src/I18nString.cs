/*
 * Adds a LocaleManager reference so the string can resolve itself to the manager's current
 * culture. LocaleManager sets that reference when it registers the text.
 */
using UnityEngine;

[System.Serializable]
public class I18nString : I18nBaseString
{
	private LocaleManager context;

	public I18nString() { }

	public LocaleManager Context { set => context = value; }

	public override string ToString()
	{
		// With a context, "this" goes through the implicit string operator below, returning the
		// current culture's text.
		return context != null ? this : base.ToString();
	}

	public static implicit operator string(I18nString src)
	{
		if (src.context == null)
		{
			Debug.LogWarning("You have to set a valid LocaleManager Context");
			return string.Empty;
		}

		return src[src.context.CurrentCulture.Name];
	}
}
