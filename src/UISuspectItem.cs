/*
 * Sets up a list entry: Awake caches its components and wires the button once, Load fills the
 * visuals for each suspect, and OnEnable resets interactivity whenever the object is shown again.
 * The click handler reads Data, so it relies on Load having run first.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIDecoredItem))]
public class UISuspectItem : UILoadableItem<SuspectData>
{
    public delegate void ClickHandler(UISuspectItem sender);

    public event ClickHandler           OnClick;

    private CanvasGroup                 canvasGroup;
    [SerializeField]
    private Image                       thumbnail;
    [SerializeField]
    private Text                        nameLabel;
    [SerializeField]
    private Text                        identifierLabel;
    [SerializeField]
    private Button                      button;
    private UIDecoredItem               decoredItem;

    private bool                        isEnabled = true;
    public  bool                        IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
            // Both flags are set together so a disabled entry neither reacts to clicks nor blocks
            // them from reaching elements behind it. The setter needs Awake to have cached
            // canvasGroup first.
            canvasGroup.interactable = isEnabled;
            canvasGroup.blocksRaycasts = isEnabled;
        }
    }

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        decoredItem = GetComponent<UIDecoredItem>();

        button.onClick.AddListener(() =>
        {
            // The suspects screen is hidden and the map screen receives Data before listeners are
            // notified.
            Controller<InterfaceManager>.GetInstance().GetScreen<UISuspects>().Hide();
            Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().SetSuspect(Data);

            if(OnClick != null)
            {
                OnClick(this);
            }
        });
    }

    private void OnEnable()
    {
        // Each time the object is re-enabled, any earlier disabled state is cleared.
        IsEnabled = true;
    }

    public override void Load(SuspectData data)
    {
        base.Load(data);

        decoredItem.Random();

        thumbnail.sprite = Controller<ResourceManager>.GetInstance().GetSuspectSprite(data.Id);
        // The image is resized to the sprite's own pixel size, so its size differs from suspect to
        // suspect.
        thumbnail.SetNativeSize();

        // The name uses the culture that is current when Load runs, so it is not updated until
        // Load is called again.
        nameLabel.text = data.Name[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
        identifierLabel.text = data.BadgeId;
    }
}
