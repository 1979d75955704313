/*
 * A sound of the game over its AudioSource. Its volume follows one on/off setting of the settings
 * screen (music or effects, by setting id): full volume when on, silent when off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Audio : MonoBehaviour {
	public const string MusicSettingId = "music";
	public const string EffectsSettingId = "effects";

	[SerializeField]
	private string settingId = EffectsSettingId;
	[SerializeField]
	private float volume = 1f;

	private AudioSource audioSource;

	public float Length {
		get { return audioSource.clip.length; }
	}

	private void Awake() {
		audioSource = GetComponent<AudioSource>();
	}

	private void Start() {
		Controller<SettingsController>.GetInstance().OnValueChanged += OnSettingChanged;
		UpdateVolume();
	}

	private void OnDestroy() {
		if (Controller<SettingsController>.GetInstance()) {
			Controller<SettingsController>.GetInstance().OnValueChanged -= OnSettingChanged;
		}
	}

	public void Play() {
		UpdateVolume();
		audioSource.Play();
	}

	public void Stop() {
		audioSource.Stop();
	}

	private void OnSettingChanged(SettingsController sender, string id) {
		if (id == settingId) {
			UpdateVolume();
		}
	}

	private void UpdateVolume() {
		audioSource.volume = Controller<SettingsController>.GetInstance().GetValue(settingId, true) ? volume : 0f;
	}
}
