// Stand-in for UnityEngine.ColorUtility (Unity is not on this machine): parses HTML colour strings
// (#RGB, #RRGGBB, #RGBA, #RRGGBBAA, or a colour name).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Only parsing is here; Unity's ColorUtility also has ToHtmlStringRGB and ToHtmlStringRGBA,
	/// which turn a colour back into a hex string.
	/// </summary>
	public static class ColorUtility {
		static readonly Dictionary<string, string> names = new Dictionary<string, string> {
			{ "red", "#FF0000" }, { "cyan", "#00FFFF" }, { "blue", "#0000FF" }, { "darkblue", "#0000A0" },
			{ "lightblue", "#ADD8E6" }, { "purple", "#800080" }, { "yellow", "#FFFF00" }, { "lime", "#00FF00" },
			{ "fuchsia", "#FF00FF" }, { "white", "#FFFFFF" }, { "silver", "#C0C0C0" }, { "grey", "#808080" },
			{ "black", "#000000" }, { "orange", "#FFA500" }, { "brown", "#A52A2A" }, { "maroon", "#800000" },
			{ "green", "#008000" }, { "olive", "#808000" }, { "navy", "#000080" }, { "teal", "#008080" },
			{ "aqua", "#00FFFF" }, { "magenta", "#FF00FF" },
		};

		public static bool TryParseHtmlString(string htmlString, out Color color) {
			color = new Color(0f, 0f, 0f, 1f);
			if (string.IsNullOrEmpty(htmlString))
				return false;
			string hex;
			if (htmlString[0] == '#')
				hex = htmlString.Substring(1);
			else if (names.TryGetValue(htmlString.ToLowerInvariant(), out hex))
				hex = hex.Substring(1);
			else
				return false;
			uint value;
			if (!uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
				return false;
			byte r, g, b, a = 255;
			switch (hex.Length) {
			case 3:
			case 4:
				// One digit a channel, doubled: #ABC is #AABBCC.
				int shift = hex.Length == 4 ? 4 : 0;
				r = (byte)(((value >> (8 + shift)) & 0xF) * 17);
				g = (byte)(((value >> (4 + shift)) & 0xF) * 17);
				b = (byte)(((value >> shift) & 0xF) * 17);
				if (hex.Length == 4) a = (byte)((value & 0xF) * 17);
				break;
			case 6:
				r = (byte)(value >> 16);
				g = (byte)(value >> 8);
				b = (byte)value;
				break;
			case 8:
				r = (byte)(value >> 24);
				g = (byte)(value >> 16);
				b = (byte)(value >> 8);
				a = (byte)value;
				break;
			default:
				return false;
			}
			color = new Color32(r, g, b, a);
			return true;
		}
	}
}
