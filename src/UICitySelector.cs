/*
 * City choice overlay of the map phase. Each show clears the pool and loads one UICityMarkerBox
 * per city connected to the current one, and SetMarkersEnabled toggles every marker in use.
 */
using UnityEngine;

public class UICitySelector : UIBaseScreen
{
    [SerializeField]
    private PooleableBehaviour markerPool;

    public void SetMarkersEnabled(bool enabled)
    {
        markerPool.GetUsedItems<UICityMarkerBox>().ForEach(m => m.IsEnabled = enabled);
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // A marker for each city connected to the current one
        markerPool.Clear();
        foreach (var city in Controller<InterfaceManager>.GetInstance().GetScreen<UIMapPhase>().ConnectedCities)
        {
            markerPool.Get<UICityMarkerBox>().Load(city);
        }
    }
}
