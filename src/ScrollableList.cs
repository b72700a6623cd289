using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A scrollable list of items with virtualized memory use.
///
/// This class represents a scrollable list.
/// It instantiate as many items as need.
/// It recycles GameObject, to avoid expensive instantiations.
///
/// This is a prefab list of items fixed corresponding to the top or bottom of the camera view.
/// When the camera is on the top or bottom of the list there is no way to display items in camera view.
/// </summary>
public class ScrollableList : UIDraggableCamera
{	
	/// <summary>
	/// Orientation
	/// </summary>
	public enum Orientation
	{
		Vertical,
		Horizontal
	}

	[Tooltip("Parent for items in list [List Item Prefab]")]
	
	public Transform 		listContainer;
	public Transform		listItemPrefab;

	[Tooltip("Marker that indicates that there is more content if you scroll to the start of the list")]
	public GameObject 		startMarker;
	[Tooltip("Marker that indicates that there is more content if you scroll to the end of the list")]
	public GameObject 		endMarker;
	
	/// <summary>
	/// Instances currently shown, in list order: element 0 holds index listItemFirstIndex and the
	/// last holds listItemLastIndex - 1.
	/// </summary>
	protected List<Transform> 	listItemInstances	= new List<Transform>();
	/// <summary>
	/// Parked instances waiting to be reused by AddInstance instead of being instantiated again.
	/// </summary>
	protected Queue<Transform>	reuseInstances		= new Queue<Transform>();

	/// <summary>
	/// Half-open range [first, last) of list indices that currently have an instance.
	/// </summary>
	protected int 				listItemFirstIndex;
	protected int				listItemLastIndex;
	protected Action<Transform, int> configureInstance;	
	protected int				listLength;				// One based
	
	public Orientation _orientation;
	
	public float listItemSize 			= 1F; 			// What's the height of scroll [0 0 1 100] the item prefab?	
	public float borderTolerance 		= 0.1f;
	
	/// <summary>
	/// NaN means no repositioning is pending; any other value is replayed by LateUpdate.
	/// </summary>
	protected float requestedPosition 	= float.NaN;
	protected float topOffset;	
	/// <summary>
	/// Counts LateUpdate calls since the last GotoPosition; the pending position is applied when it
	/// reaches 2.
	/// </summary>
	protected int firstFrame;					// Used for delaying forced initialization of list position

	public int length
	{
		get { return listLength; }		
	}

	public Orientation orientation
	{
		get { return _orientation; }		
	}
		
	protected override void Awake()
	{
		base.Awake();

		// Limits dragging to the scroll axis only.
		scale = orientation == Orientation.Vertical ? Vector2.up : Vector2.right;
		
		if (listContainer == null) listContainer = this.transform.parent;		// Use by default the parent to contain aditional list items
	}

	// Internal debug method
	protected void Log(string format, params object[] args) {
	}
	
	public virtual void SetListLength(int length) {
		listLength = length;
	}
	
	/// <summary>
	/// Sets the size of the list item.
	/// </summary>
	/// <param name="size"> Size </param>
	public void SetListItemSize(float size) {
		listItemSize = size;		
	}

	/// <summary>
	/// Sets the configure instance delegate.
	/// </summary>
	/// Delegate to configure the list item prefab with the concrete parameters
	/// of the element to show with the item.
	/// <param name="configure"> Configure. </param>
	public void SetConfigureInstanceDelegate(Action<Transform, int> configure) {
		configureInstance = configure;
	}
	
	/// <summary>
	/// Sets the top offset.
	/// </summary>
	/// Offset between the top list item and the top of the scroll.
	/// <param name="offset"> Offset. </param>
	public void SetTopOffset(float offset) {
		topOffset = offset;		
	}
	
	/// <summary>
	/// Gets the list item instances.
	/// </summary>
	/// <returns> The list item instances. </returns>
	public List<Transform> GetListItemInstances() {
		return listItemInstances;
	}

	/// <summary>
	/// Gotos the top item of the list. 
	/// </summary>
	public void GotoTop() {
		GotoListItem(-1);
	}
		
	/// <summary>
	/// Centres the item in the view: with listItemSize 100, index 3 gives -350 vertically and 350
	/// horizontally, matching the item placement in AddInstance.
	/// </summary>
	public virtual void GotoListItem(int listItemIndex, bool animated = false) {		
		float listposition = - listItemIndex * listItemSize - listItemSize / 2.0f;

		if (orientation == Orientation.Horizontal) {
			listposition = -listposition;
		}

		if (animated) 
		{
			GotoPositionAnimated(listposition);
		} 
		else {
			GotoPosition(listposition);
		}		
	}

