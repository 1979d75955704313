/*
 * Base frame animator driven by Update: while active, time is accumulated and one frame is
 * advanced each time it exceeds 1/fps, with subclasses supplying the frame count and how a frame
 * index is shown. At the end of the frames it either wraps to loopStartFrame, optionally waiting
 * delayNextLoop seconds, or stops and raises OnCompleted. Play resets through Stop when asked, so
 * listeners get OnStopped and frame 0 before OnStarted.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GraphicAnimation : MonoBehaviour {
    public delegate void AnimationStartHandler(GraphicAnimation sender);
    public delegate void AnimationStatusHandler(GraphicAnimation sender, int index);
    public delegate void AnimationStopHandler(GraphicAnimation sender);
    public delegate void AnimationHandler(GraphicAnimation sender);

    public AnimationStartHandler OnStarted;
    public AnimationStatusHandler OnChanged;
    public AnimationStopHandler OnStopped;
    public AnimationHandler OnCompleted;

    [SerializeField]
    private int fps = 30;
    [SerializeField]
    private bool loop = true;
    [SerializeField]
    private int loopCount = -1;
    [SerializeField]
    private bool snap = true;
    [SerializeField]
    private bool restartOnEnd = true;
    [SerializeField]
    private bool autoPlay = true;
    [SerializeField]
    private int id;
    [SerializeField]
    private string animationTag;
    [SerializeField]
    private int loopStartFrame;

    /// <summary>
    /// Seconds to wait after wrapping to the next loop, compared against mDelay.
    /// </summary>
    [SerializeField]
    private int delayNextLoop;

    #region Internal values
    private bool mActive;
    private float mDelay;
    private bool restarting;
    protected float mDelta;
    protected int mIndex;
    protected int mLoopIndex;
    #endregion

    #region Getters & Setters
    public abstract int ItemCount { get; }

    protected abstract bool HasTarget { get; }

    public bool IsPlaying {
        get { return mActive; }
    }

    public int Id {
        get { return id; }
    }

    public string AnimationTag {
        get { return animationTag; }
    }

    public int Fps {
        get { return fps; }
        set { fps = value; }
    }

    public bool Loop {
        set { loop = value; }
    }

    public int LoopCount {
        set { loopCount = value; }
    }

    public int DelayNextLoop {
        set { delayNextLoop = value; }
    }

    protected bool Snap {
        get { return snap; }
    }

    public bool RestartOnEnd {
        set { restartOnEnd = value; }
    }

    public bool AutoPlay {
        set { autoPlay = value; }
    }
    #endregion

    protected virtual void Awake() {

    }

    protected virtual void Start() {
        if (autoPlay) {
            Play(false, true, true);
        }
    }

    protected virtual void Update() {
        // Animations with zero or one frame, or fps of zero or less, never advance.
        if (mActive && ItemCount > 1 && Application.isPlaying && fps > 0) {
            mDelay += Time.deltaTime;
            // mDelay only resets when a loop wraps, so this wait applies just after the wrap;
            // mDelta does not grow meanwhile.
            if (restarting && mDelay < delayNextLoop) {
                return;
            } else {
                restarting = false;
            }

            mDelta += Time.deltaTime;
            float rate = 1f / fps;

            // At most one frame advances per Update and leftover time stays in mDelta: fps 30
            // gives a rate of about 0.0333, so a delta of 0.05 advances one frame and leaves about
            // 0.0167.
            if (rate < mDelta) {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
                if (++mIndex >= ItemCount) {
                    mIndex = 0;
                    mLoopIndex++;
                    // Stays active only if looping and the limit is -1 or not reached; with
                    // loopCount 2 the first wrap leaves mLoopIndex 1 and continues, the second
                    // reaches 2 and stops.
                    mActive = !loop || (loopCount != -1 && mLoopIndex >= loopCount) ? false : true;

                    if (mActive) {
                        mIndex = loopStartFrame;
                        mDelay = 0f;
                        restarting = true;
                    }

                    if (!mActive) {
                        if (restartOnEnd) {
                            ChangeTexture(0);
                        }

                        if (OnCompleted != null) {
                            OnCompleted(this);
                        }
                    }
                }
                if (mActive) {
                    ChangeTexture(mIndex);
                    if (OnChanged != null) {
                        OnChanged(this, mIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// reverse is not read here; subclasses use it to order their frames before calling this.
    /// </summary>
    protected virtual void Play(bool reverse, bool reset = true, bool applyTexture = true) {
        if (reset) {
            ResetToBeginning(applyTexture);
        }

        mActive = true;
        restarting = false;

        if (OnStarted != null) {
            OnStarted(this);
        }
    }

    /// <summary>
    /// Keeps mIndex and mLoopIndex, so Play without reset continues from the same frame.
    /// </summary>
    public void Pause() {
        mActive = false;
    }

    public virtual void Stop(bool applyTexture = true) {
        mActive = false;
        mIndex = 0;
        mLoopIndex = 0;
        restarting = false;

        // Shows frame 0 only with a target, at least one frame and applyTexture set.
        if (HasTarget && ItemCount > 0 && applyTexture) {
            ChangeTexture(mIndex);
            if (OnChanged != null) {
                OnChanged(this, mIndex);
            }
        }

        if (OnStopped != null) {
            OnStopped(this);
        }
    }

    public void ResetToBeginning(bool applyTexture = true) {
        Stop(applyTexture);
    }

    protected abstract void ChangeTexture(int index);
}
