using System;
using UnityEngine;
using System.Collections;


/// <summary>
/// Popup controller. It supports only one left and one right button
/// </summary>
public class PopupController : MonoBehaviour
{
    public UILabel title;
    public UILabel message;
    public GameObject leftButton;
    public UILabel leftLabel;
    public GameObject rightButton;
    public UILabel rightLabel;
    public GameObject dismissButton;
    public AnimatedSlideWithOffset mainPopUpSlider;

    protected PopupDataModel model = null;

    public static int cameraDepthDelta = 10;


    protected virtual void Awake()
    {
        // The model is taken from the manager at Awake. It must already be the current popup when
        // this object is created.
        model = PopupManager.CurrentPopupDM;
        if (model == null)
        {
            Log.Warning("PopupController.Awake: No Model on the stack");
        }
        else
        {
            GetAnimatedPopUpWithOffsetComponent();
            AdjustCameraAndPosition();
            PopupManager.RegisterPopupController(this);
            // The coroutine runs on InitializationManager, not on this popup. This keeps it
            // running even if the popup is deactivated.
            InitializationManager.instance.StartCoroutine( WaitForSlider() );
        }
    }


    private void GetAnimatedPopUpWithOffsetComponent()
    {
        if (mainPopUpSlider == null)
        {
            mainPopUpSlider = GetComponent<AnimatedSlideWithOffset>();
            if (mainPopUpSlider == null)
            {
                mainPopUpSlider = GetComponentInChildren<AnimatedSlideWithOffset>();
            }
        }
    }

    /// <summary>
    /// Input stays blocked until the slide-in animation has finished. The loop also exits if the
    /// slider is destroyed.
    /// </summary>
    private IEnumerator WaitForSlider()
    {
        if (mainPopUpSlider != null)
        {
            // wait until the pop-up is done with the slide animation
            while( mainPopUpSlider != null &&
                   (mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.End ||
                    mainPopUpSlider.onTransition) )
            {
                yield return null;
            }
        }

        // Blocking is stopped and then paused, in that order, once the popup can take taps.
        UICamera.StopBlockingInput();
        UICamera.PauseBlockingInput(   );
    }


    /// <summary>
    /// Sets each popup on its unique x,z position so they don't collide in the same position.
    /// It will allow tap on lower popups
    /// </summary>
    protected virtual void AdjustCameraAndPosition()
    {
        // With id 3, the depth is 13 and the offset is (8000, 0, -3). A higher id draws above and
        // sits apart from lower popups.
        camera.depth = model.id + cameraDepthDelta;

        transform.AddLocalPosition( new Vector3( model.id * 1000f + 5000f, 0, -model.id ) );
    }


    protected virtual void Start()
    {

        if (model == null)
        {
            Log.Warning("PopupController: No model, returning");
            return;
        }

        // Title 
        if ( title != null && !string.IsNullOrEmpty( model.title ) )
        {
            title.text = model.title;
        }

        // Message !
        if ( message != null && !string.IsNullOrEmpty( model.message ) )
        {
            message.text = model.message;
        }


        // *** Buttons ***
        
        // Left Label
        if ( leftLabel != null && !string.IsNullOrEmpty( model.leftLabel ) )
        {
            leftLabel.text = model.leftLabel;
        }

        // Right Label
        if ( rightLabel != null && !string.IsNullOrEmpty( model.rightLabel ) )
        {
            rightLabel.text = model.rightLabel;
        }

        // Hide button(s) depending on configuration
        if( string.IsNullOrEmpty( model.leftLabel ) )
        {
            // hide left button (if exists)
            if( leftButton != null )
            {
                leftButton.SetActive( false );
            }

            // move right button to the center
            if( rightButton != null )
            {
                rightButton.transform.localPosition = 
                    new Vector3(
                        0.0f, 
                        rightButton.transform.localPosition.y, 
                        rightButton.transform.localPosition.z
                    );
            }
        }
        else if( string.IsNullOrEmpty( model.rightLabel ) )
        {
            // hide right button (if exists)
            if( rightButton != null )
            {
                rightButton.SetActive( false );
            }

            // move left button to the center
            if( leftButton != null )
            {
                // The left button is only centred when the left label is set and the right label
                // is empty.
                leftButton.transform.localPosition = 
                    new Vector3(
                        0.0f, 
                        leftButton.transform.localPosition.y, 
                        leftButton.transform.localPosition.z
                    );
            }
        }


        // *** Dismiss button ***
        if ( model.addDismissButton && dismissButton != null )
        {
            dismissButton.SetActive( true );
            dismissButton.SetChildrenActive( true );
        }
        else if( dismissButton != null )
        {
            dismissButton.SetActive( false );
            dismissButton.SetChildrenActive( false );
        }
    }


