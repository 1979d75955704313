/*
 * Serializable float interval offering interpolation, clamping, wrap-around, random picks and
 * overlap tests. Nothing reorders min and max, so every method assumes min is at most max.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Range
{
    [SerializeField]
    private float min;

    [SerializeField]
    private float max;

    private static readonly Range defaultRange = new Range(0f, 0f);

    public Range(float min = 0, float max = 0)
    {
        this.min = min;
        this.max = max;
    }

    public Range(Vector2 limits)
    {
        min = limits.x;
        max = limits.y;
    }

    public Range(Range range)
    {
        min = range.min;
        max = range.max;
    }

    public float Min
    {
        get { return min; }
        set { min = value; }
    }

    public float Max
    {
        get { return max; }
        set { max = value; }
    }

    public bool IsDefault
    {
        // Default means both ends are approximately zero, which also matches the empty result of
        // Intersection.
        get { return Mathf.Approximately(min, defaultRange.min) && Mathf.Approximately(max, defaultRange.max); }
    }

    public float Lerp(float value)
    {
        return Mathf.Lerp(min, max, value);
    }

    public float InverseLerp(float value)
    {
        return Mathf.InverseLerp(min, max, value);
    }

    public bool Contains(float value, bool inclusive = false)
    {
        // Exclusive is the default: in (0,10), both 0 and 10 are outside unless inclusive is true.
        if (inclusive)
            return value >= min && value <= max;
        else
            return value > min && value < max;
    }

    public bool Intersects(Range range)
    {
        // Touching ends count as overlap: for (0,5) and (5,8) the test is 5 >= 5, which is true.
        return Mathf.Min(max, range.max) >= Mathf.Max(min, range.min);
    }

    public Range Intersection(Range range)
    {
        if (Intersects(range))
            return new Range(Mathf.Max(min, range.min), Mathf.Min(max, range.max));
        else
            return new Range(0.0f, 0.0f);
    }

    public float Similarity(Range range)
    {
        // Overlap length divided by the combined span, then clamped. (0,4) and (2,6) give 2/6,
        // about 0.33; disjoint ranges give a negative ratio, clamped to 0.
        return Mathf.Clamp01((Mathf.Min(max, range.max) - Mathf.Max(min, range.min)) / (Mathf.Max(max, range.max) - Mathf.Min(min, range.min)));
    }

    public float GetRandom()
    {
        // Uses UnityEngine.Random's float overload, which can return either end.
        return Random.Range(min, max);
    }

    public float Limit(float value)
    {
        if (value < min)
            return min;
        else if (value > max)
            return max;
        else
            return value;
    }

    public float LimitLoop(float value)
    {
        // Wraps by one span at most: in (0,10), 12 gives 2 and -3 gives 7, but 25 gives 15.
        if (value < min)
            return max - (min - value);
        else if (value > max)
            return min + (value - max);
        else
            return value;
    }

    public void LimitLoop(Inertia inertia)
    {
        // Only Target decides whether to wrap. Value shifts by the same amount, so the gap between
        // the two is kept.
        if (inertia.Target < min)
        {
            inertia.Value = max - (min - inertia.Value);
            inertia.Target = max - (min - inertia.Target);
        }
        else if (inertia.Target > max)
        {
            inertia.Value = min + (inertia.Value - max);
            inertia.Target = min + (inertia.Target - max);
        }
    }

    public override string ToString()
    {
        return string.Format("({0},{1})", min, max);
    }
}
