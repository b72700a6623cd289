// The host's tutorial controllers: in each scene, for the tutorials' steps that happen there, the
// TutorialUIController that Unity's scene holds for the step (the trigger of the scene's handler, or its dialog).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class GameHost
{
	/// <summary>
	/// The tutorials' steps that no script moves on, by the scene where each happens: the scene's controller
	/// for the step shows its dialog, whose continue moves the tutorial on.
	/// </summary>
	static readonly Dictionary<SceneRegistry, TutorialState.Step[]> TutorialDialogs = new Dictionary<SceneRegistry, TutorialState.Step[]>
	{
		{ SceneRegistry.MiniGameScene, new[] { TutorialState.Step.MissionA_ConfirmBuildRangedTower1, TutorialState.Step.MissionB_PointSkillBar, TutorialState.Step.MissionB_ActivateSkill } },
		{ SceneRegistry.ChampionCollectionDetailsPopUpScene, new[] { TutorialState.Step.Champion_UnlockDetail, TutorialState.Step.MigrationChampion_UnlockDetail } },
		{ SceneRegistry.ChampionPerksScene, new[] { TutorialState.Step.Champion_PerkDetail, TutorialState.Step.MigrationChampion_PerkDetail } },
		{ SceneRegistry.PerkTreePopUpScene, new[] { TutorialState.Step.Champion_UnlockPerkDetail, TutorialState.Step.MigrationChampion_UnlockPerkDetail } },
		{ SceneRegistry.StageSelectionScene, new[] { TutorialState.Step.PreBattle_StageDetail, TutorialState.Step.Store_MenuButtonDetail, TutorialState.Step.MigrationStage_StageDetail,
			TutorialState.Step.MigrationInboxB_Detail, TutorialState.Step.MigrationInboxB_MenuButton } },
		{ SceneRegistry.PlanetSelectionScene, new[] { TutorialState.Step.MigrationStart, TutorialState.Step.MigrationStage_PlanetDetail } },
		{ SceneRegistry.InboxPopUpScene, new[] { TutorialState.Step.MigrationInboxA_Detail } },
		{ SceneRegistry.UserProfilePopUpScene, new[] { TutorialState.Step.MigrationPlayerRank_Detail } },
		{ SceneRegistry.TaskDetailPopupScene, new[] { TutorialState.Step.TaskPopupDetail } },
	};

	/// <summary>
	/// The handlers named otherwise than On and the step's name.
	/// </summary>
	static readonly Dictionary<TutorialState.Step, string> TutorialHandlers = new Dictionary<TutorialState.Step, string>
	{
		{ TutorialState.Step.MigrationEnd, "EndMigrationTutorial" },
	};

	/// <summary>
	/// The scene's tutorial controllers, under the parent: one for each step that the step's script (scriptOf)
	/// handles, which calls its handler (On and the step's name, without its mission's prefix, unless named
	/// otherwise), or that the scene moves on by its dialog.
	/// </summary>
	static void BuildTutorial(SceneRegistry scene, Transform parent, Func<TutorialState.Step, MonoBehaviour> scriptOf)
	{
		TutorialState.Step[] dialogs;
		TutorialDialogs.TryGetValue(scene, out dialogs);
		foreach (TutorialState.Step step in Enum.GetValues(typeof(TutorialState.Step)))
		{
			MonoBehaviour script = scriptOf(step);
			string handler;
			if (!TutorialHandlers.TryGetValue(step, out handler))
			{
				handler = "On" + step.ToString().Replace("MissionA_", "").Replace("MissionB_", "").Replace("_", "");
			}
			bool handled = script != null && script.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
			bool dialog = dialogs != null && Array.IndexOf(dialogs, step) >= 0;
			if (handled || dialog)
			{
				TutorialUIController trigger = Part<TutorialUIController>(parent);
				trigger.step = step;
				trigger.stepMessages = dialog ? 1 : 0;
				if (handled)
				{
					trigger.onStep.Add(new EventDelegate(script, handler));
				}
			}
		}
	}
}
