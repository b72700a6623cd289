using UnityEngine;

/// <summary>
/// Insets for local content padding on device screen.
/// </summary>
[System.Serializable()]
public class UniWebViewEdgeInsets
{
	/// <summary>
	/// The padding from top edge of screen to content.
	/// </summary>
	public int top;
	
	/// <summary>
	/// The padding from left edge of screen to content.
	/// </summary>
	public int left;
	
	/// <summary>
	/// The padding from bottom edge of screen to content.
	/// </summary>
	public int bottom;
	
	/// <summary>
	/// The padding from right edge of screen to content.
	/// </summary>
	public int right;

	/// <summary>
	/// Construct a new UniWebViewEdgeInsets with initial value.
	/// </summary>
	/// <param name="aTop">Top.</param>
	/// <param name="aLeft">Left.</param>
	/// <param name="aBottom">Bottom.</param>
	/// <param name="aRight">Right.</param>
	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight){
		this.top = aTop;
		this.left = aLeft;
		this.bottom = aBottom;
		this.right = aRight;
	}
	
	/// <summary>
	/// Sums the four sides; equal insets always share a hash because Equals compares all four.
	/// </summary>
	public override int GetHashCode ()
	{
		return (top + left + bottom + right).GetHashCode ();
	}
	
	public override bool Equals (object obj)
	{
		// Requires the exact same runtime type, so a subclass instance never equals a base
		// instance with the same sides.
		if (obj == null || this.GetType() != obj.GetType())
		{
			return false;
		}
		
		UniWebViewEdgeInsets temp = (UniWebViewEdgeInsets)obj; 
		return top == temp.top && left == temp.left && bottom == temp.bottom && right == temp.right; 
	}

	/// <summary>
	/// The equal operator ==.
	/// </summary>
	/// <param name="inset1">Insets 1.</param>
	/// <param name="inset2">Insets 2.</param>
	public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2){
		// ReferenceEquals avoids calling this operator again; two nulls are equal, null and
		// non-null are not.
		if (ReferenceEquals(inset1, null)) {
			return ReferenceEquals(inset2, null);
		}
		return inset1.Equals(inset2);
	}

	public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2){
		// Defined through == so the two operators never disagree.
		return !(inset1 == inset2);
	}
}
