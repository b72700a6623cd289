/*
 * Previews an enemy through a second camera whose viewport tracks two world-space markers as seen
 * by the scene camera. ChangeAsset destroys the previous prefabs, loads enemyCollectionAmount
 * copies one after another, places the camera from the first copy and starts the run animation.
 * Update then repeats the camera placement and viewport each frame once any copy has loaded, and
 * ChangeAnimation steps through animations on taps until a final death animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterPreviewer : MonoBehaviour
{
	public Camera characterCamera;
	public Camera sceneCamera;
	public Transform cameraLimitBottomLeft;
	public Transform cameraLimitTopRight;
	public Transform characterTransform;
	public List<PrefabProxy> prefabProxyList;
	private EnemyDM enemyDM;
	private int currentAnimationIndex;
	private List<BaseAssetController.AnimationId> animationLoopList;
	private float orthographicSize;
	private int tapCounter;
	[NonSerialized] public bool shouldReactToTap = true;

	private void Awake()
	{
		animationLoopList = new List<BaseAssetController.AnimationId>
		                    {
			                    BaseAssetController.AnimationId.idle,
			                    BaseAssetController.AnimationId.attack, 
			                    BaseAssetController.AnimationId.run
		                    };
		// Caches the starting size so SetCharacterTransform divides the original each frame
		// instead of compounding: size 5 with scale 2 stays 2.5.
		orthographicSize = characterCamera.orthographicSize;
		if ( gameObject.transform.parent != null ) {
			// Gives this object and all its children the parent's layer.
			gameObject.SetLayerOnAllRecursive( gameObject.transform.parent.gameObject.layer );
		}
	}

	private void Start () {
		characterCamera.depth = sceneCamera.depth;
	}

	private void Update()
	{
		if (enemyDM == null)
		{
			return;
		}

		if ( PrefabConfigured() == 0 ) return;
		SetCharacterTransform();
		SetCharacterCameraRect();
	}

	/// <summary>
	/// Counts loaded prefabs among the first enemyCollectionAmount proxies, so prefabProxyList must
	/// hold at least that many entries.
	/// </summary>
	private int PrefabConfigured () {
		var prefabCounter = 0;
		for ( var i = 0; i < enemyDM.enemyCollectionAmount; i++ )
		{
			if ( prefabProxyList[ i ].Prefab != null )
			{
				prefabCounter++;
			}
		}

		return prefabCounter;
	}

	/// <summary>
	/// Viewport coordinates run 0 to 1: corners seen at (0.1, 0.2) and (0.6, 0.9) give a rect at x
	/// 0.1, y 0.2, width 0.5, height 0.7.
	/// </summary>
	public void SetCharacterCameraRect()
	{
		var cameraBoundsLBPosition = sceneCamera.WorldToViewportPoint(cameraLimitBottomLeft.position);
		var cameraBoundsRTPosition = sceneCamera.WorldToViewportPoint(cameraLimitTopRight.position);

		characterCamera.rect = Rect.MinMaxRect(cameraBoundsLBPosition.x, cameraBoundsLBPosition.y,
		                                       cameraBoundsRTPosition.x, cameraBoundsRTPosition.y
		                       );
	}
	
	private void SetCharacterTransform()
	{
		// Only the first proxy drives camera placement.
		if ( prefabProxyList[ 0 ].Prefab == null ) return;

		var character = prefabProxyList[ 0 ].Prefab.GetComponentInChildren<Character3DAssetController>();
		if ( character == null ) return;

		var middleVector = Vector3.up.normalized;
		var distanceFromGround = character.distanceFromGround + character.entityRadius;
		// Straight up from the parent: distance 1 and radius 0.5 give local position (0, 1.5, 0).
		characterCamera.transform.localPosition = middleVector * distanceFromGround;
		characterCamera.orthographicSize = orthographicSize / character.enemyCollectionScale;
	}

	public IEnumerator ChangeAsset( EnemyDM _enemyDM )
	{
		enemyDM = _enemyDM;
		// Restarts the tap sequence for the new enemy.
		tapCounter = 0;
		currentAnimationIndex = 0;
		for( var i = 0; i < prefabProxyList.Count; i++)
		{
			if( prefabProxyList[ i ].Prefab != null )
			{
				Destroy( prefabProxyList[ i ].Prefab );
			}
		}

		for ( var i = 0; i < _enemyDM.enemyCollectionAmount; i++ )
		{
			// Loads run one after another, each finishing before the next starts.
			yield return StartCoroutine(prefabProxyList[i].ChangeAssetCoroutine(_enemyDM.assetName, _enemyDM.bundleId));
		}
		if( PrefabConfigured() == 0 ) yield break;
		SetCharacterTransform();
		PlayAnimation(BaseAssetController.AnimationId.run);
	}

	private void PlayAnimation(BaseAssetController.AnimationId animationId)
	{
		for (var i = 0; i < enemyDM.enemyCollectionAmount; i++)
		{
			var characterPrefab = prefabProxyList[i].GetComponentInChildren<Character3DAssetController>();
			if ( characterPrefab == null ) continue;
			
			characterPrefab.PlayAnimation(animationId, null, null, float.MaxValue, false);
		}
	}

	/// <summary>
	/// Taps 1 to 10 cycle idle, attack, run; tap 11 (tapCounter 10) plays death, and later taps
	/// return before the counter moves, so nothing plays until ChangeAsset resets it.
	/// </summary>
	public void ChangeAnimation()
	{
		if ( enemyDM == null )
		{
			return;
		}

		if (animationLoopList != null)
		{
			currentAnimationIndex = tapCounter % animationLoopList.Count;
			if (tapCounter == 10)
			{
				PlayAnimation(BaseAssetController.AnimationId.death);
			}
			else if( tapCounter > 10 )
			{
				return;
			}
			else
			{
				PlayAnimation(animationLoopList[currentAnimationIndex]);
			}
				
			tapCounter++;
			if (currentAnimationIndex == animationLoopList.Count - 1)
			{
				currentAnimationIndex = 0;
			}
		}
	}
}
