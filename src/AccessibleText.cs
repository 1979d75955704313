/*
 * Shifts a UI Text's font size by the offset AccessibilityController reports, always measured from
 * the size the Text had when it woke. Start subscribes both to live changes and to the
 * controller's load completion, and OnDestroy removes the same two delegates.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class AccessibleText : MonoBehaviour {

    private Text text;

    /// <summary>
    /// Captured once in Awake, so offsets never stack: default 14 with units 2 gives 16, and a
    /// later 0 gives 14 again.
    /// </summary>
    private int defaultFontSize;
    /// <summary>
    /// Kept so OnDestroy can unsubscribe the exact delegate instances that Start added.
    /// </summary>
    private AccessibilityController.FontSizeHandler fontSizeChanged;
    private LoaderHandler loadCompleted;

    private void Awake() {
        text = GetComponent<Text>();
        defaultFontSize = text.fontSize;
    }

    private void Start() {
        AccessibilityController.GetInstance().OnFontSizeChanged += fontSizeChanged = (units) => {
            Recalculate(units);
        };

        AccessibilityController.GetInstance().OnLoadCompleted += loadCompleted = (sender) => {
            Recalculate(AccessibilityController.GetInstance().FontSizeUnitsWithFactorIncrement);
        };
    }

    private void OnDestroy() {
        // Skips unsubscribing when GetInstance yields no live controller.
        if (AccessibilityController.GetInstance()) {
            AccessibilityController.GetInstance().OnFontSizeChanged -= fontSizeChanged;
            AccessibilityController.GetInstance().OnLoadCompleted -= loadCompleted;
        }
    }

    private void Recalculate(int units) {
        // With best fit on, Text chooses its size up to resizeTextMaxSize, so the cap has to move
        // along with fontSize.
        if (text.resizeTextForBestFit) {
            text.resizeTextMaxSize = defaultFontSize + units;
        }
        text.fontSize = defaultFontSize + units;
    }
}
