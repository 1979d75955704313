/*
 * Counts an hour value down and draws it as a label, a ring fill and a border colour. Init stores
 * the start and current values and redraws instantly. Consume subtracts, redraws with tweens, then
 * raises OnCompleted at exactly zero or OnChanged otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITimer : MonoBehaviour {
	public delegate void StateHandler(UITimer sender);
	public event StateHandler OnChanged;
	public delegate void CompleteHandler(UITimer sender);
	public event CompleteHandler OnCompleted;

	[SerializeField]
	private Color[] colors;
	[SerializeField]
	private Image border;
	[SerializeField]
	private Image circle;
	[SerializeField]
	private Text label;

	#region private 
	private int startValue;
	private int currentValue;

	[SerializeField]
	private float animTime = 0.3f;
	#endregion

	#region public
	public int Value
	{
		get { return this.currentValue; }
	}
	#endregion

	public void Init(int value) {
		Init(value, value);
	}

	public void Init(int startValue, int currentValue)
	{
		this.startValue = startValue;
		this.currentValue = currentValue;

		Redraw(true);
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// This only checks that the result stays non-negative; Consume does not check it.
	/// </summary>
	public bool CanConsume(int value)
	{
		return (currentValue - value) >= 0;
	}

	public void Consume(int value)
	{
		currentValue -= value;
		Redraw(false);

		if (currentValue == 0)
		{
			if (OnCompleted != null)
			{
				OnCompleted(this);
			}
		}
		else if (OnChanged != null)
		{
			OnChanged(this);
		}
	}

	private void Redraw(bool immediate)
	{
		float percentValue = (float)currentValue / startValue;

		// The range runs from start to zero, so t rises as the count falls. With 5 colours, start
		// 10 and current 5: invLerp 0.5, t 2, giving colours[2].
		float invLerp = Mathf.InverseLerp(startValue, 0, currentValue);
		float t = invLerp * (colors.Length - 1);
		int idx1 = Mathf.Clamp(Mathf.FloorToInt(t), 0, colors.Length - 2);
		int idx2 = idx1 + 1;
		Color color = Color.Lerp(colors[idx1], colors[idx2], t - Mathf.Floor(t));

		// At zero t equals the last index, but the clamp leaves idx1 one short with blend weight
		// 0, so the last colour is set directly.
		if (currentValue == 0) { 
			color = colors[colors.Length - 1];
		}
		
		if (immediate)
		{
			border.color = color;
			circle.fillAmount = percentValue;
		}
		else
		{
			border.DOColor(color, animTime);
			circle.DOFillAmount(percentValue, animTime);
		}

		label.text = String.Format("{0}h", currentValue);
	}
}
