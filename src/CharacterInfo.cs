/*
 * Fills a UI Text with one localized field of the character with the given id (its name, position
 * or description), taken from AppLogic's characters data. The label is written when AppLogic
 * finishes loading and again on every later culture change.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CharacterInfo : MonoBehaviour {
	public enum Component {
		Name,
		Position,
		Description
	}

	[SerializeField] private string id;
	[SerializeField] private Component component;
	private Text label;
	private LocaleManager.CultureHandler cultureChanged;
	private LoaderHandler loadCompleted;

	private string Text {
		get {
			I18nBaseString str = null;
			switch (component) {
				case Component.Name:
					str = Controller<AppLogic>.GetInstance().Characters.GetCharacterName(id);
					break;
				case Component.Position:
					str = Controller<AppLogic>.GetInstance().Characters.GetCharacterPosition(id);
					break;
				case Component.Description:
					str = Controller<AppLogic>.GetInstance().Characters.GetCharacterDescription(id);
					break;
			}

			return str[DataLoader<LocaleManager, LocaleData>.GetInstance().CurrentCulture];
		}
	}

	private void Awake() {
		label = this.GetComponent<Text>();
	}

	private void Start() {
		DataLoader<LocaleManager, LocaleData>.GetInstance().OnCultureChanged += cultureChanged = (LocaleManager sender, CultureInfo cultureInfo) => {
			// Characters is not ready before loading ends, so earlier culture changes are ignored;
			// OnLoadCompleted handles the first fill.
			if (!Controller<AppLogic>.GetInstance().Loaded) return;
			label.text = this.Text;
		};

		Controller<AppLogic>.GetInstance().OnLoadCompleted += loadCompleted = (ILoader sender) => {
			label.text = this.Text;
		};
	}

	private void OnDestroy() {
		if (DataLoader<LocaleManager, LocaleData>.GetInstance()) DataLoader<LocaleManager, LocaleData>.GetInstance().OnCultureChanged -= cultureChanged;
		if (Controller<AppLogic>.GetInstance()) Controller<AppLogic>.GetInstance().OnLoadCompleted -= loadCompleted;
	}
}
