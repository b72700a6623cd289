/*
 * Fires the skill every cooldown seconds of MiniGameRealTime, with the cooldown read from the
 * first trigger amount.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public sealed class TimeBasedTriggerSkillComponent : TriggerSkillComponent
{
    private float timePassed = 0;
    private float cooldown { get{return skill.datamodel.trigger.amountDMs[0].value;} }

    public void Update()
    {
        timePassed += Singleton<MiniGameRealTime>.instance.deltaTime;
        if (timePassed >= cooldown)
        {
            // Resetting to zero drops any overshoot: with a cooldown of 3 and 0.7-second frames,
            // it fires at 3.5 and the extra 0.5 is lost. The reset also happens when Trigger
            // declines.
            timePassed = 0;
            Trigger();
        }
    }
}
