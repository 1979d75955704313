using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIShieldItem : MonoBehaviour, IDisposable
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private float animTime = 0.3f;

    public void Show(InteractiveObject interactiveObject)
    {
        // Vulnerability levels low, medium and high take the bronze, silver and gold colours
        image.color = ResourceManager.GetInstance().GetShieldColor((int)interactiveObject.Data.Vulnerability).Value;

        transform.localScale = Vector3.zero;
        transform.DOScale(1, animTime);
    }

    public void Dispose()
    {
        DOTween.Kill(transform);
    }
}
