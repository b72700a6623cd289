#if (UNITY_3_5 || UNITY_3_4)
#define nnDotNet35
#define nnDotNetAll
#elif (UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_4 || UNITY_4_5 || UNITY_4_6 || UNITY_4_7 || UNITY_5)
#define nnDotNet40
#define nnDotNetAll
#endif

using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;



public partial class ClientDataModel : TAbstractBase, TBase
{
  [System.Serializable]
  public struct Isset {
    public bool promotionsDM;
    public bool eventsDM;
    public bool boardsDM;
    public bool challengesDM;
    public bool eventScreensDM;
    public bool lockedTowerSpotsChallengeTypesDM;
    public bool initialScrapsChallengeTypesDM;
    public bool allowedTowersChallengeTypesDM;
    public bool defensePointsChallengeTypesDM;
    public bool noHeroesChallengeTypesDM;
    public bool noConsumablesChallengeTypesDM;
    public bool eventDaysDM;
    public bool eventSpecialWavesDM;
    public bool eventControlVarsDM;
    public bool eventRewardSetDM;
    public bool rewardsGeneralConfigDM;
    public bool generalAssetsDM;
    public bool preBuiltEntitiesDM;
    public bool planetaryStarsAchievementDM;
    public bool eventPointsRewardDM;
    public bool eventDayBracketRewardsDM;
    public bool howToPlayFirstTimeHelpPagesDM;
    public bool eventUILocalizationsDM;
    public bool bracketPromotionsDM;
    public bool eventGroupMakingDM;
    public bool arenasDM;
    public bool eliteEPMultiplierDM;
    public bool arenaEventsDM;
    public bool arenaEventDaysDM;
    public bool arenaControlVarsDM;
    public bool towerSetupsDM;
    public bool arenaEnemyEventPointsDM;
    public bool eventPointsBoostDM;
    public bool arenaTop100RewardsDM;
    public bool arenaWaveConfigsDM;
    public bool arenaEnemyGroupsDM;
    public bool arenaEnemyGroupModifiersDM;
    public bool arenaEnemyFrenzyPointsDM;
    public bool arenaPowerUpsDM;
    public bool arenaLocalizationsDM;
    public bool scenarioFeaturesConfigsDM;
    public bool eventArenaSpecialWavesDM;
    public bool arenaEventScreensDM;
    public bool entitiesMovementSpeedModsDM;
    public bool arenaRewardSetDM;
    public bool arenaPointsRewardDM;
    public bool arenaDayBracketRewardsDM;
    public bool arenaRouletteRewardSetsDM;
  }

  private static string GetLotRewardSetId(ClientGachaLotDM lot) {
    return lot.rewardSetId;
  }

  private sealed class LotKeyMatcher {
    internal GachaDM gacha;
    public LotKeyMatcher() {
    }

    internal bool MatchesLot(ClientGachaLotDM lot) {
      return lot.key == gacha.lotKey;
    }
  }
}