	/// <summary>
	/// Only tweens the camera; instances are created or recycled by LateUpdate as the position
	/// changes, not reset as in GotoPosition.
	/// </summary>
	public void GotoPositionAnimated(float y)
	{
		
		mMomentum = Vector2.zero;
		
		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) 
		{			
			sp.enabled = false;
		}
		
		Vector3 constrainedPos;
		if (_orientation == Orientation.Vertical)
		{		
			constrainedPos = CalculateConstrainedPos(new Vector3(transform.localPosition.x, y, transform.localPosition.z));
		}
		else
		{
			constrainedPos = CalculateConstrainedPos(new Vector3(y, transform.localPosition.y, transform.localPosition.z));
		}
		
		HOTween.To(transform, .4f, new TweenParms().Prop("localPosition", constrainedPos).Ease(EaseType.EaseOutSine));
	}
	
	/// <summary>
	/// Calculates the position for a listitem index.
	/// </summary>
	/// It considers the size of the item, topOffset and the camera view size.
	/// <param name="targetPosition"> Target position. </param>
	public void GotoPosition(float targetPosition) {

		Log("GotoPosition({0})", targetPosition);

		if (_orientation == Orientation.Vertical)
		{
			transform.localPosition = CalculateConstrainedPos(new Vector3(transform.localPosition.x, targetPosition, transform.localPosition.z));
		}
		else
		{
			transform.localPosition = CalculateConstrainedPos(new Vector3(targetPosition, transform.localPosition.y, transform.localPosition.z));
		}
		
		// Item index nearest the target, clamped to [0, listLength - 1]; an empty list gives 0.
		int listItemIndex = Mathf.RoundToInt(Mathf.Clamp(-targetPosition / listItemSize, 0, Mathf.Max(0, listLength - 1)));
		
		foreach (Transform listItem in listItemInstances)
		{
			RecycleListItem(listItem);
		}
		// A new list is assigned because the recycled instances are now in the reuse queue.
		listItemInstances = new List<Transform>();
		listItemFirstIndex = listItemLastIndex = listItemIndex;
		
		mMomentum = Vector2.zero;

		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) 
		{			
			sp.enabled = false;
		}
		
		// Calling GotoPosition again from LateUpdate sets requestedPosition once more, but it is
		// reset to NaN straight after that call returns.
		requestedPosition = targetPosition;	// We need to delay this action to Late Update so that the
											// rest of widgets have their positions up to date
		firstFrame = 0;
	}

	public float GetPosition()
	{
		if (_orientation == Orientation.Vertical)
		{		
			return transform.localPosition.y;
		}
		else
		{
			return transform.localPosition.x;
		}
	}
			
	public float ViewableSize()
	{
		if (_orientation == Orientation.Vertical)
		{		
			return camera.orthographicSize / transform.lossyScale.y;
		}
		else
		{
			return camera.orthographicSize * camera.aspect /transform.lossyScale.x;
		}
	}
	
	/// <summary>
	/// Clamps the wanted position to the scrollable range; listStart is the upper bound and listEnd
	/// the lower, and listStart wins when they cross.
	/// </summary>
	public virtual Vector3 CalculateConstrainedPos(Vector3 wantedLocalPosition)
	{		
		float camSize = ViewableSize();		
		float scale = (orientation == Orientation.Vertical ? transform.lossyScale.y : transform.lossyScale.x);

		Log("ConstrainToBounds says camSize {0} from orthoSize {1} and scale {2} with {3} list items", camSize, camera.orthographicSize, scale, listLength);
		
		float listEnd, listStart;
		float listInitialPos = listLength * listItemSize;
		if (_orientation == Orientation.Vertical)
		{
			// Half an item of slack at the far end of the vertical list.
			float epsilon = listItemSize * 0.5f; // Avoid some float precision errors			
			listStart = -camSize + topOffset;
			listEnd = camSize - listInitialPos - epsilon;
		}
	    else
		{
			// A horizontal list that fits inside the view is pinned at a single position.
			if ( 2 * camSize >= listInitialPos)
			{
				listStart = listInitialPos / 2.0f;
				listEnd = listInitialPos / 2.0f;
			}
			else
			{
				listStart = -camSize + listInitialPos;
				listEnd = camSize - topOffset;
			}

			
		}
		
		float localPosition = 0;
		if (_orientation == Orientation.Vertical)
		{
			localPosition = wantedLocalPosition.y;
		}
		else
		{
			localPosition = wantedLocalPosition.x;
		}

		if (localPosition < listEnd)
		{
			Log("ConstrainToBounds says pos {0} is < limit {1} (cam {2})", localPosition, listEnd, camSize);
			localPosition = listEnd;
		}
		
		if (localPosition > listStart)
		{
			Log("ConstrainToBounds says pos {0} is > limit {1} (cam {2})", localPosition, listStart, camSize);
			localPosition = listStart;
		}

		Log("Assigned localPosition {0}", localPosition);

		if (_orientation == Orientation.Vertical)
		{
			return new Vector3(wantedLocalPosition.x, localPosition, wantedLocalPosition.z);
		}
		else
		{
			return new Vector3(localPosition, wantedLocalPosition.y, wantedLocalPosition.z);
		}

	}

	protected virtual void RecycleListItem(Transform listItemIndex) {
		float x = listItemIndex.localPosition.x;
		float y = listItemIndex.localPosition.y;
		
		if (orientation == Orientation.Horizontal)
		{
			// Moves the instance 800 units off the scroll axis to hide it instead of deactivating
			// it.
			y = 800;
		}
		else
		{
			x = 800;
		}

		listItemIndex.localPosition = new Vector3(x, y, listItemIndex.localPosition.z);
		reuseInstances.Enqueue(listItemIndex);
	}
		
	/// <summary>
	/// Adds a new list into the scrollable list. Normally you tell number of items
	/// into list to the particular implementation, which adds its aditional elements
	/// around.
	/// </summary>
	/// <param name="listLength">New List length (normally added somewhere).</param>
	public virtual void ReloadData(int listLength) {		

		// Recycle all items
		foreach (Transform listItem in listItemInstances) {
			RecycleListItem(listItem);
		}
		
		this.listLength = listLength;
		listItemInstances.Clear();

		// Reset first list item
		listItemFirstIndex = listItemLastIndex = Mathf.RoundToInt(Mathf.Clamp(-gameObject.transform.localPosition.y / listItemSize, 0, Mathf.Max(0, listLength - 1)));
	}
	
	protected override Vector3 CalculateConstrainOffset()
	{
		// While the camera is not on screen no constraint offset is applied.
		if (!camera.OnScreen())
		{
			return Vector3.zero;
		}
		
		Vector3 constrainedPosition = CalculateConstrainedPos(this.transform.localPosition);
		Vector3 offset = this.transform.localPosition - constrainedPosition;

		// Converts the offset from local to world scale for the base class.
		offset = Vector3.Scale(offset, this.transform.lossyScale);    // Scale in the same dimension of the scroll
		
		return offset;
	}
	
	protected virtual Transform AddInstance(int i) {
		// Instantiate or recicle listitem
		Transform listItemInstance;
		if (reuseInstances.Count > 0) {
			listItemInstance = reuseInstances.Dequeue();
		}
		else {
			// The layer is only set on fresh instances; reused ones already have it.
			listItemInstance = (Instantiate(listItemPrefab) as Transform);

			// Force NGUI layers
			listItemInstance.gameObject.SetLayerOnAllRecursive(gameObject.layer);
		}

		float x = listItemPrefab.localPosition.x;
		float y = listItemPrefab.localPosition.y;

		if (orientation == Orientation.Vertical)
		{
			// Vertical items go downwards from the origin, horizontal ones rightwards, each
			// centred in its slot.
			y = -i * listItemSize - listItemSize / 2.0f;
		}
		else
		{
			x = i * listItemSize + listItemSize / 2.0f;
		}

		// Set to position
		listItemInstance.parent = listContainer;
		listItemInstance.localPosition = new Vector3(x, y, listItemPrefab.localPosition.z);
		listItemInstance.localScale = listItemPrefab.localScale;
	
		// Contents should be draggable.
		foreach (UIDragCamera drag in listItemInstance.GetComponentsInChildren<UIDragCamera>())
		{
			drag.draggableCamera = this;
		}
		// Keeps new instances hidden while the list itself is inactive.
		if (!gameObject.activeSelf)
		{
			listItemInstance.gameObject.SetActive(false);
		}
		
		// Show real data into listitem
		ExecuteConfigureInstance(listItemInstance, i);

		return listItemInstance;
	}
	
	protected virtual void ExecuteConfigureInstance(Transform listItem, int i) {
		if (configureInstance != null) {			
			configureInstance(listItem, i);
		}
	}
	
	public virtual bool IsOnBeginningPosition()
	{
		// A list shorter than twice the view size always counts as being at both ends, so both
		// markers stay hidden.
		if(listLength * listItemSize < ViewableSize() * 2f)
			return true;

		float offset = ViewableSize() + listItemSize * borderTolerance;
		if(orientation == Orientation.Vertical)
		{			
			offset *= -1;
			return GetPosition() >= offset;
		}
		else
		{
			return GetPosition() <= offset;
		}
	}
	
	public virtual bool IsOnEndPosition()
	{
		if(listLength * listItemSize < ViewableSize()*2f)
			return true;

		float distanceToEnd = listLength * listItemSize - ViewableSize() - listItemSize * borderTolerance;
		if(orientation == Orientation.Vertical)
		{		
			distanceToEnd *= -1;
			return GetPosition() <= distanceToEnd;
		}
		else
		{
			return GetPosition() >= distanceToEnd;
		}	
	}

	protected override void Update()
	{
		base.Update();
		
		if(startMarker != null)
			startMarker.SetActive(!IsOnBeginningPosition()); // Show marker only if we can scroll back
		if(endMarker != null)
			endMarker.SetActive(!IsOnEndPosition()); // Show marker only if we can scroll forward
	}

	/// <summary>
	/// - Replacement for 'DoTranslate()' NGUI function. May probably be revised to handle delta on drag
	///   overscroll (that's also responsible for the itmes jumping around)
	/// - Added checks needed for the scrollable items
	/// </summary>
	protected virtual void LateUpdate() {

		// Check for set list position delay completion
		if (!float.IsNaN(requestedPosition))
		{
			firstFrame++;

			Log("LateUpdate({0})", firstFrame);

			// The pending position is applied on the second LateUpdate after the request, because
			// one frame is not enough.
			if (firstFrame == 2) // A frame delay for the initial list repositioning was legitimate, one frame not enough...
			{
				GotoPosition(requestedPosition);
				requestedPosition = float.NaN;
			}
		}

		Vector3 scale = transform.lossyScale;
		Vector3 viewport = new Vector3(camera.orthographicSize * camera.aspect / scale.x, camera.orthographicSize / scale.y, 0);
		if (_orientation == Orientation.Horizontal)
		{
			// Flipped for horizontal lists so that leftTop and rightBottom work with positive item
			// positions.
			viewport *= -1;
		}
		Vector3 leftTop = transform.localPosition - viewport;
		Vector3 rightBottom = transform.localPosition + viewport;
		
		int newListItemFirstIndex, newListItemLastIndex;
		
		if (_orientation == Orientation.Vertical)
		{
			// One extra item beyond each edge is kept; both indices are clamped to [0,
			// listLength].
			newListItemFirstIndex = Mathf.FloorToInt(Mathf.Clamp(-rightBottom.y / listItemSize - 1f, 0, listLength));
			newListItemLastIndex = Mathf.CeilToInt(Mathf.Clamp(-leftTop.y / listItemSize + 1f, 0, listLength));
		}
		else
		{
			newListItemFirstIndex = Mathf.FloorToInt(Mathf.Clamp(rightBottom.x / listItemSize - 1f, 0, listLength));
			newListItemLastIndex = Mathf.CeilToInt(Mathf.Clamp(leftTop.x / listItemSize + 1f, 0, listLength));
		}
		if (newListItemFirstIndex == listItemFirstIndex && newListItemLastIndex == listItemLastIndex)
		{
			return;
		}

		// Recycles from the front first and then the back, always keeping at least one index in
		// the range, before new items are added.
		while (listItemFirstIndex < newListItemFirstIndex && listItemFirstIndex < listItemLastIndex)
		{
			Transform removed = listItemInstances[0];
			RecycleListItem(removed);
			listItemInstances.RemoveAt(0);
			listItemFirstIndex++;
		}
		
		while (listItemLastIndex > newListItemLastIndex && listItemLastIndex > listItemFirstIndex)
		{
			int count = listItemInstances.Count;
			Transform removed = listItemInstances[count - 1];
			RecycleListItem(removed);
			listItemInstances.RemoveAt(count - 1);
			listItemLastIndex--;
		}
		
		// Inserting at 0 keeps listItemInstances ordered by index.
		while (listItemFirstIndex > newListItemFirstIndex)
		{
			listItemFirstIndex--;
			listItemInstances.Insert(0, AddInstance(listItemFirstIndex));
		}
		
		while (listItemLastIndex < newListItemLastIndex)
		{
			listItemInstances.Add(AddInstance(listItemLastIndex));
			listItemLastIndex++;
		}
	}
}
