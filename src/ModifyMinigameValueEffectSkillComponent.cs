/*
 * Applies the skill's amount transformation to a mini-game value picked by the scope type: coins,
 * lives in escape missions, or arena time left. ExcecuteScopeType reads the current value,
 * transforms it, writes it back and then reports completion; ExcecuteScopeValue only transforms a
 * value passed by reference.
 */
using UnityEngine;

public sealed class ModifyMinigameValueEffectSkillComponent : EffectSkillComponent {

    public override void ExcecuteScopeValue(ref float value) {
        value = TransformValueUsingAmounts(value);
    }
    public override void ExcecuteScopeType() {
        int value = GetActualValueByType();
        value = TransformValueUsingAmounts(value);
        SetActualValueByType(value);
        NotifyExecutionCompleted();
    }

    /// <summary>
    /// Types not handled, and lives outside escape missions, read as 0.
    /// </summary>
    private int GetActualValueByType() {
        int result = 0;
        switch (skill.datamodel.scope.skillScopeType) {
            case SkillScopeType.MINIGAME_VALUE_CREDITS:
                result = Wallet.instance.coins;
            break;
            case SkillScopeType.MINIGAME_VALUE_LIVES:
                if (MiniGameManager.instance.missionDM.missionType == MissionType.ESCAPE) {
                    result = (MiniGameManager.instance.ruleBook as EscapeRuleBook).currentLives;
                }
                break;
            case SkillScopeType.MINIGAME_VALUE_ARENA_TIMER:
                result = EventArenaTimerController.instance.arenaTimeLeft;
                break;
             default: {
                Log.Error("ERROR: TYPE:{0} IS NOT IMPLEMENTED!", skill.datamodel.scope.skillScopeType);
             } break;
        }
        return result;
    }

    private void SetActualValueByType(int value) {
        switch (skill.datamodel.scope.skillScopeType) {
            case SkillScopeType.MINIGAME_VALUE_CREDITS:
                // Coins are set by depositing the difference, e.g. 100 changed to 150 deposits 50,
                // and a lower value deposits a negative amount.
                Wallet.instance.Deposit(value - Wallet.instance.coins);
            	break;
            case SkillScopeType.MINIGAME_VALUE_LIVES:
                if (MiniGameManager.instance.missionDM.missionType == MissionType.ESCAPE) {
                    EscapeRuleBook e = MiniGameManager.instance.ruleBook as EscapeRuleBook;
                    e.SetLives(value);
                }
                break;
            case SkillScopeType.MINIGAME_VALUE_ARENA_TIMER:
                // The timer is read in any mission but written only during an arena event, by
                // adding the difference in seconds.
                if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA)) {
                    EventArenaTimerController.instance.AddSecondsToTimer(value - EventArenaTimerController.instance.arenaTimeLeft);
                }
                break;
            default: {
                Log.Error("ERROR: TYPE:{0} IS NOT IMPLEMENTED!", skill.datamodel.scope.skillScopeType);
            } break;
        }
    }
}
