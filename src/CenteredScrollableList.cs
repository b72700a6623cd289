/*
 * Snaps a ScrollableList so that one item index, targetIndex, sits at the list's rest position,
 * and fires pageChanged whenever that index is set. When a press is released, the code reads the
 * current offset and momentum and picks a new target. ConstrainToBounds then moves the transform
 * there, either immediately or with a SpringPosition. Start, ReloadData and SetListLength reassign
 * targetIndex so its clamp reflects the current list length before snapping.
 */
using UnityEngine;

public class CenteredScrollableList : ScrollableList
{

    public int offset;

    public float traslation = 0.5f;

    public float momentumMultiplier = 10;

    private int _targetIndex;
    
    int selectedIndex = -10;

    int CalculateOffset()
    {
        // Margin kept from each end, capped at half the list: offset 3 with 4 items gives 2.
        return Mathf.Min(offset, listLength / 2); 
    }

    protected int targetIndex
    {
        get
        {
            return _targetIndex;
        }
        set
        {
            // Clamps into [margin, listLength-1-margin], so offset 1 with 10 items keeps the
            // target within 1..8. pageChanged fires on every assignment, even when the value is
            // unchanged.
            _targetIndex = Mathf.Clamp(value, 0 + CalculateOffset(), listLength - 1 - CalculateOffset());
            if (this.pageChanged != null)
            {
                pageChanged(this._targetIndex);
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        targetIndex = _targetIndex;
		ConstrainToBounds(true);
    }

    public delegate void PageChangedHandler(int pageIndex);
    public event PageChangedHandler pageChanged;

    public override void GotoListItem(int row, bool animated = false)
    {
        base.GotoListItem(row, animated);
        targetIndex = row;
    }

    public override void ReloadData(int listLength)
    {
        base.ReloadData(listLength);
        targetIndex = _targetIndex;
        ConstrainToBounds(true);
    }

    public override void SetListLength(int length)
    {
        base.SetListLength(length);
        targetIndex = _targetIndex;
        ConstrainToBounds(true);
    }

    public override void Press(bool isPressed)
    {
        base.Press(isPressed);

        float currentIndex = 0;
        if (orientation == Orientation.Vertical)
        {
            // This is a scroll offset, not an index: y = -250 with listItemSize 100 and traslation
            // 0.5 gives 250 - 50 = 200, which AfterPress divides into index 2.
            currentIndex = -1.0f * transform.localPosition.y - listItemSize * traslation; //Ios work around
        }
        else
        {
            currentIndex = transform.localPosition.x - listItemSize * traslation; //Ios work around
        }


        if (isPressed == false)
        {
            Vector2 flatMotion = orientation == Orientation.Vertical ? Vector2.right : Vector2.up; // x-axis for vertical, y-axis for horizontal
            Vector2 verticalMotion = orientation == Orientation.Vertical ? Vector2.up : Vector2.right; // y-axis for vertical, x-axis for horizontal

            Vector2 selectionVelocity = mMomentum;
            selectionVelocity.Scale(verticalMotion);
            
            Vector2 flatVelocity = mMomentum;
            flatVelocity.Scale(flatMotion);

            // if we are swiping turn swiping into momentum, 
            // we always ease the newly created momentum
            if(selectionVelocity.magnitude > 8.0f)
            {
                // Fast swipes along the scroll axis are replaced by a unit vector scaled by
                // momentumMultiplier, so (0, 20) becomes (0, 10) with the default 10; the
                // cross-axis part is kept.
                this.mMomentum = flatVelocity + (selectionVelocity.normalized * momentumMultiplier);
            }

            AfterPress(currentIndex);
            currentMomentum.Normalize();
        }
    }
        
    protected virtual void AfterPress(float pos)
    {
        //this might be improperly normalized.
        var velocity = orientation == Orientation.Vertical ? mMomentum.y : -mMomentum.x;
        // Momentum shifts the target against the offset: pos 200, velocity 10 and multiplier 10
        // give round(100/100) = 1. Both assignments go through the setter, so pageChanged fires
        // twice and the setter's margin clamp still applies.
        targetIndex = Mathf.RoundToInt((pos - velocity * momentumMultiplier) / listItemSize);
        targetIndex = Mathf.Clamp(targetIndex, 0, this.listLength - 1);
    }


    public override bool ConstrainToBounds(bool immediate)
    {
        var constrained = transform.localPosition;
        if (orientation == Orientation.Vertical)
        {
			// Rest position for the target: index 2, traslation 0.5 and size 100 put y at -250,
			// while horizontal lists use +250 on x.
			constrained.y = -1 * (targetIndex + traslation) * listItemSize;
        }
        else
        {
			constrained.x = (targetIndex + traslation) * listItemSize;
        }

        
        if (immediate)
        {
            transform.localPosition = constrained;
        }
        else
        {
            var spring = SpringPosition.Begin(gameObject, constrained, 15);
            spring.ignoreTimeScale = true;
        }

        return true;
    }

    public void SetPage(int index)
    {
        targetIndex = index;

        // Uses a fixed 0.5 whatever the traslation setting, and writes the axis of the orientation.
        float constrained = -1 * (targetIndex + 0.5f) * listItemSize;

        if (orientation == Orientation.Vertical)
            transform.localPosition = new Vector3(transform.localPosition.x, constrained, transform.localPosition.z);
        else
            transform.localPosition = new Vector3(-constrained, transform.localPosition.y, transform.localPosition.z);
    }

    public int GetPage()
    {
        float pos = orientation == Orientation.Vertical ? -transform.localPosition.y : transform.localPosition.x;
        // Inverse of the ConstrainToBounds formula: y -250 with size 100 and traslation 0.5 gives
        // round(3.0) - 1 = 2.
        return Mathf.RoundToInt(pos / listItemSize + traslation) - 1;
    }    

    public bool IsReadyCenterPosition()
    {
        if(mPressed)
            return false;
        
        var pageIndex = GetPage();
        // Reports true once per newly reached page, while not pressed and within 0..listLength-1.
        // The initial selectedIndex of -10 matches no page, so the first valid page counts as new.
        if(selectedIndex != pageIndex && pageIndex >= 0 && pageIndex <= listLength - 1)
        {
            selectedIndex = GetPage();      
            return true;
        }

        return false;
    }

}
