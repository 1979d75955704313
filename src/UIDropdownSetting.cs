/*
 * Binds a Dropdown to a stored integer setting. Start shows the stored value, or the default, and
 * from then on writes every selection back.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class UIDropdownSetting : UIBaseSetting
{
    private Dropdown dropdown;

    [SerializeField]
    private int defaultValue;

    public int DefaultValue
    {
        get
        {
            return defaultValue;
        }

        set
        {
            defaultValue = value;
        }
    }

    public int Value
    {
        get
        {
            // Read from storage on every access, not cached.
            return GetValue(defaultValue);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        dropdown = GetComponent<Dropdown>();
    }

    protected override void Start()
    {
        base.Start();

        dropdown.value = Value;

        // Added after the initial assignment, so showing the stored value does not write it back.
        dropdown.onValueChanged.AddListener(SetValue);
    }
}
