/*
 * Binds a Slider to a stored float setting. Start shows the stored value, or the default, then
 * writes every move back.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UISliderSetting : UIBaseSetting
{
    private Slider slider;

    [SerializeField]
    private float defaultValue;

    public float DefaultValue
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

    public float Value
    {
        get
        {
            return GetValue(defaultValue);
        }
    }

    protected override void Awake()
    {
        base.Awake();

        slider = GetComponent<Slider>();
    }

    protected override void Start()
    {
        base.Start();

        slider.value = Value;

        // Added after the initial assignment so it does not write the loaded value back.
        slider.onValueChanged.AddListener(SetValue);
    }
}
