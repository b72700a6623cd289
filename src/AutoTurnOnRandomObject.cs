/*
 * On each enable, activates one object from the array chosen at random and deactivates the others;
 * a null or empty array does nothing.
 */
using UnityEngine;

public class AutoTurnOnRandomObject : MonoBehaviour 
{
	public GameObject[] objects;

	void OnEnable()
	{
		if( this.objects == null || this.objects.Length == 0 )
			return;

		int randomIndex = Random.Range( 0, this.objects.Length );
		for(int i0=0; i0<this.objects.Length;i0++)
		{
			this.objects[i0].SetActive( i0 == randomIndex );
		}
	}
}
