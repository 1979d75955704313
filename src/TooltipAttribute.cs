/*
 * Declares three PropertyAttribute subclasses that carry data for fields in the Unity editor. Each
 * one only stores what its constructor receives, and nothing here reads those values.
 */
using UnityEngine;

/// <summary>
/// Has no members, so applying it only marks a field.
/// </summary>
public class AdvertiserOptInAttribute : PropertyAttribute
{
	public AdvertiserOptInAttribute ()
	{
    }
}

/// <summary>
/// The range is stored next to the label, and nothing here checks or clamps it.
/// </summary>
public class RangedTooltipAttribute : PropertyAttribute
{
    /// <summary>
    /// Texto descritivo para o que significa o range
    /// </summary>
    public readonly float min;
    public readonly float max;
    public readonly string text;

    /// <summary>
    /// Texto descritivo para o que significa o range (o range não é alterado de acordo com o texto)
    /// </summary>
    /// <param name="text">Nome do range</param>
    /// <param name="min">Valor minimo</param>
    /// <param name="max">Valor Maximo</param>
    public RangedTooltipAttribute(string text, float min, float max)
    {
        this.text = text;
        this.min = min;
        this.max = max;
    }
}

public class TooltipAttribute : PropertyAttribute
{
    /// <summary>
    /// Texto descritivo para o campo
    /// </summary>
    public readonly string text;

    /// <summary>
    /// Texto para a hint de tooltip
    /// </summary>
    /// <param name="text">Desc.</param>
    public TooltipAttribute(string text)
    {
        this.text = text;
    }
}
