/*
 * Keeps one font-size offset for accessibility, persists it through SettingsController and
 * announces every change through OnFontSizeChanged. Load restores the saved offset by going
 * through the FontSizeUnitsIncrement setter, so the same store, persist and notify path runs both
 * at startup and on later changes. Listeners receive the offset multiplied by the factor, not the
 * raw stored step.
 */
using UnityEngine;

public class AccessibilityController : Controller<AccessibilityController> {
    public delegate void FontSizeHandler(int units);
    public event FontSizeHandler OnFontSizeChanged;

    public static string fontSizeUnitsIncrementKey = "accessibility_font_size_units_increment";

    [ReadOnly]
    [SerializeField]
    private int fontSizeUnitsIncrement;
    [SerializeField]
    private Range fontSizeUnitsIncrementRange = new Range(0, 2);
    [SerializeField]
    private int fontSizeUnitsIncrementfactor = 1;

    /// <summary>
    /// The offset listeners receive: the stored step times the factor, e.g. step 2 with factor 3
    /// gives 6 font units.
    /// </summary>
    public int FontSizeUnitsWithFactorIncrement { get { return fontSizeUnitsIncrement * fontSizeUnitsIncrementfactor; } }

    public int FontSizeUnitsIncrement {
        get { return fontSizeUnitsIncrement; }
        set {
            // Whatever fontSizeUnitsIncrementRange.Limit returns for the input is cast to int and
            // stored, then persisted, then broadcast, so listeners read the value that is already
            // saved.
            fontSizeUnitsIncrement = (int)fontSizeUnitsIncrementRange.Limit(value);
            SettingsController.GetInstance().SetValue(fontSizeUnitsIncrementKey, fontSizeUnitsIncrement);
            if (OnFontSizeChanged != null) {
                OnFontSizeChanged(FontSizeUnitsWithFactorIncrement);
            }
        }
    }

    public override void Init() {
        InitCompleted();
    }

    public override void Load() {
        base.Load();

        // Falls back to the range minimum when nothing is saved, and goes through the setter so
        // the event fires before LoadCompleted.
        FontSizeUnitsIncrement = SettingsController.GetInstance().GetValue(fontSizeUnitsIncrementKey, (int)fontSizeUnitsIncrementRange.Min);

        LoadCompleted();
    }
}
