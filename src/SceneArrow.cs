/*
 * Holding an on-screen arrow scrolls the current scene every frame, by the serialized orientation
 * times the scene phase speed, until the arrow is released or hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SceneArrow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private UIScenePhase scenePhase;
    private Button button;

    [SerializeField]
    private int orientation;
    private bool isDown;

    public bool IsVisible
    {
        get { return button.gameObject.activeSelf; }
        set
        {
            button.gameObject.SetActive(value);

            // Hiding clears the held flag, so when Scene.Move hides an arrow at the scroll limit,
            // the hold ends even if the pointer is still down.
            if(!value)
            {
                isDown = false;
            }
        }
    }

    private void Awake()
    {
        scenePhase = GetComponentInParent<UIScenePhase>();
        button = GetComponent<Button>();
    }

    private void Update()
    {
        if(!isDown || !IsVisible)
        {
            return;
        }

        scenePhase.CurrentScene.Move(orientation * scenePhase.ArrowMovementSpeed, 1);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(!IsVisible)
        {
            return;
        }

        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
}
