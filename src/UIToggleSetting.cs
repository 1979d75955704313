/*
 * Binds a Toggle to a stored boolean setting. Start shows the stored state, or the default, then
 * writes every change back.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class UIToggleSetting : UIBaseSetting
{
    private Toggle toggle;

    [SerializeField]
    private bool defaultValue;

    public bool DefaultValue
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

    public bool Value
    {
        get
        {
            return GetValue(defaultValue);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        toggle = GetComponent<Toggle>();
    }

    protected override void Start()
    {
        base.Start();

        toggle.isOn = Value;

        // Added after the initial assignment so it does not write the loaded state back.
        toggle.onValueChanged.AddListener(SetValue);
    }
}
