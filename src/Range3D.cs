/*
 * Combines three Range axes into a box and applies each Vector3 operation axis by axis through the
 * matching Range method. The copy constructor duplicates each axis. The Range-taking constructor
 * and the setters store the given objects, so later changes to those Range instances show through
 * here.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Range3D
{
    [SerializeField]
    private Range x;

    [SerializeField]
    private Range y;

    [SerializeField]
    private Range z;

    public Range3D()
    {
        // Every axis starts at zero width, so a new instance reports IsDefault as true.
        x = new Range(0.0f, 0.0f);
        y = new Range(0.0f, 0.0f);
        z = new Range(0.0f, 0.0f);
    }

    public Range3D(Range3D range3D)
    {
        // Reads the other instance's private fields directly; a null argument or null axis throws.
        x = new Range(range3D.x);
        y = new Range(range3D.y);
        z = new Range(range3D.z);
    }

    public Range3D(Range x, Range y, Range z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Range3D(Vector2 limitsX, Vector2 limitsY, Vector2 limitsZ)
    {
        x = new Range(limitsX);
        y = new Range(limitsY);
        z = new Range(limitsZ);
    }

    public Range X
    {
        get { return x; }
        set { x = value; }
    }

    public Range Y
    {
        get { return y; }
        set { y = value; }
    }

    public Range Z
    {
        get { return z; }
        set { z = value; }
    }

    public Vector3 Min
    {
        get { return new Vector3(x.Min, y.Min, z.Min); }
    }

    public Vector3 Max
    {
        get { return new Vector3(x.Max, y.Max, z.Max); }
    }

    public bool IsDefault
    {
        get { return x.IsDefault && y.IsDefault && z.IsDefault; }
    }

    public bool Contains(Vector3 value, bool inclusive = false)
    {
        // A point must pass the exclusive test on all three axes, so a single coordinate lying on
        // a face fails unless inclusive is true.
        return x.Contains(value.x, inclusive) && y.Contains(value.y, inclusive) && z.Contains(value.z, inclusive);
    }

    public Vector3 GetRandom()
    {
        // Each axis draws independently, which gives a uniform pick over the box.
        return new Vector3(x.GetRandom(), y.GetRandom(), z.GetRandom());
    }

    public Vector3 Limit(Vector3 value)
    {
        return new Vector3(x.Limit(value.x), y.Limit(value.y), z.Limit(value.z));
    }

    public Vector3 LimitLoop(Vector3 value)
    {
        return new Vector3(x.LimitLoop(value.x), y.LimitLoop(value.y), z.LimitLoop(value.z));
    }

    public void LimitLoop(Inertia3D inertia)
    {
        // Each axis wraps its matching inertia in place, so in one call some axes may wrap and
        // others not.
        x.LimitLoop(inertia.X);
        y.LimitLoop(inertia.Y);
        z.LimitLoop(inertia.Z);
    }

    public Vector3 Lerp(float value)
    {
        // One t for all axes moves along the box diagonal; t of 0.5 gives the centre.
        return new Vector3(x.Lerp(value), y.Lerp(value), z.Lerp(value));
    }

    public Vector3 Lerp(float valueX, float valueY, float valueZ)
    {
        return new Vector3(x.Lerp(valueX), y.Lerp(valueY), z.Lerp(valueZ));
    }

    public Vector3 Lerp(Vector3 value)
    {
        return new Vector3(x.Lerp(value.x), y.Lerp(value.y), z.Lerp(value.z));
    }

    public Vector3 InverseLerp(float value)
    {
        // The single value is measured against each axis separately: with axes (0,10), (0,2) and
        // (0,4), the value 1 gives (0.1, 0.5, 0.25).
        return new Vector3(x.InverseLerp(value), y.InverseLerp(value), z.InverseLerp(value));
    }

    public Vector3 InverseLerp(float valueX, float valueY, float valueZ)
    {
        return new Vector3(x.InverseLerp(valueX), y.InverseLerp(valueY), z.InverseLerp(valueZ));
    }

    public Vector3 InverseLerp(Vector3 value)
    {
        return new Vector3(x.InverseLerp(value.x), y.InverseLerp(value.y), z.InverseLerp(value.z));
    }
}
