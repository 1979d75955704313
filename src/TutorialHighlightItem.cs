/*
 * A dashed highlight border that, while it has a target, reframes that target every frame through
 * Tutorial.CalculatePosition, and that can blink by toggling its container.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHighlightItem : MonoBehaviour
{
    private RectTransform rectTransform;

    [SerializeField]
    private GameObject container;

    private Graphic[] graphics;

    private RectTransform targetRectTransform;
    private Color targetColor;
    private float targetPadding;

    public Vector2 Position
    {
        set { rectTransform.anchoredPosition = value; }
    }

    public Vector2 Size
    {
        set { rectTransform.sizeDelta = value; }
    }

    public Color Color
    {
        set
        {
            graphics.ForEach(g => g.color = value);
        }
    }

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        graphics = GetComponentsInChildren<Graphic>();
    }

    private void OnDisable()
    {
        // Clearing the target on disable stops a pooled item from tracking its old target once it
        // is reused.
        targetRectTransform = null;
    }

    private void Update()
    {
        if(!targetRectTransform)
        {
            return;
        }

        Calculate();
    }

    public void Calculate(RectTransform target, Color color, float padding)
    {
        targetRectTransform = target;
        targetColor = color;
        targetPadding = padding;

        Calculate();
    }

    private void Calculate()
    {
        Controller<Tutorial>.GetInstance().CalculatePosition(this, targetRectTransform, targetColor, targetPadding);
    }

    public void Blink(float rate)
    {
        // Started by name so that StopBlink can stop it with StopCoroutine using the same name.
        StartCoroutine("DoBlink", rate);
    }

    public void StopBlink()
    {
        StopCoroutine("DoBlink");
        // Blinking may stop while the container is hidden, so the container is turned back on.
        container.SetActive(true);
    }

    private IEnumerator DoBlink(float rate)
    {
        bool visible = true;

        while(true)
        {
            // The first toggle comes after one rate interval and hides the container; after that
            // it flips every rate seconds.
            yield return new WaitForSeconds(rate);

            visible = !visible;

            container.SetActive(visible);
        }
    }
}
