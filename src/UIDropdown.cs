using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class UIDropdown : MonoBehaviour
{
    private Dropdown dropdown;

    private List<I18nBaseString> items = new List<I18nBaseString>();

    /// <summary>
    /// The options, shown in the current culture and shown again when the culture changes.
    /// </summary>
    public List<I18nBaseString> Items
    {
        get { return this.items; }
        set
        {
            this.items = value;
            this.Refresh();
        }
    }

    public int SelectedIndex
    {
        get { return this.dropdown.value; }
        set { this.dropdown.value = value; }
    }

    private void Awake()
    {
        this.dropdown = this.GetComponent<Dropdown>();
    }

    private void Start()
    {
        DataLoader<LocaleManager, LocaleData>.GetInstance().OnCultureChanged += (sender, culture) =>
        {
            this.Refresh();
        };
    }

    private void Refresh()
    {
        var culture = DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture;

        // Replaced as a whole, which keeps the selected index
        this.dropdown.options = this.items.Select(i => new Dropdown.OptionData(i[culture])).ToList();
    }
}
