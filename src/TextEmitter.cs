/*
 * Sends a pooled, signed score label from a source anchor to a target. The defaults are the
 * object's Score anchor, its data score and the serialized target.
 */
using System;
using UnityEngine;

public class TextEmitter : PrefabEmitter<UITextItem>
{
    [SerializeField]
    private RectTransform target;
    [SerializeField]
    private Color color;
    [SerializeField]
    private float animTime;

    public void Emit(InteractiveObject interactiveObject, bool setChild, string format = null, Action callback = null)
    {
        Emit(interactiveObject.Score, interactiveObject.Data.Score, setChild, format, callback);
    }

    public void Emit(RectTransform source, float score, bool setChild, string format = null, Action callback = null)
    {
        Emit(source, target, score, setChild, format, callback);
    }

    public void Emit(RectTransform source, RectTransform target, float score, bool setChild, string format = null, Action callback = null)
    {
        // The sign is always written out: 5 gives "+5", -5 gives "-5", and 0 gives "+0" because
        // Mathf.Sign(0) is 1. A format such as "{0} pts" then turns "+5" into "+5 pts".
        string text = string.Format("{0}{1}", Mathf.Sign(score) > 0 ? "+" : "-", Mathf.Abs(score));

        if(!string.IsNullOrEmpty(format))
        {
            text = string.Format(format, text);
        }

        Emit(source, target, text, setChild, callback);
    }

    private void Emit(RectTransform source, RectTransform target, string text, bool setChild, Action callback = null)
    {
        UITextItem item = Get(source, setChild);

        item.Color = color;
        item.Text = text;
        item.AnimTo(Pool, target, animTime, callback);
    }
}
