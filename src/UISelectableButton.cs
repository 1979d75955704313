/*
 * Keeps one selected button per group: a click selects this button, and the setter clears the
 * other buttons in the group, repaints the colours and raises OnSelectionChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

[RequireComponent(typeof(Button))]
public class UISelectableButton : MonoBehaviour, IPointerClickHandler
{
	public delegate void SelectionHandler(UISelectableButton sender);

	[SerializeField]
	private Transform group;

	private Button button;

	private UISelectableButton[] buttons;
	private Graphic[] graphics;

	[SerializeField]
	private Text text;

	[SerializeField]
	private Color defaultColor;

	[SerializeField]
	private Color selectedColor;

	[SerializeField]
	private Color defaultTextColor;

	[SerializeField]
	private Color selectedTextColor;

	[SerializeField]
	private bool isSelected;

	public event SelectionHandler OnSelectionChanged;

	private bool isEnabled = true;

	public bool IsEnabled
	{
		get { return isEnabled; }
		// Keeps the Button's interactable flag in step with the field.
		set { button.interactable = isEnabled = value; }
	}

	public bool IsSelected
	{
		get { return isSelected; }
		set
		{
			// Clearing the others recurses into their setters; this early return ends that at
			// buttons already unselected and keeps an unchanged value from raising the event.
			if (isSelected == value)
				return;
			
			buttons.Where(b => b != this)
				   .ForEach(b => b.IsSelected = false);

			isSelected = value;
			SetState ();

			if (OnSelectionChanged != null) 
				OnSelectionChanged (this);
		}
	}

	private void Awake()
	{
		button   = GetComponent<Button>();
		// The group is read once here, so group must be set, and buttons added later are not
		// included.
		buttons  = group.GetComponentsInChildren<UISelectableButton>();
		graphics = GetComponentsInChildren<Graphic>().ToArray();
	}

	private void Start ()
	{
		// Applies the serialized initial state without raising the event.
		SetState ();
	}

	private void SetState()
	{
		graphics.ForEach (g =>
			g.color = isSelected ? selectedColor : defaultColor
		);

		if (text) {
			text.color = isSelected ? selectedTextColor : defaultTextColor;
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if (!IsEnabled)
        {
			return;
        }

		IsSelected = true;
	}
}
