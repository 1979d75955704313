/*
 * Wraps a Unity Toggle to show a localized on/off label with a colour tween and to switch between
 * an enabled and a disabled object. It raises OnStateChanged on each applied change. Value changes
 * are ignored until the locale data has loaded. At that point the handler from Start applies the
 * current state and marks the toggle initialized.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class UIValtarixToggle : MonoBehaviour
{
    public delegate void StateHandler(UIValtarixToggle sender, bool isOn);
    public event StateHandler OnStateChanged;

    public bool IsOn
    {
        get { return this.toggle.isOn; }
        set { this.toggle.isOn = value; }
    }

    private Toggle toggle;

    [SerializeField]
    private GameObject enabledGameObject;
    [SerializeField]
    private GameObject disabledGameObject;
    [SerializeField]
    private Text label;

    [SerializeField]
    private Color enabledColor;
    [SerializeField]
    private Color disabledColor;

    private bool initialized;
    [SerializeField]
    private float animDuration = 0.3f;

    private void Awake()
    {
        this.toggle = this.GetComponent<Toggle>();
        this.toggle.onValueChanged.AddListener((value) =>
        {
            // Changes made before the locale has loaded are neither shown nor reported; the load
            // handler later applies whatever IsOn holds by then.
            if (this.initialized)
            {
                this.SetState(value);
            }
        });
    }

    private void Start()
    {
        DataLoader<LocaleManager, LocaleData>.GetInstance().OnLoadCompleted += ((sender) =>
        {
            // SetState also raises OnStateChanged here, so listeners receive the initial value
            // once the locale loads.
            this.SetState(this.IsOn);
            this.initialized = true;
        });
    }

    private void SetState(bool enabled)
    {
        this.label.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetText(enabled ? R.Locale.ui_on : R.Locale.ui_off);

        this.label.DOColor(enabled ? this.enabledColor : this.disabledColor, this.animDuration);
        this.enabledGameObject.SetActive(enabled);
        this.disabledGameObject.SetActive(!enabled);

        if (this.OnStateChanged != null)
        {
            this.OnStateChanged.Invoke(this, enabled);
        }
    }
}
