/*
 * Detail card for one suspect, filled by Show(SuspectData) with the portrait, badge, localized
 * name, description and each physical trait. Trait settings are numeric ids looked up in AppLogic
 * data tables and then indexed by the current culture. Report asks the UIMapPhase screen to
 * validate while the card stays open; close hides the card and clears the map's suspect selection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISuspect : UIBaseScreen
{
    public RectTransform Center {
        get {
            return thumbnail.rectTransform;
        }
    }

    /// <summary>
    /// Only toggles the report and close buttons; Show sets it back to true each time.
    /// </summary>
    public bool IsEnabled {
        set {
            reportButton.interactable = value;
            closeButton.interactable = value;
        }
    }
    
    [SerializeField]
    ScrollRect scrollRect;
    [SerializeField]
    Image thumbnail;
    [SerializeField]
    Text nameCardLabel;
    [SerializeField]
    Text identifierLabel;
    [SerializeField]
    Text titleLabel;
    [SerializeField]
    Text nameLabel;
    [SerializeField]
    Text descriptionLabel;
    [SerializeField]
    Text genderLabel;
    [SerializeField]
    Text hairColorLabel;
    [SerializeField]
    Text hairTypeLabel;
    [SerializeField]
    Text eyeColorLabel;
    [SerializeField]
    Text skinTypeLabel;
    [SerializeField]
    Text accessoriesLabel;
    [SerializeField]
    Button reportButton;
    [SerializeField]
    Button closeButton;

    protected override void Awake()
    {
        base.Awake();

        reportButton.onClick.AddListener(() => {
            InterfaceManager.GetInstance().GetScreen<UIMapPhase>().Validate();
        });

        closeButton.onClick.AddListener(() => {
            Hide();
            InterfaceManager.GetInstance().GetScreen<UIMapPhase>().UnselectSuspect();
        });
    }

    public void Show(SuspectData data)
    {   
        IsEnabled = true;

        Show();
    
        thumbnail.sprite = ResourceManager.GetInstance().GetSuspectSprite(data.Id);
        // SetNativeSize resizes the image to the new sprite, so portraits of different sizes keep
        // their own dimensions.
        thumbnail.SetNativeSize();

        nameCardLabel.text = data.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        identifierLabel.text = data.BadgeId;
        titleLabel.text = DataLoader<LocaleManager, LocaleData>.GetInstance().GetTextAndFormat(R.Locale.map_suspect_card_title, (object)data.BadgeId).ToUpper();
        nameLabel.text = data.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        descriptionLabel.text = data.Description[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture]; 
        // GetSetting returns an object that is cast to int here, so the setting must hold an int
        // id for the cast to succeed.
        genderLabel.text = AppLogic.GetInstance().Data.GetGender((int) data.GetSetting("gender"))[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        hairColorLabel.text = AppLogic.GetInstance().Data.GetHairColor((int) data.GetSetting("hair_color"))[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        hairTypeLabel.text = AppLogic.GetInstance().Data.GetHairType((int) data.GetSetting("hair_type"))[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        eyeColorLabel.text = AppLogic.GetInstance().Data.GetEyeColor((int) data.GetSetting("eye_color"))[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        skinTypeLabel.text = AppLogic.GetInstance().Data.GetSkinType((int) data.GetSetting("skin_type"))[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        
        // The accessory setting holds an int array; each id becomes a localized name, joined with
        // comma and space, e.g. ids {2, 5} give "name2, name5", and an empty array leaves the
        // label empty.
        var accessories = (int[]) data.GetSetting("accessory");
        var accessoriesList = new List<string>();

        foreach(var accessory in accessories) {
            accessoriesList.Add(AppLogic.GetInstance().Data.GetAccessory(accessory)[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture]);
        }

        accessoriesLabel.text = string.Join(", ", accessoriesList.ToArray());

        // The scroll is reset to the top (normalized 1) one frame later, so it applies after this
        // frame's content changes.
        this.InvokeAfterFrames(() => { scrollRect.verticalNormalizedPosition = 1f; }, 1);
    }
}
