/*
 * Fills a selected-hero slot from a HeroInstance. Configure starts an asynchronous load of the
 * hero's cropped art into the proxy, then sets the name, level and localized attack type, and
 * toggles the planet and team bonus markers for the given world.
 */
using UnityEngine;

public class CharacterSelectionSlotSelectedHeroView : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel attackTypeLabel;
	public GameObject planetBonus;
	public GameObject teamBonus;
	public PrefabProxy characterProxy;
	
	public void Configure(HeroInstance hero, string worldId) {
		StartCoroutine(characterProxy.ChangeAssetCoroutine(hero.heroDM.croppedMetaGameAsset, hero.heroDM.metaGameBundleId));
		nameLabel.text = hero.heroDM.name;
		levelLabel.SetLocalizationParameters(hero.level);
		attackTypeLabel.text = AppLocalization.instance.Get(hero.heroDM.attackType.ToString());
		planetBonus.SetActive(hero.HasPlanetSynergy(worldId));
		teamBonus.SetActive(hero.HasTeamSynergy());
	}
}
