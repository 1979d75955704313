using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class HandCursorEnabler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    protected Button button;

    protected abstract bool CursorCanBeEnabled { get; }

    protected virtual void Awake()
    {
        button = GetComponent<Button>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (CursorCanBeEnabled)
        {
            Controller<AppLogic>.GetInstance().SetCursor(gameObject, true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TryToRestoreCursor();
    }

    protected void TryToRestoreCursor()
    {
        Controller<AppLogic>.GetInstance().SetCursor(gameObject, false);
    }
}
