/*
 * Shows a tutorial dialog at one of nine pivot points, with either a single localized message or a
 * numbered sequence advanced by continue or back. Start defers Initialize until the online-ready
 * state. Initialize reads the model, places the dialog and shows the first message. OnRightButton
 * steps through the messages and closes through the base handler after the last one. Update
 * removes the pop-up once the tutorial's current step no longer matches the model's step.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class TutorialDialogPopupController : PopupController
{
    public class Model : PopupDataModel
    {
        public TutorialState.Step step;
        public Side side = Side.Right;
        public int messages;
    }

    public enum Side
    {
        Right,
        Center,
        Bottom,
        Left,
        Top,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    };

    Model datamodel;

    public Transform popupTransform;
    public Transform centerPivotTransform;
    public Transform rightPivotTransform;
    public Transform leftPivotTransform;
    public Transform topPivotTransform;
    public Transform topRightPivotTransform;
    public Transform topLeftPivotTransform;
    public Transform bottomPivotTransform;
    public Transform bottomRightPivotTransform;
    public Transform bottomLeftPivotTransform;
    public GameObject continueButtonContainer;

    public Side side;

    int messageCount;

    protected override void Start()
    {
        // The right button's world position is saved before base.Start and restored after, so base
        // setup does not move it.
        Vector3 rightButtonPos = rightButton.transform.position;

        base.Start();

        rightButton.transform.position = rightButtonPos;
        Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        // In the editor with no model, going online is triggered after boot so the Initialize
        // callback can still run.
        if (model == null && Application.isEditor)
        {
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
        }
    }

    void Initialize()
    {
        datamodel = model as Model;

        if (datamodel != null)
        {
            side = datamodel.side;
            // With messages at 0 the continue button is hidden and the single key is the step name
            // plus "_Message".
            continueButtonContainer.SetActive(datamodel.messages > 0);

            if (datamodel.messages == 0)
            {
                message.text = Singleton<AppLocalization>.instance.Get(datamodel.step.ToString() + "_Message");
            }
            else
            {
                // Starting at -1 makes the increment in OnRightButton land on 0; with 3 messages
                // and step X the keys are X1_Message, X2_Message and X3_Message, and a fourth
                // press closes.
                messageCount = -1;
                OnRightButton();
            }
        }

        SetPosition(side);
    }

    /// <summary>
    /// OnValidate runs when inspector values change in the editor, so the preview follows the
    /// chosen side.
    /// </summary>
    void OnValidate()
    {
        SetPosition(side);
    }

    public void SetPosition(Side _side)
    {
        side = _side;

        switch (side)
        {
            case Side.Center:
                popupTransform.parent = centerPivotTransform;
                break;
            case Side.Right:
                popupTransform.parent = rightPivotTransform;
                break;
            case Side.Left:
                popupTransform.parent = leftPivotTransform;
                break;
            case Side.Top:
                popupTransform.parent = topPivotTransform;
                break;
            case Side.TopLeft:
                popupTransform.parent = topLeftPivotTransform;
                break;
            case Side.TopRight:
                popupTransform.parent = topRightPivotTransform;
                break;
            case Side.Bottom:
                popupTransform.parent = bottomPivotTransform;
                break;
            case Side.BottomLeft:
                popupTransform.parent = bottomLeftPivotTransform;
                break;
            case Side.BottomRight:
                popupTransform.parent = bottomRightPivotTransform;
                break;
            default:
                Log.Error("Need to implement this pivot: " + datamodel.side);
                break;
        }

        // Reparenting and then zeroing the local position puts the dialog exactly on the chosen
        // pivot.
        popupTransform.localPosition = Vector3.zero;
    }

    protected override void Update()
    {
        base.Update();

        if (gameObject == null)
        {
            return;
        }

        if (datamodel == null)
        {
            return;
        }

        // Destroys the pop-up as soon as the tutorial moves to a different step than the one it
        // was opened for.
        if (datamodel != null && datamodel.step != TutorialState.currentStep)
        {
            PopupManager.DestroyPopup(datamodel);
            return;
        }
    }

    public override void OnBackButton()
    {
        // Back only advances when the continue button is visible, that is, in multi-message mode.
        if (!continueButtonContainer.activeSelf)
            return;

        OnRightButton();
    }

    public override void OnRightButton()
    {
        messageCount++;
        if (datamodel != null && messageCount < datamodel.messages)
        {
            message.text = Singleton<AppLocalization>.instance.Get(datamodel.step.ToString() + (messageCount + 1) + "_Message");
        }
        else
        {
            base.OnRightButton();
        }
    }
}
