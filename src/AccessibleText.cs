using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class AccessibleText : MonoBehaviour {

    private Text text;

    private int defaultFontSize;

    private void Awake() {
        text = GetComponent<Text>();
        defaultFontSize = text.fontSize;
    }

    private void Start() {
        AccessibilityController.GetInstance().OnFontSizeChanged += (units) => {
            Recalculate(units);
        };

        AccessibilityController.GetInstance().OnLoadCompleted += (sender) => {
            Recalculate(AccessibilityController.GetInstance().FontSizeUnitsWithFactorIncrement);
        };
    }

    private void Recalculate(int units) {
        if (text.resizeTextForBestFit) {
            text.resizeTextMaxSize = defaultFontSize + units;
        }
        text.fontSize = defaultFontSize + units;
    }
}
