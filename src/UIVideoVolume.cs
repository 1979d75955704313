/*
 * Sends the value of the Slider on the same object to the video player's volume, and holds the
 * first value until the controller's loader reports it is initialized.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UIVideoVolume : UIVideoBaseItem {
    private Slider slider;
    private bool initialized = false;

    public Slider Slider {
        get {
            return slider;
        }
    }
    public float Value {
        get {
            return slider.value;
        }
    }

    protected override void Awake() {
        base.Awake();
        slider = GetComponent<Slider>();
    }
    /// <summary>
    /// Listens only while enabled, so slider changes made while the object is disabled are not
    /// sent.
    /// </summary>
    protected virtual void OnEnable() {
        slider.onValueChanged.AddListener(OnValueChanged);
    }
    protected virtual void OnDisable() {
        slider.onValueChanged.RemoveListener(OnValueChanged);
    }

    /// <summary>
    /// Before initialization, only the first change is handled; the flag stops later changes from
    /// adding more handlers.
    /// </summary>
    protected virtual void OnValueChanged(float value) {
        if (videoPlayer.VideoController.IsInitialized) {
            videoPlayer.Volume = value;
        } else if (!initialized) {
            Init(value);
        }
    }

    /// <summary>
    /// The handler keeps the value from that first change, applies it when the loader initializes,
    /// and is never removed.
    /// </summary>
    private void Init(float value) {
        initialized = true;
        videoPlayer.VideoController.OnLoaderInitialized += (VideoLoaderController sender) => {
            videoPlayer.Volume = value;
        };
    }
}