    /// <summary>
    /// Will call the callback from the Left Action, and clean up.
    /// It only do something if a left button is present
    /// </summary>
    public virtual void OnLeftButton()
    {
        if (model == null)
        {
            Log.Warning("This model popUp is null. this is right?");
            return;
        }

        //if it is not a popup with single button process the command
        if ( leftButton != null &&
             leftButton.activeSelf == false)
        {
            return;
        }

        StartCoroutine(
            HidePopUpCoroutine(
                callback: () =>
                {

                    // this allow leftActions to add pops to the stack.
                    PopupManager.DestroyPopup(model);

                    if (model.leftAction != null)
                    {
                        model.leftAction();
                    }
                }
            )
        );
    }


    /// <summary>
    /// Will call the callback from the Right Action, and clean up. 
    /// </summary>
    public virtual void OnRightButton()
    {
        if (model == null)
        {
            Log.Warning("This popUp model is null.. this is right?");
            return;
        }

        StartCoroutine(
            HidePopUpCoroutine(
                callback: () =>
                {

                    // this allow rightActions to add pops to the stack.
                    PopupManager.DestroyPopup(model);

                    if (model.rightAction != null)
                    {
                        model.rightAction();
                    }
                }
            )
        );
    }


    /// Called by the prefab Dismiss button
    public virtual void OnDismissButton()
    {
        StartCoroutine(
            HidePopUpCoroutine(
                callback: () =>
                {
                    PopupManager.DestroyPopup( model );
                }
            )
        );
    }


    private IEnumerator HidePopUpCoroutine( Action callback )
    {
        if (mainPopUpSlider != null)
        {
            // abort hide transition if the pop accept tap while animating the entry.
            if( mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.End )
            {
                yield break;
            }

            if (mainPopUpSlider != null)
            {
                mainPopUpSlider.StartHideTransition();
                // The callback waits for hideDelay so the hide slide can play first.
                yield return new WaitForSeconds(mainPopUpSlider.hideDelay);
            }
        }

        if (callback != null)
        {
            callback();
        }
    }


    public virtual void Dispose()
    {
        GameObject go = gameObject;

        if (go != null)
        {
            Destroy( go );
        }

        // Destroy takes effect at the end of the frame, but the disposal is registered right away.
        PopupManager.RegisterPopupDisposed();
    }

    /// <summary>
    /// Called by the Work flow when the user press the backButton (Esc On desktop)
    /// </summary>
    public virtual void OnBackButton()
    {
        // This is the order of priority: ignore, dismiss, forced right action, visible left,
        // visible right, then left as a fallback.
        if (model != null && model.ignoreBackButton)
        {
            return;
        }

        if (model != null && model.addDismissButton)
        {
            OnDismissButton();
        }
        else if (model != null && model.backButtonTriggersRightAction && model.rightAction != null)
        {
            OnRightButton();
        }
        else if (leftButton != null && leftButton.activeSelf == true)
        {
            OnLeftButton();
        }
        else if (rightButton != null && rightButton.activeSelf == true)
        {
            OnRightButton();
        }
        else
        {
            // Response for One model without buttons
            OnLeftButton();
        }
    }


    /// <summary>
    /// Triggered by the Overlay (Collider) on an UIPanel. 
    /// </summary>
    public void OnOverlayTap()
    {
        // Fatal network popups cannot be closed by tapping outside them. Only their buttons work.
        if( model.isFatalNetworkModel )
        {
            return;
        }

        OnBackButton();
    }


    protected virtual void Update()
    {
        if( UICamera.IsBlockingInput() ) { return; }

        // detect backButton (Esc) on desktop
        //Input.GetKeyDown( KeyCode.Escape ) should work on Desktop and from Unity 4.5 on Mobile.
        if( Input.GetKeyDown( KeyCode.Escape ) &&
            model == PopupManager.CurrentPopupDM )
        {
            OnBackButton();
        }
    }
}
