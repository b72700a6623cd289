/*
 * Slides a container widget between a start position just outside one screen edge and an end
 * position one container width or height further in, using HOTween tweens. Start parks the
 * container at the start position and can launch the show transition at once. StartShowTransition
 * and StartHideTransition each run a tween coroutine and a separate delayed-callback coroutine. A
 * non-null transitionCoroutine marks a running transition and blocks new ones unless the caller
 * asks to stop it. During movement an optional overlay, and the parent slider's overlay, fade in
 * opposite directions, and a full-screen collider is switched on.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Outside play mode, StartShowTransition and StartHideTransition skip the coroutines and snap the
/// container straight to its end or start position.
/// </summary>
public class AnimatedSlideWithOffset : MonoBehaviour {
    /// <summary>
    /// Start means the container is parked at startPosition and End means it is at finalPosition; a
    /// state changes only when a move or tween into that position completes.
    /// </summary>
    public enum CurrentState {
        Start,
        End
    }

    /// <summary>
    /// Names the direction the container moves while showing; hiding reverses it.
    /// </summary>
    public enum TransitionDirection {
        LeftToRight,
        RightToLeft,
        DownToUp,
        UpToDown
    }

    /// <summary>
    /// Used only with LeftToRight and RightToLeft: Up or Down pins the container's vertical centre
    /// so its edge meets the top or bottom of the screen, and None leaves y at 0 plus
    /// transitionOffset.
    /// </summary>
    public enum TransitionLeftRightAnchor {
        None,
        Up,
        Down
    }
    
    /// <summary>
    /// Used only with DownToUp and UpToDown: Left or Right pins the horizontal centre against that
    /// screen side, and None leaves x at 0 plus transitionOffset.
    /// </summary>
    public enum TransitionUpDownAnchor {
        None,
        Left,
        Right
    }

    /// <summary>
    /// A parent shifts the horizontal start position by its own container width and offset, and its
    /// overlay fades to 0 on show and back to parent.currentOverlayAlpha on hide.
    /// </summary>
    public AnimatedSlideWithOffset parent;
    public TransitionDirection transitionDirection;
    public TransitionUpDownAnchor transitionUpDownAnchor;
    public TransitionLeftRightAnchor transitionLeftRightAnchor;
    public Vector3 transitionOffset;
    public Holoville.HOTween.EaseType showEaseType;
    [Range(0, 50)]
    public float showDelay;
    public Holoville.HOTween.EaseType hideEaseType;
    [Range(0, 50)]
    public float hideDelay;
    public UIWidget container;
    public GameObject extraObjectToHide;
    /// <summary>
    /// When true, the container is deactivated while parked at the start position; when false it
    /// stays active off screen.
    /// </summary>
    public bool disableContainerWhenHidden;
    public UIRoot uiRoot;
    public UIPanel uiRootPanel;
    public UIWidget overlay;
    public BoxCollider mainPopUpBlock;
    /// <summary>
    /// Set only when Start creates the collider; if mainPopUpBlock is assigned in the inspector
    /// this stays null, and the transitions leave that collider's active state alone.
    /// </summary>
    private GameObject mainPopUpBlockGo;
    public bool autoStart;
    [NonSerialized]
    public CurrentState currentState = CurrentState.Start;
    private Coroutine transitionCoroutine;
    private Coroutine waitAndActCoroutine;
    private Holoville.HOTween.Tweener movementTweener;
    private Holoville.HOTween.Tweener overlayTweener;
    private Holoville.HOTween.Tweener parentOverlayTweener;
    [NonSerialized]
    public float currentOverlayAlpha;
    /// <summary>
    /// Run to completion at the start of a hide before any movement, and stopped by
    /// ClearCurrentTransition.
    /// </summary>
    public System.Collections.IEnumerator finishingCoroutine;

    /// <summary>
    /// Raised only at the end of the hide coroutine, not when the container is snapped to its start
    /// position.
    /// </summary>
    public event System.Action onSliderHidden;

    /// <summary>
    /// Gets a value indicating whether this <see cref="AnimatedSlideWithOffset"/> is on transition.
    /// </summary>
    /// <value><c>true</c> if on transition; otherwise, <c>false</c>.</value>
    public bool onTransition { get; private set; }

    /// <summary>
    /// Shared by every instance, so each created blocking collider gets a larger z offset than any
    /// created before it.
    /// </summary>
    private static ulong _currentZ = 0;
    private static ulong GetNextZ() {
        _currentZ++;
        return _currentZ;
    }

    /// <summary>
    /// Set at the end of Start; both transition coroutines wait on it so a transition requested
    /// before Start never runs on an unparked container.
    /// </summary>
    bool initialized = false;

    void Start()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        if (overlay != null) {
            currentOverlayAlpha = overlay.alpha;
        }

        // Only a missing collider is created here; mainPopUpBlockGo is filled from it so the
        // coroutines can toggle it.
        if (mainPopUpBlock == null) {
            CreateMainPopupBlockCollider();
            mainPopUpBlockGo = mainPopUpBlock.gameObject;
        }

        onTransition = false;

        // Resets currentState to Start before autoStart can run the show transition.
        MoveObjectToStartPosition();

        if (extraObjectToHide != null) {
            extraObjectToHide.SetActive(false);
        }
        if (autoStart) {
            StartShowTransition();
        }

        initialized = true;
    }
    
    void CreateMainPopupBlockCollider() {
        var colliderGO = new GameObject("MainPopUpBlockCollider");
        colliderGO.transform.SetParent(gameObject.transform, false);

        // Make sure the Z is correct to avoid z-fighting (hands blending with UI)
        var pos = colliderGO.transform.localPosition;
        // A fresh child has local z 0, so the n-th collider created across all sliders lands at z
        // = -n, as Vector3.back is (0, 0, -1).
        colliderGO.transform.localPosition = pos + (pos.z + GetNextZ()) * Vector3.back;

        colliderGO.layer = gameObject.layer;
        mainPopUpBlock = colliderGO.AddComponent<BoxCollider>();

        var widget = colliderGO.AddComponent<UIWidget>();
        widget.autoResizeBoxCollider = true;
        widget.width = 1500;
        widget.height = 1500;
        widget.depth = 1000;

        // Starts inactive; the coroutines switch it on while the container moves.
        mainPopUpBlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Collects one line per missing reference and logs them as a single warning. It runs on every
    /// position read, so a misconfigured slider warns on each call.
    /// </summary>
    bool hasAllRequiredComponents()
    {
        string logMessage = string.Empty;
        if (container == null) {
            logMessage += string.Format("AnimatedSlideWithOffset script for object {0} requires a container widget to be set.\n", gameObject.name);
        }

        if (uiRoot == null) {
            logMessage += string.Format("AnimatedSlideWithOffset script for object {0} requires a UIRoot component to be set.\n", gameObject.name);
        }

        if (uiRootPanel == null) {
            logMessage += string.Format("AnimatedSlideWithOffset script for object {0} requires an UIPanel component to be set.\n,", gameObject.name);
        }

        if (!string.IsNullOrEmpty(logMessage)) {
            logMessage += "Start position set to zero";
            Debug.LogWarning(logMessage);
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Places the container half a screen plus half a container from the centre along the movement
    /// axis, then applies the anchor, the parent shift and transitionOffset. Returns zero when
    /// references are missing.
    /// </summary>
    Vector3 startPosition {
        get {
            if (!hasAllRequiredComponents()) {
                return Vector3.zero;
            }
            
            float newX = 0f;
            float newY = 0f;
            
            Rect screenResolution;
            screenResolution = new Rect();

            // When the root's active height differs from the panel height, both screen sides are
            // scaled by their ratio. Example: activeHeight 1080 and a 1280x720 panel give ratio
            // 1.5 and a 1920x1080 screen.
            if (Mathf.Abs(uiRoot.activeHeight - uiRootPanel.height) > float.Epsilon)
            {
                            float ratio = uiRoot.activeHeight / uiRootPanel.height;
                            screenResolution.height = uiRoot.activeHeight;
                            screenResolution.width = uiRootPanel.width * ratio;
            }
            else
            {
                screenResolution.height = uiRootPanel.height;
                screenResolution.width = uiRootPanel.width;
            }
            switch (transitionDirection)
            {
                case TransitionDirection.RightToLeft:
                    // Example: screen width 1920 and container width 400 give newX = 960 + 200 =
                    // 1160.
                    newX = screenResolution.width / 2f + container.width / 2;
                    if (parent)
                    {
                        // With a parent 300 wide and a parent offset x of 0, the start moves 300
                        // units inward, so the child begins next to the parent's panel instead of
                        // at the screen edge.
                        newX -= parent.container.width - parent.transitionOffset.x;
                    }
                    break;
                case TransitionDirection.LeftToRight:
                    newX = -screenResolution.width / 2f - container.width / 2;
                    if (parent)
                    {
                        newX += parent.container.width + parent.transitionOffset.x;
                    }
                    break;
                case TransitionDirection.UpToDown:
                    newY = screenResolution.height / 2f + container.height / 2;
                    break;
                case TransitionDirection.DownToUp:
                    newY = -screenResolution.height / 2f - container.height / 2;  
                    break;
            }

            if (transitionDirection == TransitionDirection.DownToUp || transitionDirection == TransitionDirection.UpToDown)
            {
                if (transitionUpDownAnchor == TransitionUpDownAnchor.Right)
                {
                    newX = screenResolution.width / 2f - container.width / 2;
                }
                else if (transitionUpDownAnchor == TransitionUpDownAnchor.Left)
                {
                    newX = -screenResolution.width / 2f + container.width / 2; 
                }
            }
            else if (transitionDirection == TransitionDirection.LeftToRight || transitionDirection == TransitionDirection.RightToLeft)
            {
                if (transitionLeftRightAnchor == TransitionLeftRightAnchor.Up)
                {
                    newY = screenResolution.height / 2f - container.height / 2; 
                }
                else if (transitionLeftRightAnchor == TransitionLeftRightAnchor.Down)
                {
                    newY = -screenResolution.height / 2f + container.height / 2; 
                }
            }

            // Only the z of the current local position is kept; x and y are fully recomputed.
            Vector3 newStartPosition = gameObject.transform.localPosition;
            newStartPosition = new Vector3(newX, newY, newStartPosition.z)
                + transitionOffset;

            return newStartPosition;
        }
    }

    /// <summary>
    /// Moves the start position by exactly one container width or height in the show direction.
    /// Continuing the example, 1160 - 400 gives an end x of 760.
    /// </summary>
    Vector3 finalPosition {
        get {
            if (!hasAllRequiredComponents()) {
                return Vector3.zero;
            }

            Vector3 objectStartPosition = startPosition;
            float objectWidth = container.width;
            float objectHeigth = container.height;
            
            Vector3 newEndPosition = Vector3.zero;
            
            switch (transitionDirection)
            {
                case TransitionDirection.LeftToRight:
                    newEndPosition = objectStartPosition + (Vector3.right * objectWidth);
                    break;
                case TransitionDirection.RightToLeft:
                    newEndPosition = objectStartPosition + (Vector3.left * objectWidth);
                    break;
                case TransitionDirection.UpToDown:
                    newEndPosition = objectStartPosition + (Vector3.down * objectHeigth);
                    break;
                case TransitionDirection.DownToUp:
                    newEndPosition = objectStartPosition + (Vector3.up * objectHeigth);   
                    break;
            }
            
            return newEndPosition;
        }
    }

    void MoveObjectToStartPosition()
    {
        if (!hasAllRequiredComponents()) {
            return;
        }

        container.transform.localPosition = startPosition;
        // Hides the overlay at the same time, so the snapped state matches the end state of a
        // completed hide.
        container.gameObject.SetActive(!disableContainerWhenHidden);

        if (overlay != null) {
            overlay.gameObject.SetActive(false);
        }

        currentState = CurrentState.Start;
    }

    void MoveObjectToFinalPosition()
    {
        if (!hasAllRequiredComponents()) {
            return;
        }

        container.transform.localPosition = finalPosition;
        container.gameObject.SetActive(true);
        
        if (overlay != null) {
            overlay.gameObject.SetActive(true);
        }

        currentState = CurrentState.End;
    }

    public void StartShowTransition(bool stopActiveTransition = false, Action callback = null) {
        if (!hasAllRequiredComponents()) {
            return;
        }

        if (!Application.isPlaying) {
            MoveObjectToFinalPosition();
            return;
        }

        // A running transition is never interrupted unless stopActiveTransition is true; the call
        // is then ignored, including its callback.
        if (transitionCoroutine != null && !stopActiveTransition) {
            return;
        }
        ClearCurrentTransition();
        transitionCoroutine = StartCoroutine(ShowTransitionCoroutine());
        // The callback timer runs on its own, so it fires after showDelay even if the tween is
        // slower or is killed, but not if ClearCurrentTransition stops it first.
        waitAndActCoroutine = StartCoroutine(WaitAndExecuteCallback(showDelay, callback));
    }

    public void StartHideTransition(bool stopActiveTransition = false, Action callback = null) {
        if (!hasAllRequiredComponents()) {
            return;
        }

        if (!Application.isPlaying) {
            MoveObjectToStartPosition();
            return;
        }

        if (transitionCoroutine != null && !stopActiveTransition) {
            return;
        }
        ClearCurrentTransition();
        transitionCoroutine = StartCoroutine(HideTransitionCoroutine());
        waitAndActCoroutine = StartCoroutine(WaitAndExecuteCallback(hideDelay, callback));
    }

    /// <summary>
    /// With a null callback it ends at once, so no wait is scheduled.
    /// </summary>
    private IEnumerator WaitAndExecuteCallback(float time, Action callback) {
        if (callback == null) {
            yield break;
        }

        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// Does nothing unless transitionCoroutine is set, so the callback coroutine and tweens are
    /// only stopped while a transition is still marked as running.
    /// </summary>
    void ClearCurrentTransition() {
        if (transitionCoroutine != null) {
            StopCoroutine(transitionCoroutine);
            if (waitAndActCoroutine != null) {
                StopCoroutine(waitAndActCoroutine);
            }
            if (movementTweener != null) {
                movementTweener.Kill();
            }
            if (overlayTweener != null) {
                overlayTweener.Kill();
            }
            if (parentOverlayTweener != null) {
                parentOverlayTweener.Kill();
            }
            if (finishingCoroutine != null) {
                StopCoroutine(finishingCoroutine);
            }
        }
    }

    IEnumerator ShowTransitionCoroutine() {
        // Waits for Start so the container has been parked and the blocking collider exists.
        while(!initialized) {
            yield return null;
        }

        onTransition = true;

        if (overlay != null) {
            overlay.gameObject.SetActive(true);
            overlay.alpha = 0;
        }

        if (mainPopUpBlockGo != null) {
            mainPopUpBlockGo.SetActive(true);
        }

        // Showing from the End state first snaps back to the start, which also hides the overlay,
        // so the overlay is switched on again. The extra frame lets the snap apply before the
        // tween begins.
        if (currentState != CurrentState.Start) {
            MoveObjectToStartPosition();
            if (overlay != null) {
                overlay.gameObject.SetActive(true);
            }
            yield return null;
        }

        if (extraObjectToHide != null) {
            extraObjectToHide.SetActive(true);
        }

        container.gameObject.SetActive(true);
        yield return null;

        // The target is read after the container is active and a frame has passed, so it uses the
        // container's current size.
        Vector3 newFinalPosition = finalPosition;
        movementTweener = Holoville.HOTween.HOTween.To(container.transform, showDelay, new Holoville.HOTween.TweenParms()
                                                       .Prop("localPosition", newFinalPosition)
                                                       .Ease(showEaseType)
            );

        if (overlay != null) {
            overlayTweener = Holoville.HOTween.HOTween.To(overlay, showDelay, "alpha", currentOverlayAlpha);
            if (parent != null && parent.overlay != null) {
                parentOverlayTweener = Holoville.HOTween.HOTween.To(parent.overlay, showDelay, "alpha", 0);
            }
        }

        // Only the movement tween is awaited; the overlay tweens use the same duration, so they
        // finish together.
        yield return StartCoroutine(movementTweener.WaitForCompletion());

        movementTweener.Kill();
        movementTweener = null;

        // The parent overlay tweener exists only when both this overlay and the parent overlay are
        // set, so it is killed under the same checks.
        if (overlay != null) {
            overlayTweener.Kill();
            overlayTweener = null;

            if (parent != null && parent.overlay != null) {
                parentOverlayTweener.Kill();
                parentOverlayTweener = null;
            }
        }
        
        if (mainPopUpBlockGo != null) {
            mainPopUpBlockGo.SetActive(false);
        }

        // Clearing this lets the next Start call run without stopActiveTransition.
        transitionCoroutine = null;
        currentState = CurrentState.End;
        onTransition = false;
    }

    /// <summary>
    /// Mirrors the show coroutine: it tweens from finalPosition back to startPosition over
    /// hideDelay, fades the overlay to 0 and returns the parent overlay to its stored alpha.
    /// </summary>
    IEnumerator HideTransitionCoroutine() {
        while(!initialized) {
            yield return null;
        }
        
        // Any finishing work is awaited before onTransition is set, so during that wait the slider
        // still reports that it is not in transition.
        if (finishingCoroutine != null) {
            yield return StartCoroutine(finishingCoroutine);
        }
        
        onTransition = true;

        // Hiding from the Start state first snaps to the end position so the tween always runs end
        // to start.
        if (currentState != CurrentState.End) {
            MoveObjectToFinalPosition();
            yield return null;
        }

        Vector3 newFinalPosition = startPosition;
        movementTweener = Holoville.HOTween.HOTween.To(container.transform, hideDelay, new Holoville.HOTween.TweenParms()
                                                       .Prop("localPosition", newFinalPosition)
                                                       .Ease(hideEaseType)
            );

        if (overlay != null) {
            overlayTweener = Holoville.HOTween.HOTween.To(overlay, hideDelay, "alpha", 0);
            if (parent != null && parent.overlay != null) {
                parentOverlayTweener = Holoville.HOTween.HOTween.To(parent.overlay, hideDelay, "alpha", parent.currentOverlayAlpha);
            }
        }

        if (mainPopUpBlockGo != null) {
            mainPopUpBlockGo.SetActive(true);
        }

        yield return StartCoroutine(movementTweener.WaitForCompletion());

        movementTweener.Kill();
        movementTweener = null;

        if (overlay != null) {
            overlayTweener.Kill();
            overlayTweener = null;

            // The overlay is deactivated only after its fade ends, unlike the snap used outside
            // play mode, which hides it at once.
            overlay.gameObject.SetActive(false);

            if (parent != null && parent.overlay != null) {
                parentOverlayTweener.Kill();
                parentOverlayTweener = null;
            }
        }

        if (mainPopUpBlockGo != null) {
            mainPopUpBlockGo.SetActive(false);
        }

        transitionCoroutine = null;

        // Restores the parked visibility only after the tween, so the container stays visible
        // while it slides out.
        container.gameObject.SetActive(!disableContainerWhenHidden);
        if (extraObjectToHide != null) {
            extraObjectToHide.SetActive(false);
        }

        currentState = CurrentState.Start;
        onTransition = false;

        if (onSliderHidden != null) {
            onSliderHidden();
        }
    }

    /// <summary>
    /// Pauses execution until this widget is visible and active. If this widget cannot be seen, this method
    /// may never return.
    /// </summary>
    /// <returns>The to be active and showing.</returns>
    public IEnumerator WaitToBeActiveAndShowing() {
        // A parked container that is disabled when hidden first waits until a show begins, when
        // onTransition turns true, and then waits until the container is active in the hierarchy.
        if (currentState == CurrentState.Start && disableContainerWhenHidden) {
            while (currentState == CurrentState.Start && !onTransition) {
                yield return null;
            }
        }

        while (!container.gameObject.activeInHierarchy) {
            yield return null;
        }
    }
}
