using System;
using UnityEngine;

public class RelicInventoryItem : MonoBehaviour
{
	[Serializable]
	public struct ItemData
	{
		public GameObject root;
		public RelicPrefabSwitch relicProxy;
		public UILabel nameLabel;
		public UILabel descriptionLabel;
		public UILabel typeLabel;
		public UILabel levelReqLabel;
    public GameObject lockedIconSprite;
    public GameObject selectedSprite;
    public PrefabProxy heroProxy;
    public GameObject towerProxy;
    public UISprite towerIcon;
	}

	/// <summary>
	/// One entry per relic slot in a row; the controller addresses slots 0 and 1.
	/// </summary>
	public ItemData[] items;
	public Action<RelicInstance> onClickAction;

	private RelicInstance[] relics;
	private Coroutine[] portraitLoads;
	private Coroutine startedPortraitLoad;
	
	void Awake ()
	{
		relics = new RelicInstance[items.Length];
		portraitLoads = new Coroutine[items.Length];
	}

	public void Configure(int instanceId, RelicInstance relic, bool selected)
	{
		// Slot indices beyond the configured items are ignored.
		if (instanceId < items.Length)
		{
			relics[instanceId] = relic;
			if (portraitLoads[instanceId] != null)
			{
				StopCoroutine(portraitLoads[instanceId]);
				portraitLoads[instanceId] = null;
			}
			startedPortraitLoad = null;
			Configure(items[instanceId], relic, selected);
			portraitLoads[instanceId] = startedPortraitLoad;
			startedPortraitLoad = null;
		}
	}

	void Configure(ItemData item, RelicInstance relic, bool selected)
	{
		if (relic == null)
		{
			item.root.SetActive(false);
		}
		else
		{
			item.root.SetActive(true);
			
			// Set basic data
			item.relicProxy.Configure(relic.relicDM);
			item.nameLabel.text = relic.relicDM.name;
			item.descriptionLabel.text = relic.relicDM.description;
			item.typeLabel.text = AppLocalization.instance.Get(relic.relicDM.relicType.ToString());
			item.levelReqLabel.text = String.Format(AppLocalization.instance.Get("RelicSelection_LevelRequired"), relic.relicDM.levelRequirement);

      // Set Selected sprite
      item.selectedSprite.SetActive(selected);

      // Set locked sprite
      UserProfile profile = UserProfileManager.instance.userProfile;
      // Only tower relics are compared against the level of the tower for the current side; hero
      // relics never show as locked.
      int level = profile.towers[profile.currentSide].level;
      bool isLocked = relic.relicDM.relicType == RelicType.TOWER && level < relic.relicDM.levelRequirement;
      item.lockedIconSprite.SetActive(isLocked);

      // Show owner
      item.heroProxy.gameObject.SetActive(relic.relicDM.relicType == RelicType.HERO && !String.IsNullOrEmpty(relic.owner));
      item.towerProxy.SetActive(relic.relicDM.relicType == RelicType.TOWER && !String.IsNullOrEmpty(relic.owner));

      if (!String.IsNullOrEmpty(relic.owner))
      {
        if (relic.relicDM.relicType == RelicType.HERO)
        {
          HeroDM hero;
          if (ClientDataModel.current.heroesDM.TryGetValue(relic.owner, out hero))
          {
            // Any earlier portrait load for this slot was stopped by the caller so a reused row
            // cannot end up with a stale portrait; the row's other slot is not affected.
            startedPortraitLoad = StartCoroutine(item.heroProxy.ChangeAssetCoroutine(hero.portraitAssetName, hero.metaGameBundleId, -1, true));
          }
        }
        else
        {
          TowerDM tower;
          if (ClientDataModel.current.towersDM.TryGetValue(relic.owner, out tower))
          {
            item.towerIcon.spriteName = tower.icon;
          }
        }
      }
		}
	}

	public void OnFirstRelicClick()
	{
		OnRelicClick(0);
	}

	public void OnSecondRelicClick()
	{
		OnRelicClick(1);
	}

	private void OnRelicClick(int index)
	{
		// An out-of-range slot reports a null click, which clears the selection.
		RelicInstance relic = index < relics.Length ? relics[index] : null;
		if (onClickAction != null)
		{
			onClickAction(relic);
		}
	}

  public void SelectRelic(RelicInstance r)
  {
    for (int i = 0; i < items.Length && i < relics.Length; ++i)
    {
      // Empty slots never appear selected, even when r is null.
      items[i].selectedSprite.SetActive(relics[i] != null && relics[i] == r);
    }
  }
}
