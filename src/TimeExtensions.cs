using System.Globalization;

public static class TimeExtensions
{
	/// <summary>
	/// Seconds as "mm:ss", for example 75 gives "01:15".
	/// </summary>
	public static string SecondsToMMSS(this int seconds)
	{
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// Seconds as "mm:ss", whole seconds, for example 75.8 gives "01:15".
	/// </summary>
	public static string SecondsToMMSS(this float seconds)
	{
		return ((int)seconds).SecondsToMMSS();
	}

	/// <summary>
	/// "mm:ss" as seconds, for example "01:15" gives 75.
	/// </summary>
	public static int MMSSToSeconds(this string mmss)
	{
		string[] parts = mmss.Split(':');
		return int.Parse(parts[0], CultureInfo.InvariantCulture) * 60 + int.Parse(parts[1], CultureInfo.InvariantCulture);
	}
}
