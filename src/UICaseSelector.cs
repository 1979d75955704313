/*
 * Case list screen. It rebuilds one pooled UICaseItem per AppLogic case each time it is shown, and
 * again on a culture change.
 */
using UnityEngine;

public class UICaseSelector : UIBaseScreen
{
    [SerializeField]
    private PooleableBehaviour casePool;

    protected override void Start()
    {
        base.Start();

        DataLoader<LocaleManager, LocaleData>.GetInstance().OnCultureChanged += (sender, culture) =>
        {
            // The cases are there once AppLogic has loaded
            if (Controller<AppLogic>.GetInstance().Loaded) Reload();
        };
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        Reload();
    }

    /// <summary>
    /// The pool is cleared first so each reload starts empty. SetAsLastSibling keeps the rows in
    /// the order of Cases.
    /// </summary>
    public void Reload()
    {
        casePool.Clear();
        foreach (var data in Controller<AppLogic>.GetInstance().Cases)
        {
            var entry = casePool.Get<UICaseItem>();
            entry.Load(data);
            entry.transform.SetAsLastSibling();
        }
    }
}
