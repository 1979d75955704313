/*
 * Snaps a ScrollRect to whole items after a drag by tweening the normalized position with DOTween,
 * and reports the centred item index. Items are the content's children, spaced evenly over 0..1. A
 * fast flick that ends on the starting item moves one item further. The horizontal axis is used
 * when it is enabled, otherwise the vertical one.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent (typeof (ScrollRect))]
public class SnapScrollRect : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	public float velocityTrigger = 0.05f;
	public float time = 1f;
	public Ease ease = Ease.OutExpo;

	/// <summary>
	/// Starts with an empty handler, so it can be invoked without a null check; it fires when the
	/// snap tween starts, not when it ends.
	/// </summary>
	public event Action<int> OnItemCentered = a => {};

	private ScrollRect scrollRect;
	private Tweener tweener;

	private float stepFactor;
	private int itemCount;
	private int startIndex;

	private float lastValue;
	private float velocity;

	void Start()
	{
		scrollRect = GetComponent<ScrollRect> ();
		// Turning inertia off leaves the snap tween as the only motion after release.
		scrollRect.inertia = false;
	}

	#region IBeginDragHandler

	public void OnBeginDrag (PointerEventData eventData)
	{
		if (tweener != null && tweener.IsActive())
			tweener.Kill(false);

		RefreshItemCount ();
		startIndex = Mathf.RoundToInt (ScrollValue * (itemCount - 1));

		lastValue = ScrollValue;
	}

	#endregion

	#region IDragHandler

	public void OnDrag(PointerEventData eventData)
	{
		// Velocity is the last drag step in item units; for example, a 0.02 change with 5 items
		// gives 0.1, which is above the default trigger of 0.05.
		velocity = (ScrollValue - lastValue) * itemCount;
		lastValue = ScrollValue;
	}

	#endregion

	#region IEndDragHandler

	public void OnEndDrag(PointerEventData eventData)
	{
		// With 5 items the step is 0.25, so a position of 0.6 gives 2.4, which rounds to 2, giving
		// 0.5 and index round(0.5 * 4) = 2.
		float result = Mathf.Clamp01(Mathf.RoundToInt (ScrollValue / stepFactor) * stepFactor);
		int index = Mathf.RoundToInt (result * (itemCount - 1));

		if (startIndex == index && Mathf.Abs(velocity) > velocityTrigger)
		{
			float sign = Mathf.Sign (velocity);
			result = Mathf.Clamp01(result + stepFactor * sign);
			index = Mathf.RoundToInt (result * (itemCount - 1));
		}

		SmoothScroll (result);
		OnItemCentered (index);
	}

	#endregion

	public void SnapTo(int itemIndex)
	{
		RefreshItemCount ();
		if (itemIndex < 0 || itemIndex > itemCount - 1)
		{
			Debug.LogWarning ("Cannot snap to element " + itemIndex + ". There are " + itemCount + " elements.");
			return;
		}

		SmoothScroll (itemCount > 1 ? (float)itemIndex / (itemCount - 1) : 0f);
		OnItemCentered (itemIndex);
	}

	private void RefreshItemCount()
	{
		itemCount = scrollRect.content.childCount;

		stepFactor = 1f;
		// With fewer than three items the step stays 1, so only the two ends are snap points.
		if (itemCount > 2)
			stepFactor = 1f / (itemCount - 1);
	}

	private void SmoothScroll(float target)
	{
		if (tweener != null && tweener.IsActive())
			tweener.Kill(false);

		tweener = DOTween.To(() => ScrollValue, (v) => ScrollValue = v, target, time).SetEase(ease);
	}

	private float ScrollValue
	{
		get
		{
			return scrollRect.horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
		}
		set
		{
			if (scrollRect.horizontal)
				scrollRect.horizontalNormalizedPosition = value;
			else
				scrollRect.verticalNormalizedPosition = value;
		}
	}

	public int ItemCount
	{
		get
		{
			return scrollRect.content.childCount;
		}
	}

}
