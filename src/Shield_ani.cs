/*
 * Every frame, scrolls two shield textures on this object's material at speeds set per axis, with
 * the second texture moving twice as fast.
 */
using UnityEngine;

using System;

[Serializable]
public partial class Shield_ani : MonoBehaviour
{
	public float scrollX;
	public float scrollY;

	public Shield_ani ()
	{
		this.scrollX = 5.0f;
		this.scrollY = 5.0f;
	}
	
	public virtual void  Update ()
	{
		var rys = Time.time;
		var rzs = Time.time;
		this.renderer.material.SetTextureOffset ("_ShieldTexture", new Vector2 (rys * this.scrollX, rzs * this.scrollY));
		// At Time.time 2 with the default speeds, the offset here is (20, 20), while the first
		// texture's offset is (10, 10).
		this.renderer.material.SetTextureOffset ("_ShieldTex2", new Vector2 (rys * this.scrollX, rzs * this.scrollY) * 2);
	}
	
	public virtual void  Main ()
	{
	}
	
}
