/*
 * Hosts one horizontally scrollable scene panel. It moves by drag, arrow keys or on-screen arrows,
 * clamps so its left and right edge markers leave no gap on screen, and shows or hides the arrows
 * to match. Show loads the scene's data from the current case before raising its show events, and
 * each contained interactive object is activated, initialised or disposed through this class.
 * SetIntroPos parks the panel beside the intro, and SetNormalPos makes it interactive and centres
 * it.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene : MonoBehaviour, IDisposable, IDragHandler
{
    public delegate void VisibilityHandler(Scene sender);
    public delegate void StateHandler(Scene sender);
    public delegate void MoveHandler(Scene sender, int sign);

    public event VisibilityHandler OnShowStarted;
    public event VisibilityHandler OnShowCompleted;
    public event VisibilityHandler OnHideStarted;
    public event VisibilityHandler OnHideCompleted;
    public event StateHandler OnCentered;
    public event MoveHandler OnLimitReached;

    /// <summary>
    /// Canvas units added to the intro width when the scene is placed beside the intro.
    /// </summary>
    private const int IntroPadding = 90;

    private Audio audioSource;
    private UIScenePhase scenePhase;
    private Camera canvasWorldCamera;
    private RectTransform rectTransform;

    [SerializeField]
    private string id;
    [SerializeField]
    private string target;
    [SerializeField]
    private Color backgroundColor;
    [SerializeField]
    private RectTransform pivotLeft;
    [SerializeField]
    private RectTransform pivotRight;

    private SceneData data;
    /// <summary>
    /// Collected in Awake including inactive children, so objects that are hidden at that point
    /// still receive Init, IsActive and Dispose.
    /// </summary>
    private InteractiveObjectBase[] interactiveObjects;

    private bool isDraggable;
    private Vector2 previousScreenSize;

    public string Id
    {
        get { return id; }
    }

    public string Target
    {
        get { return target; }
    }

    public Color BackgroundColor
    {
        get { return backgroundColor; }
    }

    public SceneData Data
    {
        get { return data; }
    }

    public bool InteractiveObjectsActive
    {
        set
        {
            interactiveObjects.ForEach(i => i.IsActive = value);
        }
    }

    public bool IsDraggable
    {
        set { isDraggable = value; }
    }

    private void Awake()
    {
        audioSource = GetComponent<Audio>();
        scenePhase = GetComponentInParent<UIScenePhase>();
        rectTransform = GetComponent<RectTransform>();
        interactiveObjects = GetComponentsInChildren<InteractiveObjectBase>(true);

        previousScreenSize = new Vector2(Screen.width, Screen.height);
    }

    private void Start()
    {
        canvasWorldCamera = Controller<InterfaceManager>.GetInstance().Canvas.worldCamera;
        // The camera is cached first; the panel then starts hidden until Show activates it.
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if(isDraggable)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // The left key uses a positive delta, which shifts the panel right to reveal its
                // left side; the right key does the opposite.
                Move(1 * Controller<InterfaceManager>.GetInstance().GetScreen<UIScenePhase>().ArrowMovementSpeed, 1);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                Move(-1 * Controller<InterfaceManager>.GetInstance().GetScreen<UIScenePhase>().ArrowMovementSpeed, 1);
            }
        }        

        Vector2 screenSize = new Vector2(Screen.width, Screen.height);

        // After a resize, a zero move reclamps the panel and refreshes the arrows. If neither
        // arrow is needed, the panel fits the screen and is put back at x 0.
        if(screenSize != previousScreenSize)
        {
            Move(0, 1);

            if(!scenePhase.ArrowLeft.gameObject.activeSelf && !scenePhase.ArrowRight.gameObject.activeSelf)
            {                
                rectTransform.SetAnchoredPositionX(0);
            }
        }

        previousScreenSize = new Vector2(Screen.width, Screen.height);
    }

    public void InitInteractiveObjects()
    {
        interactiveObjects.ForEach(i => i.Init());
    }

    public T GetInteractiveObject<T>(string id) where T : InteractiveObjectBase
    {
        return interactiveObjects.OfType<T>().FirstOrDefault(i => i.Id.Equals(id));
    }

    public InteractiveObject GetInteractiveObject(string id, string target)
    {
        return interactiveObjects.OfType<InteractiveObject>().FirstOrDefault(i => i.Id.Equals(id) && i.Target.Equals(target));
    }

    public void SetIntroPos()
    {
        // A running centre tween is killed first so that it can't keep moving the panel after the
        // panel is parked.
        if(DOTween.IsTweening(rectTransform))
        {
            DOTween.Kill(rectTransform);
        }

        // A left anchor and pivot make the anchored x the left edge offset; for example, an intro
        // width of 400 places the panel at 490.
        rectTransform.SetAnchorMinX(0);
        rectTransform.SetAnchorMaxX(0);
        rectTransform.SetPivotX(0);

        float totalWidth = Controller<InterfaceManager>.GetInstance().GetScreen<UIScenePhase>().Intro.Width + IntroPadding;

        rectTransform.SetAnchoredPositionX(totalWidth);
        InteractiveObjectsActive = false;
        isDraggable = false;
    }

    public void Center(bool fast = false)
    {
        rectTransform.SetAnchorMinX(0.5f);
        rectTransform.SetAnchorMaxX(0.5f);
        rectTransform.SetPivotX(0.5f);

        if(fast)
        {
            rectTransform.SetAnchoredPositionX(0);
            // A zero move counts as rightward because Mathf.Sign(0) is 1, so it pulls a left edge
            // sitting inside the screen back to 0 and updates the arrows before OnCentered fires.
            Move(0, 1);

            if (OnCentered != null)
            {
                OnCentered.Invoke(this);
            }
        }
        else
        {
            rectTransform.DOAnchorPosX(0, 0.5f)
                .OnComplete(() =>
                {
                    Move(0, 1);

                    if (OnCentered != null)
                    {
                        OnCentered.Invoke(this);
                    }
                });
        }        
    }

    public void SetNormalPos(bool fast)
    {
        InteractiveObjectsActive = true;
        isDraggable = true;
        Center(fast);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Data is loaded before the show events so that handlers can read Data.
        data = Controller<AppLogic>.GetInstance().CurrentCase.PhaseOne.GetScene(id, target);

        audioSource.Play();

        if (OnShowStarted != null)
        {
            OnShowStarted.Invoke(this);
        }

        // Both show events fire back to back with nothing in between; Hide does the same.
        if (OnShowCompleted != null)
        {
            OnShowCompleted.Invoke(this);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        audioSource.Stop();

        if (OnHideStarted != null)
        {
            OnHideStarted.Invoke(this);
        }

        if (OnHideCompleted != null)
        {
            OnHideCompleted.Invoke(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(!isDraggable)
        {
            return;
        }

        // Drag deltas are in screen pixels, so Move divides them by the canvas scale factor.
        Move(eventData.delta.x, Controller<InterfaceManager>.GetInstance().Canvas.scaleFactor);
    }

    /// <summary>
    /// The edge markers are converted to screen x to gate movement. Moving right stops once the
    /// left marker is at or past 0, and moving left stops once the right marker is at or inside the
    /// screen width.
    /// </summary>
    public void Move(float delta, float scaleFactor)
    {
        float pivotLeft = canvasWorldCamera.WorldToScreenPoint(this.pivotLeft.position).x;
        float pivotRight = canvasWorldCamera.WorldToScreenPoint(this.pivotRight.position).x;
        float sign = Mathf.Sign(delta);

        if (pivotLeft >= 0 && sign == 1)
        {
            ToggleArrows(false, pivotRight > Screen.width);
            return;
        }
        else if (pivotRight <= Screen.width && sign == -1)
        {
            ToggleArrows(pivotLeft < 0, false);
            return;
        }

        float x = rectTransform.anchoredPosition.x + delta / scaleFactor;
        rectTransform.SetAnchoredPositionX(x);

        // Any overshoot is pulled back. Example: with width 1000, scale 1, the left marker at -30
        // and a delta of 50, the marker reaches 20, so the panel shifts back 20, the marker lands
        // on 0 and the left arrow hides.
        if (sign == 1)
        {
            pivotLeft = canvasWorldCamera.WorldToScreenPoint(this.pivotLeft.position).x;
            pivotRight = canvasWorldCamera.WorldToScreenPoint(this.pivotRight.position).x;

            float targetLeft = pivotLeft > 0 ? pivotLeft : 0;
            rectTransform.SetAnchoredPositionX(rectTransform.anchoredPosition.x - targetLeft / scaleFactor);

            float targetRight = Screen.width - pivotRight > 0 ? Screen.width - pivotRight : 0;

            ToggleArrows(targetLeft == 0, targetRight == 0);
        }
        else if (sign == -1)
        {
            pivotLeft = canvasWorldCamera.WorldToScreenPoint(this.pivotLeft.position).x;
            pivotRight = canvasWorldCamera.WorldToScreenPoint(this.pivotRight.position).x;

            float targetRight = Screen.width - pivotRight > 0 ? Screen.width - pivotRight : 0;

            rectTransform.SetAnchoredPositionX(rectTransform.anchoredPosition.x + targetRight / scaleFactor);

            float targetLeft = pivotLeft > 0 ? pivotLeft : 0;

            ToggleArrows(targetLeft == 0, targetRight == 0);
        }
    }

    private void ToggleArrows(bool leftVisible, bool rightVisible)
    {
        scenePhase.ArrowLeft.IsVisible = leftVisible;
        scenePhase.ArrowRight.IsVisible = rightVisible;

        // Any hidden arrow raises OnLimitReached with -1 when the left arrow is hidden and 1
        // otherwise, so both hidden reports -1.
        if (!leftVisible || !rightVisible)
        {
            if (OnLimitReached != null)
            {
                OnLimitReached.Invoke(this, !leftVisible ? -1 : 1);
            }
        }
    }

    public void Dispose()
    {
        interactiveObjects.ForEach(i => i.Dispose());
    }
}
