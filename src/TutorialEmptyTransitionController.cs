/*
 * Waits for online, then pushes the mini-game scene for the second tutorial mission at difficulty
 * 1 and tower level 1.
 */
using System.Collections;

public class TutorialEmptyTransitionController : SceneController
{
    IEnumerator Start()
    {
        yield return StartCoroutine(BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.WaitForOnline());

        string missionId = TutorialHardcodeManager.secondTutorialMissionId;
        // The uid joins the user id, the mission id and a random float, so it differs between
        // runs.
        string missionUid = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.basicUserData._id + missionId + UnityEngine.Random.value;

        SceneTransitionManager.PushToScene(
            SceneRegistry.MiniGameScene,
            new MiniGameSceneController.Model()
            {
                missionId = missionId,
                difficulty = 1,
                towerLevel = 1,
                missionUid = missionUid
            });
    }
}
