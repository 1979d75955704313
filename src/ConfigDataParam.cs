/*
 * Wraps one named raw config string and converts it on demand through implicit operators into
 * strings, numbers, colours and Unity vectors, so a result of Config.Var can be assigned straight
 * to a typed variable. Every conversion reads the trimmed text. A parse failure is caught, logged
 * under the param's name and replaced by a fallback: 0 or false for scalars, default values for
 * Color and single vectors, null for most arrays. Scalar arrays split on commas, while Color[] in
 * bracket form and the vector arrays extract bracketed groups with the regex patterns declared
 * here.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Handles all possible config parameters.
/// </summary>
public struct ConfigDataParam {
	/// <summary>
	/// Only tests whether the text holds any "[...]" span; it decides which parsing branch Color[],
	/// Vector2[], Vector3[] and Vector4[] take.
	/// </summary>
	private const string ArrayFormatPattern = @"(\[.*\])";
	/// <summary>
	/// Matches "[r,g,b]" or "[r,g,b,a]" with each component limited to 0-255 and no spaces; group 1
	/// is the text inside the brackets.
	/// </summary>
	private const string RgbPattern = @"\[(([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5]),([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5]),([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])(,([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5]))?)\]";
	// [0.0,0.0]
	private const string Vector2Pattern = @"\[(\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*)\]";
	// [0.0,0.0,0.0]
	private const string Vector3Pattern = @"\[(\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*)\]";
	// [0.0,0.0,0.0,0.0]
	private const string Vector4Pattern = @"\[(\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*,\s*-?\d+(\.\d+)?\s*)\]";
	/// <summary>
	/// Used only to label error messages.
	/// </summary>
	private string name;
	private string dataRaw;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="ConfigDataParam"/> class.
	/// </summary>
	public ConfigDataParam(string name, string data) {
		this.name = name;
		this.dataRaw = data;
	}
	
	/// <summary>
	/// Trimmed on every read, so " 12 " parses as 12 and leading or trailing spaces never reach the
	/// parsers.
	/// </summary>
	private string data {
		get { return dataRaw.Trim(); }
	}

	#region Error Handling Methods
	
	/// <summary>
	/// The format string places the name first by index, while callers pass the type first.
	/// </summary>
	private static void LogFormattingError(string type, string name) {
		Debug.LogErrorFormat("[Config] Error: Error formatting var \"{1}\" to type \"{0}\"", type, name);
	}

	private static void LogError(string errorFormat, params object[] args) {
		string error = string.Format(errorFormat, args);
		Debug.LogErrorFormat("[Config] Error: '{0}'", error);
	}
	
	#endregion
	
	#region Implicit Operators
	
	public static implicit operator string(ConfigDataParam var) {
		return var.data;
	}
	
	/// <summary>
	/// Never yields an empty array: an empty value gives one empty element.
	/// </summary>
	public static implicit operator string[](ConfigDataParam var) {
		try {
			return var.data.Split(',');
		}
		catch {
			ConfigDataParam.LogFormattingError("string[]", var.name);
			return null;
		}
	}
	
	/// <summary>
	/// Accepts "true" or "false" in any letter case; anything else, including an empty value, logs
	/// and gives false.
	/// </summary>
	public static implicit operator bool(ConfigDataParam var) {
		try {
			return bool.Parse(var.data);
		}
		catch {
			ConfigDataParam.LogFormattingError("bool", var.name);
			return false;
		}
	}
	
	/// <summary>
	/// One bad element fails the whole conversion, so "true,x" gives null rather than a partial
	/// array.
	/// </summary>
	public static implicit operator bool[](ConfigDataParam var) {
		try {
			string[] str = var.data.Split(',');
			return (from s in str select bool.Parse(s)).ToArray();
		}
		catch {
			ConfigDataParam.LogFormattingError("bool[]", var.name);
			return null;
		}
	}
	
	/// <summary>
	/// Negative or too large input such as "-1" throws, which the catch turns into 0.
	/// </summary>
	public static implicit operator uint(ConfigDataParam var) {
		try {
			return uint.Parse(var.data);
		}
		catch {
			ConfigDataParam.LogFormattingError("uint", var.name);
			return 0;
		}
	}
	
	public static implicit operator uint[](ConfigDataParam var) {
		try {
			string[] str = var.data.Split(',');
			return (from s in str select uint.Parse(s)).ToArray();
		}
		catch {
			ConfigDataParam.LogFormattingError("uint[]", var.name);
			return null;
		}
	}
	
	public static implicit operator int(ConfigDataParam var) {
		try {
			return int.Parse(var.data);
		}
		catch {
			ConfigDataParam.LogFormattingError("int", var.name);
			return 0;
		}
	}
	
	public static implicit operator int[](ConfigDataParam var) {
		try {
			string[] str = var.data.Split(',');
			return (from s in str select int.Parse(s)).ToArray();
		}
		catch {
			ConfigDataParam.LogFormattingError("int[]", var.name);
			return null;
		}
	}

	/// <summary>
	/// Invariant culture makes "." the decimal separator whatever the device locale, so "1.5"
	/// always reads as 1.5.
	/// </summary>
	public static implicit operator float(ConfigDataParam var) {
		try {
			return float.Parse(var.data, CultureInfo.InvariantCulture);
		}
		catch {
			ConfigDataParam.LogFormattingError("float", var.name);
			return 0f;
		}
	}
	
	public static implicit operator float[](ConfigDataParam var) {
		try {
			string[] str = var.data.Split(',');
			return (from s in str select float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}
		catch {
			ConfigDataParam.LogFormattingError("float[]", var.name);
			return null;
		}
	}
	
	public static implicit operator double(ConfigDataParam var) {
		try {
			return double.Parse(var.data, CultureInfo.InvariantCulture);
		}
		catch {
			ConfigDataParam.LogFormattingError("double", var.name);
			return 0;
		}
	}
	
	public static implicit operator double[](ConfigDataParam var) {
		try {
			string[] str = var.data.Split(',');
			return (from s in str select double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}
		catch {
			ConfigDataParam.LogFormattingError("double[]", var.name);
			return null;
		}
	}

	/// <summary>
	/// Tries HTML colour syntax first, then falls back to comma-separated bytes.
	/// </summary>
	public static implicit operator Color(ConfigDataParam var) {
		try {
			Color color = Color.white;
			if (!ColorUtility.TryParseHtmlString(var.data, out color)) {
				// #RRGGBBAA Format failed, try [0-255,0-255,0-255,0-255] Format
				string[] str = var.data.Split(',');
				// E.g. "255,128,0" gives opaque orange with alpha 255 by default; a bracketed
				// "[255,128,0]" fails byte.Parse and ends in default(Color).
				color = new Color32(byte.Parse(str[0]), byte.Parse(str[1]), byte.Parse(str[2]), (str.Length == 4) ? byte.Parse(str[3]) : (byte)255);
			}
			return color;
		}
		catch {
			ConfigDataParam.LogFormattingError("Color", var.name);
			return default(Color);
		}
	}
	
	/// <summary>
	/// Without brackets, each comma part must be an HTML colour; with brackets, each "[r,g,b(,a)]"
	/// group is read as bytes.
	/// </summary>
	public static implicit operator Color[](ConfigDataParam var) {
		try {
			Regex arrayParsingRegex = new Regex(ArrayFormatPattern);
			if (!arrayParsingRegex.IsMatch(var.data)) {
				// Not an array format parameter, break up by ','
				string[] colors = var.data.Split(',');
				Color[] getColors = new Color[colors.Length];
				for (int i = 0; i < colors.Length; i++) {
					Color col = Color.white;
					// A part that fails to parse is logged and keeps its default zero colour, so
					// the array length still equals the number of parts.
					if (ColorUtility.TryParseHtmlString(colors[i], out col)) {
						getColors[i] = col;
					}
					else {
						ConfigDataParam.LogError("Asking for the Color \"{0}\" in var named \"{1}\", must be in #RRGGBBAA format.", colors[i], var.name);
					}
				}
				return getColors;
			}
			else {
				// Array Format parameter. Get all colors
				Regex colorsRegex = new Regex(RgbPattern);
				// Groups that break the 0-255 pattern are not matched at all, so they are left out
				// of the array and it can be shorter than the written list.
				MatchCollection matches = colorsRegex.Matches(var.data);
				Color[] getColors = new Color[matches.Count];
				for (int i = 0; i < matches.Count; i++) {
					Capture elementVector = matches[i].Groups[1];
					string elementVectorString = elementVector.Value;
					try {
                        string[] colors = elementVectorString.Split(',');
                        // Values are already bounded by RgbPattern, so this parse rarely fails;
                        // any failure leaves that slot at its default.
                        getColors[i] = new Color32(byte.Parse(colors[0]), byte.Parse(colors[1]), byte.Parse(colors[2]), (colors.Length == 4) ? byte.Parse(colors[3]) : (byte)255);
                    }
					catch {
						ConfigDataParam.LogError("Asking for the Color \"{0}\" in var named \"{1}\", must be in [0-255,0-255,0-255,0,255] or [0-255,0-255,0-255] format.", elementVectorString, var.name);
					}
				}
				return getColors;
			}
		}
		catch {
			ConfigDataParam.LogFormattingError("Color[]", var.name);
			return null;
		}
	}

	/// <summary>
	/// Extra components are ignored, so "1,2,3" gives (1,2); fewer than two throws and gives the
	/// zero vector.
	/// </summary>
	public static implicit operator Vector2(ConfigDataParam var) {
		try {
			string[] vector = var.data.Split(',');
			return new Vector2(float.Parse(vector[0].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[1].Trim(), CultureInfo.InvariantCulture));
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector2", var.name);
			return default(Vector2);
		}
	}
	
	public static implicit operator Vector2[](ConfigDataParam var) {
		try {
			Regex arrayParsingRegex = new Regex(ArrayFormatPattern);
			// Unbracketed text is forced into the outer catch, so "1,2" as a Vector2[] logs and
			// yields null.
			if (arrayParsingRegex.IsMatch(var.data)) {
				Regex vectorParsingRegex = new Regex(Vector2Pattern);
				MatchCollection matches = vectorParsingRegex.Matches(var.data);
				// Only exact two-number groups match: "[1,2][3,4]" gives two vectors, while
				// "[1,2,3]" matches nothing and gives an empty array.
				Vector2[] getVectors = new Vector2[matches.Count];
				// A failure here stops the loop, but the array is still returned; slots after the
				// failure stay at zero.
				try {
					for (int i = 0; i < matches.Count; i++) {
						Capture elementVector = matches[i].Groups[1];
						string[] vectorTransformed = elementVector.Value.Split(',');
						getVectors[i] = new Vector2(float.Parse(vectorTransformed[0], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[1], CultureInfo.InvariantCulture));
					}
				}
				catch {
					ConfigDataParam.LogError("Asking for the Vector2 named \"{0}\", must be in [0,0] format.", var.name);
				}
				return getVectors;
			}
			else {
				throw new System.Exception();
			}
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector2[]", var.name);
			return null;
		}
	}
	
	/// <summary>
	/// Needs at least three comma parts; each part is trimmed before invariant-culture parsing.
	/// </summary>
	public static implicit operator Vector3(ConfigDataParam var) {
		try {
			string[] vector = var.data.Split(',');
			return new Vector3(float.Parse(vector[0].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[1].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[2].Trim(), CultureInfo.InvariantCulture));
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector3", var.name);
			return default(Vector3);
		}
	}
	
	/// <summary>
	/// Same flow as Vector2[], but only groups of exactly three numbers match.
	/// </summary>
	public static implicit operator Vector3[](ConfigDataParam var) {
		try {
			Regex arrayParsingRegex = new Regex(ArrayFormatPattern);
			if (arrayParsingRegex.IsMatch(var.data)) {
				Regex vectorParsingRegex = new Regex(Vector3Pattern);
				MatchCollection matches = vectorParsingRegex.Matches(var.data);
				Vector3[] getVectors = new Vector3[matches.Count];
				try {
					for (int i = 0; i < matches.Count; i++) {
						Capture elementVector = matches[i].Groups[1];
						string[] vectorTransformed = elementVector.Value.Split(',');
						getVectors[i] = new Vector3(float.Parse(vectorTransformed[0], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[1], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[2], CultureInfo.InvariantCulture));
					}
				}
				catch {
					ConfigDataParam.LogError("Asking for the Vector3 named \"{0}\", must be in [0,0,0] format.", var.name);
				}
				return getVectors;
			}
			else {
				throw new System.Exception();
			}
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector3[]", var.name);
			return null;
		}
	}
	
	/// <summary>
	/// Needs at least four comma parts; extra parts are ignored.
	/// </summary>
	public static implicit operator Vector4(ConfigDataParam var) {
		try {
			string[] vector = var.data.Split(',');
			return new Vector4(float.Parse(vector[0].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[1].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[2].Trim(), CultureInfo.InvariantCulture), float.Parse(vector[3].Trim(), CultureInfo.InvariantCulture));
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector4", var.name);
			return default(Vector4);
		}
	}
	
	/// <summary>
	/// Same flow as Vector2[], but only groups of exactly four numbers match.
	/// </summary>
	public static implicit operator Vector4[](ConfigDataParam var) {
		try {
			Regex arrayParsingRegex = new Regex(ArrayFormatPattern);
			if (arrayParsingRegex.IsMatch(var.data)) {
				Regex vectorParsingRegex = new Regex(Vector4Pattern);
				MatchCollection matches = vectorParsingRegex.Matches(var.data);
				Vector4[] getVectors = new Vector4[matches.Count];
				try {
					for (int i = 0; i < matches.Count; i++) {
						Capture elementVector = matches[i].Groups[1];
						string[] vectorTransformed = elementVector.Value.Split(',');
						getVectors[i] = new Vector4(float.Parse(vectorTransformed[0], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[1], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[2], CultureInfo.InvariantCulture), float.Parse(vectorTransformed[3], CultureInfo.InvariantCulture));
					}
				}
				catch {
					ConfigDataParam.LogError("Asking for the Vector4 named \"{0}\", must be in [0,0,0,0] format.", var.name);
				}
				return getVectors;
			}
			else {
				throw new System.Exception();
			}
		}
		catch {
			ConfigDataParam.LogFormattingError("Vector4[]", var.name);
			return null;
		}
	}
	
	#endregion
}
