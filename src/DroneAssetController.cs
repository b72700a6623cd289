/*
 * Replaces animation playback for a drone. Attack and death complete synchronously: the event
 * callback runs if present, then the finished callback runs with true. Any other id does nothing,
 * and its callbacks are never invoked. forceAnimation only produces an error log.
 */
using System;

public class DroneAssetController : Character3DAssetController
{
    public override void PlayAnimation(AnimationId animationId, Action<bool> animationFinishedCb, SWAnimationEvent eventInfo, float maxDuration, bool forceAnimation)
    {
        if (forceAnimation)
            Log.Error("forceAnimation not suported... " + gameObject.PathName());

        if (animationId == AnimationId.attack)
        {
            if( eventInfo != null && eventInfo.cb != null )
			{
				eventInfo.cb();
			}
            
            if(animationFinishedCb != null)
                animationFinishedCb(true);
            return;
        }
        else if (animationId == AnimationId.death)
        {
			if( eventInfo != null && eventInfo.cb != null )
			{
				eventInfo.cb();
			}
			
			if(animationFinishedCb != null)
                animationFinishedCb(true);
            return;
        }
    }
}
