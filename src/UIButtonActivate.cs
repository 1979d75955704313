/*
 * On click, either flips the target's own active flag or sets it to state; a missing target is
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIButtonActivate : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]private GameObject target = null;
	[SerializeField]private bool toggleMode = false;
	[SerializeField]private bool state = true;

	public void OnPointerClick (PointerEventData eventData)
	{
		if (target != null)
			target.SetActive (toggleMode ? !target.activeSelf : state);
	}

}
