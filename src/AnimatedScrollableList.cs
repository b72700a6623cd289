/*
 * Scrolls a ScrollableList to an item's slot, either by jumping there or by a 0.4 second
 * sine-eased HOTween of localPosition. Afterwards it can hand the caller the item transform that
 * sits at that slot. GoGetListItem turns an index into a coordinate, GotoPositionAnimated drives
 * the tween, and GetTransformFromPosition finds the matching instance.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using BridaFen.Common.Singleton;
using LitJson;
using System;

public class AnimatedScrollableList : ScrollableList
{
    public void GoGetListItem(int listItemIndex, bool animated = false, Action<Transform> cb = null)
    {
        // Slot centre along the scroll axis: index 2 with listItemSize 100 gives -200 - 50 = -250,
        // and horizontal lists flip it to 250.
        var y = (-1.0f * listItemIndex  * listItemSize) - (listItemSize/2.0f);

        if (orientation == ScrollableList.Orientation.Horizontal)
        {
            y = -y;
        }

        if (animated)
        {
            GotoPositionAnimated(y, cb);
        }
        else
        {
            GotoPosition(y);
            if (cb != null)
            {
                cb(GetTransformFromPosition(y));
            }
        }
    }

    public void GotoPositionAnimated(float y, Action<Transform> cb)
    {
        // Momentum and any SpringPosition are stopped so they don't move the transform while the
        // tween runs.
        mMomentum = Vector2.zero;
		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;

        Vector3 position;
        if (_orientation == Orientation.Vertical)
        {
            position = CalculateConstrainedPos(new Vector3(transform.localPosition.x, y, transform.localPosition.z));
        }
        else
        {
            position = CalculateConstrainedPos(new Vector3(y, transform.localPosition.y, transform.localPosition.z));
        }

        HOTween.To(transform, .4f, new TweenParms().Prop("localPosition", position)
            .Ease(EaseType.EaseOutSine)
            .OnComplete(()=>{
                if(cb != null)
                {
                    // Looks up the item by the requested y, not by the constrained position the
                    // tween reached.
                    cb(GetTransformFromPosition(y));
                }
            }
        ));

    }

    private Transform GetTransformFromPosition(float position)
    {
        var instances = GetListItemInstances();
        foreach(Transform instance in instances)
        {
            // An exact float match on the scroll axis is required; the first match wins, and null
            // comes back when no item lines up.
            if (orientation == Orientation.Horizontal && instance.localPosition.x == position)
            {
                return instance;
            }
            else if (orientation == Orientation.Vertical && instance.localPosition.y == position)
            {
                return instance;
            }
        }
        return null;
    }
}
