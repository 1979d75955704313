/*
 * Lets Ctrl plus a digit key set Time.timeScale to that digit, in the editor or when
 * allowOutsideEditor is set.
 */
using UnityEngine;

public class TimeScaleSwitcher : MonoBehaviour
{
    [SerializeField]
	private bool allowOutsideEditor;

    private void Update()
	{
		if (!Application.isEditor && !allowOutsideEditor) {
            return;
        }

		SetTimeScaleFromDigitKeys((int)KeyCode.Keypad0);
		SetTimeScaleFromDigitKeys((int)KeyCode.Alpha0);
	}

	private void SetTimeScaleFromDigitKeys(int startKey)
	{
		for (int i = startKey; i < startKey + 10; i++)
		{
			bool useControl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
			if (useControl && Input.GetKeyDown((KeyCode)i))
			{
				// Digit key codes are consecutive, so Ctrl+Alpha3 gives 3 and Ctrl+0 sets time
				// scale 0.
				Time.timeScale = i - startKey;
				break;
			}
		}
	}
}
