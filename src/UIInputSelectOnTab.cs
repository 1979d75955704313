/*
 * Moves keyboard focus between input fields with the Tab key, within named groups shared by all
 * instances. Each instance registers itself in a static group dictionary on Awake, which keeps the
 * group sorted by tabIndex, and removes itself on OnDestroy. Every frame, the focused field checks
 * for Tab. It then filters its group to active, enabled fields, finds itself through the event
 * system's current selection and activates the next field, wrapping back to the first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Adds tab functionality to UInput field elements
/// </summary>
[RequireComponent (typeof(InputField))]
public class UIInputSelectOnTab : MonoBehaviour
{
    [SerializeField] private int tabIndex;
    [SerializeField] private string groupName = "default";

    private InputField inputField;
    private KeyCode keyCode = KeyCode.Tab;
    /// <summary>
    /// Shared by every instance and keyed by groupName; each list is re-sorted by tabIndex whenever
    /// an instance registers.
    /// </summary>
    private static Dictionary<string, List<UIInputSelectOnTab>> inputGroups = new Dictionary<string, List<UIInputSelectOnTab>>();

    protected List<UIInputSelectOnTab> ActiveInputs
    {
        get
        {
            // Rebuilt on each read, so fields that have become inactive or disabled are skipped
            // while the tabIndex order is kept.
            return inputGroups[groupName].Where(i => i.gameObject.activeInHierarchy && i.inputField.enabled).ToList();
        }
    }

    private void Awake()
    {
        inputField = this.GetComponent<InputField>();
        if(!inputGroups.ContainsKey(groupName))
        {
            inputGroups[groupName] = new List<UIInputSelectOnTab>();
        }
        if(!inputGroups[groupName].Contains(this))
        {
            inputGroups[groupName].Add(this);
        }
        // Re-sorted on every registration; fields with equal tabIndex keep their registration
        // order because OrderBy is stable.
        inputGroups[groupName] = inputGroups[groupName].OrderBy(i => i.tabIndex).ToList();
    }

    private void OnDestroy()
    {
        inputGroups[groupName].Remove(this);
    }

    private void Update()
    {
        if(inputField.isFocused && Input.GetKeyDown(keyCode))
        {
            SelectNext();
        }
    }

    private void SelectNext()
    {
        var activeInputs = ActiveInputs;
        bool selected;
        int currentIndex = GetCurrentIndex(activeInputs, out selected);
        if(!selected)
        {
            return;
        }
        // Wraps around: with three active fields, index 2 becomes 0.
        currentIndex = currentIndex + 1 == activeInputs.Count ? 0 : currentIndex + 1;

        activeInputs[currentIndex].inputField.ActivateInputField();
    }

    private int GetCurrentIndex(List<UIInputSelectOnTab> items, out bool selected)
    {
        int index = 0;
        bool itemIsSelected = false;

        foreach(var input in items)
        {
            if(EventSystem.current.currentSelectedGameObject.Equals(input.inputField.gameObject))
            {
                itemIsSelected = true;
                break;
            }
            ++index;
        }
        selected = itemIsSelected;
        // When no field matches, selected is false and SelectNext returns without moving focus.
        return itemIsSelected ? index : 0;
    }
}
