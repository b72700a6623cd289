using UnityEngine;
using BridaFen.Common.Singleton;
/// <summary>
/// Escape acts like a tap, but only when no popup, loading screen or UI block is active.
/// </summary>
public class BackButton : MonoBehaviour
{
    public GameObject alternateTarget;

    private float lastClickTime;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !UICamera.IsBlockingInput() && PopupManager.PopupCount == 0 && !LoadingPopupManager.ShouldBlockInput)
        {
            OnClick();
        }
    }

    protected virtual void OnClick()
    {
        //don't allow gameobjects to received an OnInput if this right onClick is causing an animation, that way we can tween
        // the entire page offscreen, and not worry about disabling child col/btns.
        if (UICamera.IsBlockingInput())
        {
            return;
        }

        // Presses within 0.75 seconds of the last handled one are ignored, so one press cannot pop
        // two scenes.
        if(Time.time - lastClickTime < 0.75f)
        {
            return;
        }

        lastClickTime = Time.time;

        // A visible alternate target takes the back action. Otherwise the scene stack is popped,
        // and a quit prompt appears when there is nothing left to pop.
        if (alternateTarget != null && alternateTarget.activeInHierarchy)
        {
            alternateTarget.SendMessage("OnBackButton");
        }
        else if (PopupManager.PopupCount == 0)
        {
            if (!SceneTransitionManager.PopScene())
            {
                ConfirmQuitApplication();
            }
        }
    }

    static private System.Action aud;
    public static void ConfirmQuitApplication()
    {
        string title = Singleton<AppLocalization>.instance.Get("QuitApp_title");
        string message = Singleton<AppLocalization>.instance.Get("QuitApp_message");

        // Only OK quits. Cancel does nothing.
        PopupManager.ShowPopup(PopupDataModel.CancelOk(title, message,
            () =>
            {
                QuitUtility.Quit();
            }
            , null, SceneRegistry.GenericPopUpScene
        ));

    }
}
