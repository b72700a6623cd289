/*
 * Moves its object with W, A, S and D at 5 units per second scaled by frame time. Opposite keys
 * held together cancel out, and two adjacent keys combine to about 7.07 units per second.
 */
using UnityEngine;

public class Mover : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKey(KeyCode.W) )
		{
			this.transform.position = this.transform.position + Vector3.up * 5 * Time.deltaTime;
		}
		
		if( Input.GetKey(KeyCode.S) )
		{
			this.transform.position = this.transform.position - Vector3.up * 5 * Time.deltaTime;
		}
		
		if( Input.GetKey(KeyCode.D) )
		{
			this.transform.position = this.transform.position + Vector3.right * 5 * Time.deltaTime;
		}
		
		if( Input.GetKey(KeyCode.A) )
		{
			this.transform.position = this.transform.position - Vector3.right * 5 * Time.deltaTime;
		}
	}
}
