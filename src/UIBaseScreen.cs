/*
 * Base for the app's screens. It pairs a serialized id with the UIAnimatedWindow on the same
 * object and forwards Show and Hide to it. Awake hooks the window's show-start and hide-start
 * events to ShowStarted and HideStarted, which subclasses override to refresh their content.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup), typeof(UIAnimatedWindow))]
public class UIBaseScreen : MonoBehaviour
{
    [SerializeField]
    private string id;

    private UIAnimatedWindow window;

    public string Id
    {
        get { return id; }
    }

    public UIAnimatedWindow Window
    {
        get { return window; }
    }

    /// <summary>
    /// Subclasses that override Awake must call base first, or window stays null and Show, Hide and
    /// both hooks fail.
    /// </summary>
    protected virtual void Awake()
    {
        window = GetComponent<UIAnimatedWindow>();
        window.OnShowStarted += ShowStarted;
        window.OnHideStarted += HideStarted;
    }

    protected virtual void Start()
    {
    }

    public void Show()
    {
        window.Show();
    }

    public void Hide()
    {
        window.Hide();
    }

    protected virtual void ShowStarted(UIWindow sender)
    {
    }

    protected virtual void HideStarted(UIWindow sender)
    {
    }
}
