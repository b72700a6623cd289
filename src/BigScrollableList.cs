/*
 * Recycles an item by moving it to recycleOffset on the cross axis (y for horizontal lists, x for
 * vertical), keeping its other coordinates, then queueing it in reuseInstances.
 */
using UnityEngine;

public class BigScrollableList : ScrollableList
{
    public float recycleOffset = 800.0f;

    protected override void RecycleListItem(Transform listItemIndex)
    {
        var x = listItemIndex.localPosition.x;
        var y = listItemIndex.localPosition.y;

        if (orientation == Orientation.Horizontal)
        {
            y = recycleOffset;
        }
        else
        {
            x = recycleOffset;
        }

        listItemIndex.localPosition = new Vector3(x, y, listItemIndex.localPosition.z);

        this.reuseInstances.Enqueue(listItemIndex);
    }

}
