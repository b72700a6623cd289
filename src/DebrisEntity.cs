/*
 * Debris that occupies a buildable spot; the player can tap it to select it and pay to remove it.
 * Tapping selects it and shows the spot display. Bomb charges a cost that rises with how many
 * debris were already destroyed, frees the spot, raises onBombed, spawns death particles and
 * destroys the object one frame later. OccupySpot must link the debris to its spot before Bomb,
 * which unoccupies that spot.
 */
using System;
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class DebrisEntity : Entity, IBuilding
{
	/// <summary>
	/// Set in ConfigureCoroutine; supplies the bundle id and asset name used for loading.
	/// </summary>
	public DebrisEntityDM debrisEntityDM;

	protected override int bundleId
	{
		get
		{
			return debrisEntityDM.bundleId;
		}
	}

	protected override string assetName
	{
		get
		{
			return debrisEntityDM.assetName;
		}
	}

	public event Action<DebrisEntity> onBombed;

	private BuildableSpot _occupiedSpot;
	public BuildableSpot occupiedSpot
	{
		get
		{
			return _occupiedSpot;
		}
	}

	public DebrisEntity() : base() 
	{
	}

	public IEnumerator ConfigureCoroutine(DebrisEntityDM _debrisEntityDM)
	{
		// Assigned before init so that bundleId and assetName are available during InitCoroutine.
		debrisEntityDM = _debrisEntityDM;
		yield return StartCoroutine(InitCoroutine());
	}

	public override void OnUnTap()
	{
		Log.Debug("DebrisEntity.OnUnTap()");
		// Clears the selection only when this debris is the selected building, so another
		// building's selection survives.
		if (DisposableSingleton<InputManager>.instance.selectedBuilding as DebrisEntity == this)
		{
			DisposableSingleton<InputManager>.instance.selectedBuilding = null;
		}
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.RemoveActualBuildableSpotDisplay();
	}

	public override void OnTap()
	{
		Log.Debug("DebrisEntity.OnTap()");
		DisposableSingleton<InputManager>.instance.SelectBuilding(this);
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.CreateBuildableSpotDisplay(occupiedSpot);
	}

	public int GetBombCost()
	{
		// The cost is indexed by how many debris were already destroyed in this mission, and the
		// last entry is reused past the end of the table. With costs 50, 100, 200, one destroyed
		// gives 100 and five give 200 plus a warning.
		DebrisCostsDM debrisCostDM = ClientDataModel.current.debrisCostsDM[DisposableSingleton<MiniGameManager>.instance.missionDM.id];
		int bombCost = 0;

		if (DisposableSingleton<MissionController>.instance.debrisDestroyedQuantity < debrisCostDM.debrisCosts.Length)
		{
			bombCost = debrisCostDM.debrisCosts[DisposableSingleton<MissionController>.instance.debrisDestroyedQuantity];
		} else {
			Log.Warning("Missing debris cost... missionId: '" + DisposableSingleton<MiniGameManager>.instance.missionDM.id + "'  numDebrisDestroyed: '" + DisposableSingleton<MissionController>.instance.debrisDestroyedQuantity + "'");
			bombCost = debrisCostDM.debrisCosts[debrisCostDM.debrisCosts.Length - 1];
		}

		return bombCost;
	}
	
	public void Bomb()
	{
		Log.Debug("DebrisEntity.Bomb()");
		// Checked here because GetBombCost indexes the cost table by mission id without checking.
		if (!ClientDataModel.current.debrisCostsDM.ContainsKey(DisposableSingleton<MiniGameManager>.instance.missionDM.id))
		{
			Log.Error("Missing debrisCostsDM for missionId: '" + DisposableSingleton<MiniGameManager>.instance.missionDM.id + "'");
			return;
		}

		int bombCost = GetBombCost();

		// With too few coins the method returns silently and nothing changes.
		if (DisposableSingleton<Wallet>.instance.coins < bombCost)
		{
			return;
		}

		DisposableSingleton<Wallet>.instance.Withdraw(bombCost);

		// Untapping first clears the selection and spot display; the spot is freed before onBombed
		// listeners run.
		OnUnTap();
		occupiedSpot.Unoccupy();

		if (onBombed != null)
		{
			onBombed(this);
		}

		PlayDeathParticle();
		StartCoroutine(DestroyCoroutine());
	}

	private void PlayDeathParticle()
	{
		CharacterParticles characterParticles = assetController.characterParticles;
		if (characterParticles == null)
		{
			Log.Debug(gameObject.name + ": missing character particles");
			return;
		}
		
		if (characterParticles.deathParticle == null)
		{
			Log.Warning(gameObject.name + ": missing death particles");
			return;
		}
		
		BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			prefabGameObject = characterParticles.deathParticle
		}, 
		(prefabProxyResult) => {
			// A prefab carrying CharacterDeathParticleOptions configures itself; otherwise it is
			// parented to the mission particle container at the debris center.
			CharacterDeathParticleOptions config = prefabProxyResult.Prefab.GetComponent<CharacterDeathParticleOptions>();
			if (config != null)
			{
				config.ExecuteConfig(prefabProxyResult.Prefab);
			}
			else
			{
				prefabProxyResult.Prefab.transform.parent = DisposableSingleton<MissionController>.instance.particlesContainer;
				prefabProxyResult.Prefab.transform.position = this.GetCenterPosition3D();	
			}
		});
	}

	private IEnumerator DestroyCoroutine()
	{
		yield return null; // let event post operations process first (for example, buildable spot destruction)
		Destroy(gameObject);
	}

	public void OccupySpot(BuildableSpot spot)
	{
		// Debris holds one spot. A second call is logged and ignored, and the first spot stays
		// occupied.
		if (_occupiedSpot != null)
		{
			Log.Error("OccupySpot...hq is already occuping a spot.");
			return;
		}
		
		_occupiedSpot = spot;
		spot.Occupy(this);
	}



}
