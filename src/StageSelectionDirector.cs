/*
 * Switches the stage-selection scene between the planet row and the stage view of one planet by
 * animating the cameras, then raises onStageChange for listeners such as the UI and input
 * managers. Going to the stage view saves the planet camera position, runs the selected planet's
 * CameraMove to its end and slides the planet camera to zero. Going back reverses both. Both moves
 * last ANIM_TIME seconds and ignore time scale.
 */
using Holoville.HOTween;
using UnityEngine;

public class StageSelectionDirector : DisposableSingleton<StageSelectionDirector>
{
    public const float ANIM_TIME = 1.0f;
    public Camera planetCamera;
    public float planetCametaInitialPos;
    public GameObject mainCameraBox;
    public Transform mainCameraTripod;
    public CameraMove actualCameraMove;

    /// <summary>
    /// Saved only on the move from planet selection to stage selection, so going back returns the
    /// camera to the row position the player left.
    /// </summary>
    private Vector3 originalCameraPos;

    public enum STAGES
    {
        PLANET_SELECTION,
        STAGE_SELECTION
    }

    public delegate void StageChangeEventHandler();
    public event StageChangeEventHandler onStageChange;

    public StageSelectionDirector.STAGES actualStage;

    /// <summary>
    /// Shifts the planet camera on x by the configured amount at start.
    /// </summary>
    private void Start()
    {
        planetCamera.transform.AddLocalPosition(planetCametaInitialPos * Vector3.right);
    }

    public void ChangeStage(STAGES stage)
    {
        if (this.actualStage == STAGES.PLANET_SELECTION && stage == STAGES.STAGE_SELECTION)
        {
            originalCameraPos = planetCamera.transform.localPosition;
        }
        this.actualStage = stage;
        switch (this.actualStage)
        {
            case STAGES.STAGE_SELECTION:
                ChangeToStageSelection();
                break;
            case STAGES.PLANET_SELECTION:
                ChangeToPlanetSelection();
                break;
        }

        // Listeners are told right after the camera tweens start, not when they finish;
        // StageSelectionInputManager waits ANIM_TIME on its own.
        if(onStageChange != null)
        {
            onStageChange();
        }
    }

    private void ChangeToStageSelection()
    {
        ChangeToStageSelection(DisposableSingleton<PlanetSelectionManager>.instance.selectedPlanet);
    }

    private void ChangeToStageSelection(PlanetPrefabBehaviour planet)
    {
        // animate camera
        actualCameraMove = planet.cameraMove;
        actualCameraMove.targetCameraBox = mainCameraBox;
        actualCameraMove.PlayMove(ANIM_TIME, CameraMove.POSITION.END);

        HOTween.To(
            planetCamera.transform,
            ANIM_TIME,
            new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutSine).UpdateType(UpdateType.TimeScaleIndependentUpdate)
        );
    }

    private void ChangeToPlanetSelection()
    {
        // Null until a planet has been selected, as on the first call from
        // StageSelectionUIManager.Start, and in that case no camera moves.
        if (actualCameraMove != null)
        {
            actualCameraMove.PlayMove(ANIM_TIME, CameraMove.POSITION.START);
            HOTween.To(
                planetCamera.transform,
                ANIM_TIME,
                new TweenParms().Prop("localPosition", originalCameraPos).Ease(EaseType.EaseOutSine).UpdateType(UpdateType.TimeScaleIndependentUpdate)
            );
        }
    }
}
