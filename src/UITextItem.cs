/*
 * Floating score text. AnimTo moves it with DOTween to a target's world position, then returns it
 * to the given pool and runs the optional callback. Dispose kills its running tweens.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITextItem : MonoBehaviour, IDisposable
{
    [SerializeField]
    private Text label;

    public Color Color
    {
        set { label.color = value; }
    }

    public string Text
    {
        set { label.text = value; }
    }

    public void AnimTo(PooleableBehaviour pool, RectTransform target, float animTime, Action callback)
    {
        transform.DOMove(target.position, animTime).OnComplete(() =>
        {
            pool.Return(this);

            if (callback != null)
            {
                callback();
            }
        });
    }

    public void Dispose()
    {
        // Killing without completing skips OnComplete, so a disposed item is neither returned to
        // the pool nor runs its callback.
        DOTween.Kill(transform);
    }
}
