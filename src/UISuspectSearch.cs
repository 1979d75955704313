/*
 * Search form whose dropdowns choose suspect filter criteria. Dropdown items are filled from
 * AppLogic data once loading completes, in the same order as the data lists, so a selected index
 * maps straight back to a data entry. Both buttons write the selections into AppLogic.Suspects and
 * return to the UISuspects screen, but only search refilters it at once. Dispose sets every
 * criterion to -1, selects the first item of each non-empty dropdown and refilters.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UISuspectSearch : UIBaseScreen, IDisposable
{
    [SerializeField]
    UIDropdown genderDropdown;
    [SerializeField]
    UIDropdown hairColorDropdown;
    [SerializeField]
    UIDropdown hairTypeDropdown;
    [SerializeField]
    UIDropdown eyeColorDropdown;
    [SerializeField]
    UIDropdown skinTypeDropdown;
    [SerializeField]
    UIDropdown accessoriesDropdown;
    [SerializeField]
    Button searchButton;
    [SerializeField]
    Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        searchButton.onClick.AddListener(() => { 
            SaveValues();

            Hide();
            
            // Show comes before Filter, which clears and reloads the grid from the filtered
            // characters.
            InterfaceManager.GetInstance().GetScreen<UISuspects>().Show();
            InterfaceManager.GetInstance().GetScreen<UISuspects>().Filter();
        });

        closeButton.onClick.AddListener(() => {
            SaveValues();

            Hide();

            // Selections are saved without refiltering; they take effect on the next Filter call.
            InterfaceManager.GetInstance().GetScreen<UISuspects>().Show();
        });
    }

    protected override void Start()
    {
        base.Start();

        // Subscribed in Start, so a load that completes before this point leaves the dropdowns
        // unfilled.
        AppLogic.GetInstance().OnLoadCompleted += (sender) => {
            var data = AppLogic.GetInstance().Data;

            genderDropdown.Items = data.Genders.Select(i => i.Name).ToList();
            hairColorDropdown.Items = data.HairColors.Select(i => i.Name).ToList();
            hairTypeDropdown.Items = data.HairTypes.Select(i => i.Name).ToList();
            eyeColorDropdown.Items = data.EyeColors.Select(i => i.Name).ToList();
            skinTypeDropdown.Items = data.SkinTypes.Select(i => i.Name).ToList();
            accessoriesDropdown.Items = data.Accesories.Select(i => i.Name).ToList();
        };
    }

    private void SaveValues()
    {   
        var data = AppLogic.GetInstance().Data;
        
        // Stores the data Id, not the dropdown index: picking the third gender (index 2) stores
        // Genders[2].Id; each dropdown needs a selection within its data list.
        AppLogic.GetInstance().Suspects.GenderIndex = data.Genders[(genderDropdown.SelectedIndex)].Id;
        AppLogic.GetInstance().Suspects.EyeColorIndex = data.EyeColors[(eyeColorDropdown.SelectedIndex)].Id;
        AppLogic.GetInstance().Suspects.HairColorIndex = data.HairColors[(hairColorDropdown.SelectedIndex)].Id;
        AppLogic.GetInstance().Suspects.HairTypeIndex = data.HairTypes[(hairTypeDropdown.SelectedIndex)].Id;
        AppLogic.GetInstance().Suspects.SkinTypeIndex = data.SkinTypes[(skinTypeDropdown.SelectedIndex)].Id;
        AppLogic.GetInstance().Suspects.AccessoryIndex = data.Accesories[(accessoriesDropdown.SelectedIndex)].Id;
    }

    public void Dispose()
    {
        AppLogic.GetInstance().Suspects.GenderIndex = -1;
        AppLogic.GetInstance().Suspects.EyeColorIndex = -1;
        AppLogic.GetInstance().Suspects.HairColorIndex = -1;
        AppLogic.GetInstance().Suspects.HairTypeIndex = -1;
        AppLogic.GetInstance().Suspects.SkinTypeIndex = -1;
        AppLogic.GetInstance().Suspects.AccessoryIndex = -1;

        // The Items.Count guards skip dropdowns that are still empty, e.g. before loading
        // completed.
        if(genderDropdown.Items.Count > 0) genderDropdown.SelectedIndex = 0;
        if(hairColorDropdown.Items.Count > 0) hairColorDropdown.SelectedIndex = 0;
        if(hairTypeDropdown.Items.Count > 0) hairTypeDropdown.SelectedIndex = 0;
        if(eyeColorDropdown.Items.Count > 0) eyeColorDropdown.SelectedIndex = 0;
        if(skinTypeDropdown.Items.Count > 0) skinTypeDropdown.SelectedIndex = 0;
        if(accessoriesDropdown.Items.Count > 0) accessoriesDropdown.SelectedIndex = 0;

        InterfaceManager.GetInstance().GetScreen<UISuspects>().Filter();
    }
}
