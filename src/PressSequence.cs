/*
 * Base for components that run DoAction once clickCount clicks land within one interval window,
 * measured in unscaled seconds. Nothing counts until Init has been called and IsEnabled is true.
 * Completion is detected in Update, on the frame after the click that reaches the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class PressSequence : MonoBehaviour, IPointerClickHandler
{
	public int clickCount;
	public float interval;

	private int currentClickCount;
	private float currentTime;
	private bool initialized;
	private bool isEnabled;

	public bool IsEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
			DoReset ();
		}
	}

	protected virtual void Start()
	{
		
	}

	public void Init() // manual initialization, some objest need this
	{
		initialized = true;
		DoReset();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (!initialized || !isEnabled)
			return;
		currentClickCount++;
	}

	protected virtual void OnSequenceCompleted()
	{
		DoReset();
		DoAction();
	}

	protected abstract void DoAction();

	private void Update()
	{
		if (!initialized || !isEnabled)
			return;

		if (currentClickCount >= clickCount)
		{
			OnSequenceCompleted();
			return;
		}

		// The window runs from the last reset, not from the first click: with interval 1, the
		// clock restarts every second whether or not clicks arrived.
		currentTime += Time.unscaledDeltaTime;
		if (currentTime >= interval)
		{
			DoReset();
		}
	}

	private void DoReset()
	{
		currentTime = 0;
		currentClickCount = 0;
	}
	
}
