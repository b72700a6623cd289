/*
 * Contract for tappable buildings that occupy a BuildableSpot and expose it.
 */
using UnityEngine;

public interface IBuilding 
{
	BuildableSpot occupiedSpot{ get; }
	void OccupySpot(BuildableSpot spot);
	void OnTap();
	void OnUnTap();
}
