/*
 * Springs this transform's x and y scale toward scaleFactor while pressed and back to the scale
 * captured in OnEnable on release. It uses SmoothDamp, in unscaled time when realTime is set. A
 * Button on the same object, if present, blocks both phases while it is not interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(UIBehaviour))]
public class UIButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField]private float smoothTime = .1f;
	/// <summary>
	/// An absolute local scale, not a multiplier of the initial scale.
	/// </summary>
	[SerializeField]private Vector2 scaleFactor = Vector2.one * 1.2f;
	[SerializeField]private bool realTime = true;

	private Button button;
	private Transform target;

	private float xVelocity, yVelocity;
	private Vector2 initScale;
	private Vector2 targetScale;
	private Vector2 currentScale;
	private bool isAnimating, isReturning;
	private bool initialized;

	private void Awake()
	{
		button = GetComponent<Button> ();
		target = GetComponent<Transform> ();
	}

	private void OnEnable()
	{
		initScale = target.localScale;
	}

	private void OnDisable()
	{
		// avoid initScale not set bug
		// OnDisable() can be called before Start()
		// which will occur when initScale is not set already
		if (!initialized)
			return;
		
		// Disabling snaps the scale back at once, so a half-finished press never persists.
		isReturning = false;
		isAnimating = false;
		target.localScale = new Vector3 (initScale.x, initScale.y, target.localScale.z);
		targetScale = scaleFactor;
	}

	private void Start()
	{
		targetScale = scaleFactor;
		initialized = true;
	}

	private void Update ()
	{
		if (isAnimating)
		{
			float deltaTime = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
			currentScale.x = Mathf.SmoothDamp (target.localScale.x, targetScale.x, ref xVelocity, smoothTime, float.PositiveInfinity, deltaTime);
			currentScale.y = Mathf.SmoothDamp (target.localScale.y, targetScale.y, ref yVelocity, smoothTime, float.PositiveInfinity, deltaTime);
			target.localScale = new Vector3(currentScale.x, currentScale.y, target.localScale.z);
		}

		if (isReturning)
		{
			// Only x is checked. Once x is within 0.00001 of the initial scale, animation stops
			// and the press target is restored.
			if (Mathf.Abs (currentScale.x - initScale.x) < .00001f)
			{
				isReturning = false;
				isAnimating = false;
				targetScale = scaleFactor;
			}
		}
	}

	#region IPointerDownHandler

	public void OnPointerDown (PointerEventData eventData)
	{
		if (button && !button.interactable)
			return;
		
		targetScale = scaleFactor;
		isAnimating = true;
		isReturning = false;
	}

	#endregion

	#region IPointerUpHandler

	public void OnPointerUp (PointerEventData eventData)
	{
		if (button && !button.interactable)
			return;
		
		// isAnimating stays true, so Update keeps damping toward the initial scale.
		targetScale = initScale;
		isReturning = true;
	}

	#endregion
}
