using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Lays a skill's status on an area of the map: every entity the status may affect gets it while it
/// stands in the area, which lasts the status's duration.
/// </summary>
public class StatusAreaFactory : DisposableSingleton<StatusAreaFactory>
{
	/// <summary>
	/// The skill's first status (of its first effect that has one) covers a circle of the skill
	/// scope's radius around center.
	/// </summary>
	public StatusInstance CreateStatus(string skillId, InteracterEntity casterEntity, Vector2 center, Entity.TEAM casterTeam)
	{
		SkillDM skillDM = ClientDataModel.current.skillsDM[skillId];

		StatusDM statusDM = null;
		foreach (EffectDM effect in skillDM.effectList)
		{
			if (effect.statusIds != null && effect.statusIds.Length > 0)
			{
				statusDM = ClientDataModel.current.statusesDM[effect.statusIds[0]];
				break;
			}
		}

		if (statusDM == null)
		{
			Log.Error("StatusAreaFactory: skill {0} has no status to lay", skillId);
			return null;
		}

		GameObject area = new GameObject(string.Format("StatusArea [{0}]", statusDM.id));
		MissionController missionController = DisposableSingleton<MissionController>.instance;
		if (missionController != null)
		{
			area.transform.parent = missionController.particlesContainer;
		}
		area.transform.position = VectorUtils.GetEntityPosition3D(center);

		StatusInstance statusInstance = area.AddComponent<StatusInstance>();
		statusInstance.Init(skillDM, statusDM, skillDM.scope.radius, casterEntity, casterTeam);
		return statusInstance;
	}
}
