/*
 * Forwards chosen UI events received by this object to other GameObjects. Each TargetElement pairs
 * a target with a list of event types. For every pair, an entry is added to an EventTrigger on
 * this object, and its callback finds the target's handlers for that type and invokes them with
 * the same event data. Start turns the serialized list into entries, AddTrigger and RemoveTrigger
 * change entries at runtime, and map tracks which EventTrigger serves each element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIForwardEvents : MonoBehaviour
{
	[SerializeField]
	private List<TargetElement> targets = new List<TargetElement>();

	/// <summary>
	/// Keyed by element reference, because TargetElement does not override equality.
	/// </summary>
	private Dictionary<TargetElement, EventTrigger> map = new Dictionary<TargetElement, EventTrigger>();

	private void Start()
	{
		targets.ForEach (t => {
			// The list is copied and cleared first because AddTrigger skips types already present;
			// without that, no entries would be made.
			List<EventTriggerType> triggers = new List<EventTriggerType>(t.Triggers);
			t.Triggers.Clear();
			triggers.ForEach (trigger => {
				AddTrigger (t.Target, trigger);
			});
		});
	}

	private TargetElement AddTarget(GameObject target)
	{
		TargetElement element = GetTarget (target);
		if (element == null)
			element = new TargetElement (target);
		targets.Add (element);
		return element;
	}

	private TargetElement GetTarget(GameObject target)
	{
		// Returns null when no element holds this target.
		return targets.FirstOrDefault (t => t.Target.Equals (target));
	}

	private bool RemoveTarget(GameObject target)
	{
		TargetElement element = GetTarget (target);
		// Remove returns false when the lookup found nothing.
		return targets.Remove (element);
	}

	public void AddTrigger(GameObject target, EventTriggerType trigger)
	{
		TargetElement element = GetTarget (target);
		if (element == null)
			element = AddTarget (target);
		
		// A type already listed for the target is ignored, so each target and type pair gets a
		// single entry.
		if (!element.Triggers.Contains(trigger))
		{
			element.Triggers.Add(trigger);

			EventTrigger eventTrigger = map.ContainsKey (element) ? map [element] : null;
			// create new event trigger if it doesn't exist for target
			if (!eventTrigger)
			{
				// Every target shares this object's EventTrigger, because the component is taken
				// from gameObject rather than from the target.
				eventTrigger = gameObject.GetOrAddComponent<EventTrigger> ();
				map [element] = eventTrigger;
			}

			EventTrigger.TriggerEvent triggerEvent = new EventTrigger.TriggerEvent();
			// The lambda captures element and trigger, so each entry forwards to its own target
			// and type.
			triggerEvent.AddListener((baseEventData) => {TriggerCallback(element.Target, trigger, baseEventData);});

			eventTrigger.triggers.Add(new EventTrigger.Entry() { eventID = trigger, callback = triggerEvent});
		}
	}

	public void RemoveTrigger(GameObject target, EventTriggerType trigger)
	{
		TargetElement element = GetTarget (target);
		if (element.Triggers.Contains(trigger))
		{
			element.Triggers.Remove(trigger);
			EventTrigger eventTrigger = map[element];
			// Removes the first entry with this event type from the shared EventTrigger.
			eventTrigger.triggers.Remove (eventTrigger.triggers.FirstOrDefault (t => t.eventID == trigger));
		}

		// empty target
		// destroy event trigger and remove target
		if (element.Triggers.Count == 0)
		{
			Destroy (target.GetComponent<EventTrigger> ());
			RemoveTarget (target);
			map.Remove (element);
		}
	}

	private void TriggerCallback(GameObject target, EventTriggerType trigger, BaseEventData baseEventData)
	{
		// Maps each trigger type to the matching ExecuteEvents function; types without a case only
		// log a warning.
		switch (trigger)
		{
			case EventTriggerType.PointerEnter:
				Execute<IPointerEnterHandler> (target, baseEventData, ExecuteEvents.pointerEnterHandler);
				break;
			case EventTriggerType.PointerExit:
				Execute<IPointerExitHandler> (target, baseEventData, ExecuteEvents.pointerExitHandler);
				break;
			case EventTriggerType.PointerDown:
				Execute<IPointerDownHandler> (target, baseEventData, ExecuteEvents.pointerDownHandler);
				break;
			case EventTriggerType.PointerUp:
				Execute<IPointerUpHandler> (target, baseEventData, ExecuteEvents.pointerUpHandler);
				break;
			case EventTriggerType.PointerClick:
				Execute<IPointerClickHandler> (target, baseEventData, ExecuteEvents.pointerClickHandler);
				break;
			case EventTriggerType.Drag:
				Execute<IDragHandler> (target, baseEventData, ExecuteEvents.dragHandler);
				break;
			case EventTriggerType.Drop:
				Execute<IDropHandler> (target, baseEventData, ExecuteEvents.dropHandler);
				break;
			case EventTriggerType.Scroll:
				Execute<IScrollHandler> (target, baseEventData, ExecuteEvents.scrollHandler);
				break;
			case EventTriggerType.UpdateSelected:
				Execute<IUpdateSelectedHandler> (target, baseEventData, ExecuteEvents.updateSelectedHandler);
				break;
			case EventTriggerType.Select:
				Execute<ISelectHandler> (target, baseEventData, ExecuteEvents.selectHandler);
				break;
			case EventTriggerType.Deselect:
				Execute<IDeselectHandler> (target, baseEventData, ExecuteEvents.deselectHandler);
				break;
			case EventTriggerType.Move:
				Execute<IMoveHandler> (target, baseEventData, ExecuteEvents.moveHandler);
				break;
			case EventTriggerType.InitializePotentialDrag:
				Execute<IInitializePotentialDragHandler> (target, baseEventData, ExecuteEvents.initializePotentialDrag);
				break;
			case EventTriggerType.BeginDrag:
				Execute<IBeginDragHandler> (target, baseEventData, ExecuteEvents.beginDragHandler);
				break;
			case EventTriggerType.EndDrag:
				Execute<IEndDragHandler> (target, baseEventData, ExecuteEvents.endDragHandler);
				break;
			case EventTriggerType.Submit:
				Execute<ISubmitHandler> (target, baseEventData, ExecuteEvents.submitHandler);
				break;
			case EventTriggerType.Cancel:
				Execute<ICancelHandler> (target, baseEventData, ExecuteEvents.cancelHandler);
				break;
			default:
				Debug.LogWarning (trigger + " not implemented");
				break;
		}
	}

	private void Execute<T>(GameObject target, BaseEventData baseEventData, ExecuteEvents.EventFunction<T> callback) where T : IEventSystemHandler
	{
		// Every handler of type T that GetInterfaces returns for the target receives the event, in
		// the order returned.
		var interfaces = target.GetInterfaces<T>();
		foreach (T @interface in interfaces)
		{
			callback.Invoke (@interface, baseEventData);
		}
	}

	/// <summary>
	/// Serializable, so targets and their event types can be set in the inspector. Triggers returns
	/// the live list, which AddTrigger and RemoveTrigger edit in place.
	/// </summary>
	[Serializable]
	public class TargetElement
	{
		[SerializeField]
		private GameObject target;
		[SerializeField]
		private List<EventTriggerType> triggers = new List<EventTriggerType>();

		public TargetElement(GameObject target)
		{
			this.target = target;
		}

		public GameObject Target
		{
			get
			{
				return target;
			}
		}

		public List<EventTriggerType> Triggers
		{
			get
			{
				return triggers;
			}
		}
	}

}
