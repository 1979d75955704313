using UnityEngine;

/// <summary>
/// Limits a serialized int field to a range in the inspector.
/// </summary>
public class IntRangeAttribute : PropertyAttribute
{
	public readonly int min;
	public readonly int max;

	public IntRangeAttribute(int min, int max)
	{
		this.min = min;
		this.max = max;
	}
}
