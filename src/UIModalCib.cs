/*
 * Character dialog that also exposes a center RectTransform; cibId matches the "modal_cib" name
 * used to look it up through GetScreen.
 */
using UnityEngine;

public class UIModalCib : UIModalCharacter
{
    public RectTransform Center
    {
        get
        {
            return this.center;
        }
    }

    public const string cibId = "modal_cib";

    [SerializeField]
    private RectTransform center;
}
