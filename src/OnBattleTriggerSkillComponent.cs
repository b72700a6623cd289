/*
 * Fires a skill during combat from per-frame checks. Update counts time since the last cast and
 * time spent under attack. While the owner has attackers, the cooldown has passed and the
 * execution count is within the cap, it casts when any of three tests holds: enough attackers,
 * long enough engaged, or low enough hp. Trigger amounts are read by index: cap, cooldown, engaged
 * seconds, attacker threshold, hp threshold.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public sealed class OnBattleTriggerSkillComponent : TriggerSkillComponent
{
    private float timePassed = 0;
    private float timeEngaged = 0;
    private int skillExecutions = 0;
    private CharacterEntity character;
    private float attackers;

    private float maxSkillAmount { get{ return skill.datamodel.trigger.amountDMs[0].value; } }
    private float cooldown { get{ return skill.datamodel.trigger.amountDMs[1].value; } }
    private float engagedSecs { get{ return skill.datamodel.trigger.amountDMs[2].value; } }
    private float thresholdAtackers { get{ return skill.datamodel.trigger.amountDMs[3].value; } }
    private float _thresholdHp;
    private float thresholdHp
    {
        get
        {
            // A computed threshold is cached, but a result of zero is not, so a zero threshold is
            // recomputed on each read.
            if(_thresholdHp != 0)
                return _thresholdHp;
            
            var amountDM = skill.datamodel.trigger.amountDMs[4];
            if(amountDM.amountType == AmountType.QUANTITY)
                _thresholdHp = amountDM.value;
            else if(amountDM.amountType == AmountType.PERCENTAGE)
                _thresholdHp = amountDM.value * character.maxHp;

            return _thresholdHp;
        }
    }

    public override void Init()
    {
        base.Init();     

        // Owners that are not characters leave character null, so each Update logs an error and
        // returns.
        if(!(skill.interacterEntity is CharacterEntity))
            return;

        character = skill.interacterEntity as CharacterEntity;

        //Initialize so it can cast right away
        timePassed = cooldown;
    }

    public void Update()
    {
        if(character == null)
        {
            Log.Error("OnBattleTriggerSkillComponent.Update characters is null");
            return;
        }   

        // A dead owner freezes both timers.
        if(character.deadFlag)
            return;

        timePassed += Singleton<MiniGameRealTime>.instance.deltaTime;

        attackers = character.attackerCharacters.Count;

        // Engagement time resets as soon as no one is attacking, so it measures one continuous
        // stretch under attack.
        if( attackers < 1 )
            timeEngaged = 0;
        else
            timeEngaged += Singleton<MiniGameRealTime>.instance.deltaTime; 

        if(attackers > 0 && timePassed >= cooldown && skillExecutions <= maxSkillAmount)
        {
            // A threshold of zero or less disables its test. The tests are tried in this order,
            // and any one passing casts once.
            if(thresholdAtackers > 0 && attackers >= thresholdAtackers)
                TriggerSkill();
            else if(timeEngaged > 0 && timeEngaged > engagedSecs)
                TriggerSkill();
            else if(thresholdHp > 0 && character.currentHp <= thresholdHp)
                TriggerSkill();
        }           
    }

    private void TriggerSkill()
    {
        Log.Debug("--> TRIGGER ON BATTLE SKILL! Times:" + skillExecutions 
                                                     + ", timePassed:" + timePassed
                                                     + ", timeEngaged:" + timeEngaged 
                                                     + ", thresholdAtackers:" + attackers 
                                                     + ", currentHp:" + character.currentHp);
        // Both timers restart on every cast, even if Trigger then declines because the owner is
        // silenced.
        skillExecutions++;        
        timePassed = 0;
        timeEngaged = 0;
        Trigger();
    }
}
