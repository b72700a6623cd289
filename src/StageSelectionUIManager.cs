/*
 * Shows the UI group for the current stage each time StageSelectionDirector changes stage. Start
 * subscribes before it requests planet selection, so that first change already shows the
 * planet-selection group and hides the stage group.
 */
using UnityEngine;

public class StageSelectionUIManager : MonoBehaviour
{
    public PlanetSelectionScenePlanetSelectionUIController planetSelectionUIController;
    public PlanetSelectionSceneStageSelectionUIController stageSelectionUIController;

    void Start()
    {
        StageSelectionDirector.instance.onStageChange += HandleonStageChange;
        StageSelectionDirector.instance.ChangeStage(StageSelectionDirector.STAGES.PLANET_SELECTION);
    }

    void HandleonStageChange()
    {
        switch (StageSelectionDirector.instance.actualStage)
        {
            case StageSelectionDirector.STAGES.PLANET_SELECTION:
                planetSelectionUIController.show();
                stageSelectionUIController.hide();
                break;
            case StageSelectionDirector.STAGES.STAGE_SELECTION:
                planetSelectionUIController.hide();
                stageSelectionUIController.show();
                break;
        }
    }
}
