/*
 * Binds an InputField to a stored string setting. Start shows the stored text, or the default,
 * then stores every change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class UIInputFieldSetting : UIBaseSetting
{
    private InputField inputField;

    [SerializeField]
    private string defaultValue;

    public string DefaultValue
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

    public string Value
    {
        get
        {
            return GetValue(defaultValue);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        inputField = GetComponent<InputField>();
    }

    protected override void Start()
    {
        base.Start();

        inputField.text = Value;

        // onValueChanged fires on each edit, so every keystroke is stored; the listener comes
        // after the initial text so that assignment is not written back.
        inputField.onValueChanged.AddListener(SetValue);
    }
}
