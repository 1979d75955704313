/*
 * A clickable UI element that switches the LocaleManager to one configured culture. The culture is
 * resolved against the manager's available cultures once data is loaded. Clicks before that, or on
 * the already current culture, do nothing.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class LocaleSwitchUI : MonoBehaviour, IPointerClickHandler
{
    private LocaleManager localeManager;

    [HideInInspector]
    [SerializeField]
    public CultureData culture;

    private CultureInfo cultureInfo;

    protected virtual void Start()
    {
        localeManager = DataLoader<LocaleManager, LocaleData>.GetInstance(gameObject);

        if (localeManager.Loaded)
        {
            localeManager_OnLoaded(null);
        }
        else
        {
            localeManager.OnLoadCompleted += localeManager_OnLoaded;
        }
    }

    private void localeManager_OnLoaded(ILoader sender)
    {
        localeManager.OnLoadCompleted -= localeManager_OnLoaded;

        // Stores the manager's own CultureInfo instance, or null if the configured culture isn't
        // available.
        cultureInfo = localeManager.AvailableCultures.FirstOrDefault((c) => c.Name.Equals(culture.CultureInfo.Name));
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // == on CultureInfo compares references, so this relies on the stored instance being the
        // one the manager reports.
        if (!localeManager.Loaded || localeManager.CurrentCulture == cultureInfo)
        {
            return;
        }
        localeManager.CurrentCulture = cultureInfo;
    }
}
