/*
 * Modal dialog with a character figure. Every Show overload leads to one method, which slides the
 * content horizontally to an offset and places the dialog box. That method then calls the base
 * dialog with no neutral button. The content's starting x position, recorded in Start, serves as
 * the default offset. The optional child window is shown and hidden together with the dialog.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UIModalCharacter : UIModalDialog
{
    public UIAnimatedWindow Child
    {
        get
        {
            return this.child;
        }
    }

    [SerializeField]
    private UIAnimatedWindow child;
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private RectTransform box;

    private float contentDefaultPosition;

    protected override void Start()
    {
        base.Start();

        // Show relies on Start having run first; before that, the default offset is still 0.
        this.contentDefaultPosition = content.anchoredPosition.x;
    }

    public override void Show(string text, Action acceptCallback = null, Action cancelCallback = null, Action neutralCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId, string neutralTextId = null)
    {
        // The neutral callback and neutral text from the base signature are dropped, so this
        // dialog never shows a neutral choice.
        this.Show(text, 0, Vector2.zero, acceptCallback, cancelCallback, positiveTextId, negativeTextId);
    }

    public void Show(string text, float contentOffset, Action acceptCallback = null, Action cancelCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId)
    {
        this.Show(text, contentOffset, Vector2.zero, acceptCallback, cancelCallback, positiveTextId, negativeTextId);
    }

    public void Show(string text, Vector2 boxOffset, Action acceptCallback = null, Action cancelCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId)
    {
        this.Show(text, 0, boxOffset, acceptCallback, cancelCallback, positiveTextId, negativeTextId);
    }

    public void Show(string text, float contentOffset, Vector2 boxOffset, Action acceptCallback = null, Action cancelCallback = null, string positiveTextId = defaultPositiveTextId, string negativeTextId = defaultNegativeTextId)
    {
        // An offset of exactly 0 means the default. For example, with a default of 120, Show(text,
        // 0, ...) slides the content back to 120.
        float lContentOffset = contentOffset != 0 ? contentOffset : this.contentDefaultPosition;

        // The 0.3 second tween runs only when the content is not already at the target x.
        if (this.content.anchoredPosition.x != lContentOffset)
        {
            this.content.DOAnchorPos(new Vector2(lContentOffset, this.content.anchoredPosition.y), 0.3f);
        }

        // The box is placed instantly; the overloads without a boxOffset put it at Vector2.zero.
        this.box.anchoredPosition = boxOffset;

        base.Show(text, acceptCallback, cancelCallback, null, positiveTextId, negativeTextId, null);
    }

    protected override void ShowStarted(UIWindow sender)
    {
        base.ShowStarted(sender);

        // Unity's bool conversion skips a child that is unassigned or destroyed.
        if (this.child)
        {
            this.child.Show();
        }
    }

    protected override void HideStarted(UIWindow sender)
    {
        base.HideStarted(sender);

        if (this.child)
        {
            this.child.Hide();
        }
    }
}
