/*
 * Fills a pre-battle champion card with name, attack, HP, skill and portrait. Extra scrap is the
 * coins times the champion's scrap bonus, rounded up; a product of 15.5 shows as 16.
 */
using UnityEngine;

public class PreBattleChampionController : MonoBehaviour
{
    public UILabel nameLabel;
    public CharacterSelectionSlotSelectedChampionView championSlot;
    public UILabel attackLabel;
    public UILabel hpLabel;
    public UILabel scrapLabel;
    public UILabel skillNameLabel;
    public UILabel skillDescriptionLabel;

    public void Configure(ChampionInstance champion, int coins)
    {
        championSlot.Configure(champion);

        nameLabel.text = champion.championDM.name;

        attackLabel.text = champion.attack.ToString();
        hpLabel.text = champion.hp.ToString();

        int extraCoins = (coins * champion.scrapBonusPercentage).CeilToInt();
        scrapLabel.text = extraCoins.ToString();

        skillNameLabel.text = champion.skillDM.name;
        skillDescriptionLabel.text = champion.skillDM.description;
    }
}
