/*
 * Base for UI controls that persist one value in a SettingsController under a serialised id. Each
 * typed get/set overload forwards that id with the value or default. Awake and Start are empty
 * hooks that subclasses extend.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIBaseSetting : MonoBehaviour
{
    private SettingsController controller;
    protected SettingsController Controller
    {
        get
        {
            // Looked up the first time it is needed and cached; the search repeats on later calls
            // while none is found.
            if (!controller)
            {
                controller = FindObjectOfType<SettingsController>();
            }
            return controller;
        }
    }

    [SerializeField]
    private string id;

    protected virtual void Awake()
    {

    }

    protected virtual void Start()
    {

    }

    protected string GetValue(string defaultValue)
    {
        return Controller.GetValue(id, defaultValue);
    }

    protected void SetValue(string value)
    {
        Controller.SetValue(id, value);
    }

    protected int GetValue(int defaultValue)
    {
        return Controller.GetValue(id, defaultValue);
    }

    protected void SetValue(int value)
    {
        Controller.SetValue(id, value);
    }

    protected float GetValue(float defaultValue)
    {
        return Controller.GetValue(id, defaultValue);
    }

    protected void SetValue(float value)
    {
        Controller.SetValue(id, value);
    }

    protected bool GetValue(bool defaultValue)
    {
        return Controller.GetValue(id, defaultValue);
    }

    protected void SetValue(bool value)
    {
        Controller.SetValue(id, value);
    }
}
