using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// A hero's icon in the mission's UI. Its skill bar fills at the hero's energy regeneration rate
/// (a share of the bar per second); tapping a full bar fires the hero's skill and empties it. When
/// the hero dies the icon counts down the champion's respawn time and brings the hero back where it
/// fell.
/// </summary>
public class HeroIconSelector : MonoBehaviour
{
	/// <summary>
	/// Shown while the hero carries a death mark.
	/// </summary>
	public GameObject markOfDeath;

	public UISprite skillBarSprite;

	private HeroEntity _heroEntity;
	private ChampionInstance championInstance;
	private Vector2 lastPosition2D;
	private float skillEnergy;
	private Coroutine reviveCoroutine;

	public HeroEntity heroEntity
	{
		get { return _heroEntity; }
		set
		{
			if (_heroEntity != null)
			{
				_heroEntity.onDeath -= HandleHeroDeath;
			}

			_heroEntity = value;
			if (_heroEntity != null)
			{
				championInstance = _heroEntity.championInstance;
				_heroEntity.onDeath += HandleHeroDeath;
			}
		}
	}

	public bool isSkillBarFull
	{
		get { return skillEnergy >= 1f; }
	}

	void Awake()
	{
		if (markOfDeath == null)
		{
			markOfDeath = new GameObject("MarkOfDeath");
			markOfDeath.transform.parent = transform;
			markOfDeath.transform.localPosition = Vector3.zero;
		}
		markOfDeath.SetActive(false);
	}

	void Update()
	{
		if (heroEntity == null || heroEntity.deadFlag || isSkillBarFull)
		{
			return;
		}

		SetSkillEnergy(skillEnergy + heroEntity.energyRegenerationRate * Singleton<MiniGameRealTime>.instance.deltaTime);
	}

	/// <summary>
	/// NGUI sends OnClick to the pressed icon: a full bar fires the skill.
	/// </summary>
	void OnClick()
	{
		if (heroEntity == null || heroEntity.deadFlag || !isSkillBarFull)
		{
			return;
		}

		DisposableSingleton<UIManager>.instance.OnActivateHeroSkill(this);
		SetSkillEnergy(0f);
	}

	/// <summary>
	/// Brings the skill closer: QUANTITY as seconds of charging, PERCENTAGE as a share of the bar.
	/// </summary>
	public void ApplyCoolDownReduction(float seconds, AmountType amountType)
	{
		if (amountType == AmountType.PERCENTAGE)
		{
			SetSkillEnergy(skillEnergy + seconds);
		}
		else if (heroEntity != null)
		{
			SetSkillEnergy(skillEnergy + seconds * heroEntity.energyRegenerationRate);
		}
	}

	/// <summary>
	/// Brings a fallen hero back at once, where it fell.
	/// </summary>
	public void ReviveChampionNow()
	{
		if (reviveCoroutine != null)
		{
			StopCoroutine(reviveCoroutine);
			reviveCoroutine = null;
		}

		if (championInstance == null || (heroEntity != null && !heroEntity.deadFlag))
		{
			return;
		}

		DisposableSingleton<EntityFactory>.instance.CreateHero(championInstance, lastPosition2D, hero =>
		{
			heroEntity = hero;
		});
	}

	private void HandleHeroDeath(InteracterEntity entity)
	{
		lastPosition2D = entity.position2D;
		SetSkillEnergy(0f);
		reviveCoroutine = StartCoroutine(ReviveCoroutine(championInstance.respawnTime));
	}

	private IEnumerator ReviveCoroutine(float respawnTime)
	{
		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(respawnTime));
		reviveCoroutine = null;

		if (DisposableSingleton<MissionController>.instance.missionFinished)
		{
			yield break;
		}
		ReviveChampionNow();
	}

	private void SetSkillEnergy(float energy)
	{
		skillEnergy = Mathf.Clamp01(energy);
		if (skillBarSprite != null)
		{
			skillBarSprite.fillAmount = skillEnergy;
		}
	}
}
