/*
 * Cross-fades a UI Text to new content using a paused, reusable DOTween sequence. The sequence
 * fades to transparent, swaps the text at the midpoint through a callback, then fades back in.
 * Setting Text replays this, or applies the text immediately when nothing has been shown yet. Init
 * shows a first value without animating.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITextFader
{
	private const float defaultAnimTime = 0.75f;

	public delegate void TextHandler(UITextFader sender);

	public event TextHandler OnTextChanged;
	private Sequence sequence;
	private string targetText;

	public float RemainingTime
	{
		get
		{
			// With the default 0.75s per half, the duration is 1.5s, so at 80% elapsed the
			// remaining time is 0.3s.
			return (1 - sequence.ElapsedPercentage()) * sequence.Duration();
		}
	}

	public string Text
	{
		set
		{
			// No previous text means there is nothing to fade from, so the new value is shown
			// immediately.
			if (string.IsNullOrEmpty(targetText))
			{
				targetText = value;
				if(callback != null)
					callback(targetText);
			}
			else
			{
				if (targetText == value)
					return;

				targetText = value;
				float fromTime = 0f;
				if (sequence.IsPlaying())
				{
					// Before the midpoint, the swap callback has not fired yet and will pick up
					// the updated targetText, so the running fade is left alone. Past the
					// midpoint, the sequence jumps to the mirrored point in the fade-out. For
					// example, at 80% alpha is 0.6, and time 0.3s also gives alpha 0.6, so there
					// is no visible jump.
					if (sequence.ElapsedPercentage() > 0.5f)
					{
						fromTime = RemainingTime;
					}
					else return;
				}

				sequence.Goto(fromTime, true);
			}
		}
	}

	private Action<string> callback;

    public UITextFader(Text label)
    :this(label, defaultAnimTime, (text) => { label.text = text; })
    {}

    public UITextFader(Text label, Action<string> callback)
    :this (label, defaultAnimTime, callback)
    {}

    public UITextFader(Text text, float animTime, Action<string> callback)
	{
		this.callback = callback;
		sequence = DOTween.Sequence();
		sequence.Append(text.DOFade(0f, animTime));
		sequence.AppendCallback(() => {
			if (callback != null)
				callback(targetText);
			if (OnTextChanged != null)
				OnTextChanged(this);
		});
		sequence.Append(text.DOFade(1f, animTime));
		// Auto-kill is off so the same sequence can be replayed with Goto for every change.
		sequence.SetAutoKill(false);
		sequence.Pause();
	}

	public void Init(string text)
	{
		targetText = text;
		if (callback != null)
			callback(targetText);
	}
}
