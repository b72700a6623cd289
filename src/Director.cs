/*
 * Drives the mini-game's orthographic cameras: the main camera and the HP-bar camera share one
 * orthographic size and aspect, and the tripod transform sets their position. Initialize fits a
 * target height to the map and screen, and each zoom level turns that height into an orthographic
 * size. GetCameraFinalPosition clamps every position so the view stays inside the map. Zoom and
 * look-at animations use HOTween and set isAnimating, which delays other zooms and ignores drags.
 * isBlocked, set during the arena pan, ignores drags and drag releases. Drag input keeps a
 * smoothed momentum that glides the camera after release.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;
using System.Linq;

public class Director : DisposableSingleton<Director>
{
	/// <summary>
	/// Upper limit for the world height shown at zoom 1.
	/// </summary>
	public const int MAX_TARGET_HEIGHT = 768;

	public Camera miniGameCamera;
	public Camera miniGameCameraHpBars;
	public Transform miniGameCameraTripod;
	public Transform miniGameCameraBox;
	
	float _camerasOrthographicSize = 0f;
	float _camerasAspect = 0f;

	CameraShaker _cameraShaker;

	/// <summary>
	/// The orthographic size is targetHeightOnScreen / (2 * zoom), so ZoomIn shows half the height
	/// that ZoomOut shows.
	/// </summary>
	public class CameraZoomLevel
	{
		public const float ZoomOut = 1f;
		public const float ZoomIn = 2f;
	}
	
	public float zoomAnimationTime = 0.15f;
	public float lookAtAnimationTime = 0.15f;

	public float currentZoom = CameraZoomLevel.ZoomOut;

	float _targetHeightOnScreen;

	/// <summary>
	/// Returns true, so every zoom guard below passes.
	/// </summary>
	bool canChangeZoom
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// The setter pushes the value to both cameras. HOTween tweens this property by its name
	/// string, so renaming it breaks the zoom tweens.
	/// </summary>
	public float camerasOrthographicSize
	{
		get
		{
			return _camerasOrthographicSize;
		}
		set
		{
			_camerasOrthographicSize = value;
			miniGameCamera.orthographicSize = _camerasOrthographicSize;
			miniGameCameraHpBars.orthographicSize = _camerasOrthographicSize;
		}
	}

	/// <summary>
	/// Reads the main camera's aspect on the first get while the cache is 0, then returns the
	/// cached value.
	/// </summary>
	public float camerasAspect
	{
		get
		{
			if (_camerasAspect == 0f)
			{
				_camerasAspect = miniGameCamera.aspect;
			}

			return _camerasAspect;
		}
		set
		{
			_camerasAspect = value;
			miniGameCamera.aspect = _camerasAspect;
			miniGameCameraHpBars.aspect = _camerasAspect;
		}
	}

	public CameraShaker cameraShaker
	{
		get
		{
			if (_cameraShaker == null)
			{
				_cameraShaker = GetComponentInChildren<CameraShaker>();
			}
			return _cameraShaker;
		}
	}

	public bool camerasEnabled
	{
		set
		{
			miniGameCamera.enabled = value;
			miniGameCameraHpBars.enabled = value;
		}
	}

	/// <summary>
	/// Tripod z; for example, a far clip plane of 1000 gives -800.
	/// </summary>
	public float cameraDistanceZ
	{
		get
		{
            return (DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane * -0.8f);
		}
	}

	public float targetHeightOnScreen
	{
		get { return _targetHeightOnScreen; }
	}

	/// <summary>
	/// Must run before any zoom: until SetTargetHeight runs, targetHeightOnScreen is 0, so every
	/// computed orthographic size would be 0.
	/// </summary>
	public void Initialize()
	{
		SetTargetHeight();
		ZoomOut(false, -1f);
		
		// The second tutorial mission starts from a fixed map point instead of the map center.
		// Either start point goes through the map clamp.
		if (DisposableSingleton<MiniGameManager>.instance.missionDM.id == TutorialHardcodeManager.secondTutorialMissionId)
		{
			SetCameraPosition(VectorUtils.GetPosition3D(new Vector2(0f, 768f)));
		}
		else
		{
			SetCameraPosition(VectorUtils.GetPosition3D(DisposableSingleton<MissionController>.instance.map.mapCenter));
		}
		camerasEnabled = true;
	}

	/// <summary>
	/// Lifts the tripod to y 1500 and tweens it back to its original position over 4 seconds.
	/// isBlocked keeps drags from competing with the tween.
	/// </summary>
	public IEnumerator DoArenaPanningCoroutine()
	{
		isBlocked = true;
		Vector3 finalPos = miniGameCameraTripod.position;
		Vector3 initialPos = finalPos;
		initialPos.y = 1500f;

		miniGameCameraTripod.position = initialPos;

		Tweener tween = HOTween.To(this.miniGameCameraTripod,
                                   4f,
		                              new TweenParms().Prop("position", finalPos).Ease(EaseType.EaseInOutQuad)
                                  );
		
		yield return StartCoroutine(tween.WaitForCompletion());
	
		isBlocked = false;
	}

	/// <summary>
	/// Example: on a 1920x1080 screen (aspect about 1.78) with a map 800 wide and 1000 tall, the
	/// height starts at 768. Since 768 * 1.78 is about 1365, wider than 800, the height becomes 800
	/// / 1.78, about 450, so the full map width fits at zoom 1.
	/// </summary>
	void SetTargetHeight()
	{
		float targetHeight = MAX_TARGET_HEIGHT;
	
		if (targetHeight > DisposableSingleton<MissionController>.instance.map.height)
		{
			targetHeight = DisposableSingleton<MissionController>.instance.map.height;
		}

		float targetAspect = (float)Screen.width / (float)Screen.height;

		float realTargetWidth = targetHeight * targetAspect;

		if (realTargetWidth > DisposableSingleton<MissionController>.instance.map.width)
		{
			targetHeight = DisposableSingleton<MissionController>.instance.map.width / targetAspect;
		}

		_targetHeightOnScreen = targetHeight; 
	}

	/// <summary>
	/// Clamps zoomLevel into [ZoomOut, ZoomIn] and returns false if the result equals the current
	/// zoom. For example, 3 becomes 2, and asking for 2 when already at 2 does nothing.
	/// </summary>
	public bool ChangeZoom(float zoomLevel, 
                           bool useAnimation = false, 
                           float timeToZoom = -1f)
	{
		if (canChangeZoom == false)
		{
			return false;
		}

		float previousZoom = currentZoom;
		currentZoom = Mathf.Clamp(zoomLevel, CameraZoomLevel.ZoomOut, CameraZoomLevel.ZoomIn);

		if (currentZoom == previousZoom)
		{
			return false;
		}

		SetCameraZoom(currentZoom, useAnimation, timeToZoom);

		return true;
	}

	public void ZoomIn(bool useAnimation, 
                       float timeToZoom = -1f)
	{
		if (canChangeZoom == false)
		{
			return;
		}

		SetCameraZoom(CameraZoomLevel.ZoomIn,
                      useAnimation, timeToZoom);
	}

	public void ZoomOut(bool useAnimation,
                        float timeToZoom = -1f)
	{
		if (canChangeZoom == false)
		{
			return;
		}

		SetCameraZoom(CameraZoomLevel.ZoomOut, 
                      useAnimation, timeToZoom);
	}

	/// <summary>
	/// Any zoom other than ZoomOut, including a value between the two levels, toggles to ZoomOut.
	/// </summary>
	public void ToggleZoom(bool useAnimation)
	{
		if (canChangeZoom == false)
		{
			return;
		}

		if (currentZoom == CameraZoomLevel.ZoomOut)
		{
			ZoomIn(useAnimation);
		}
		else
		{
			ZoomOut(useAnimation);
		}
	}

	/// <summary>
	/// Picks an orthographic size that fits the whole map. For example, a 2000x600 map at aspect
	/// 1.6 gives max(300, 625) = 625. currentZoom is not changed.
	/// </summary>
	public void ShowFullMap()
	{
		float targetAspect = (float)Screen.width / (float)Screen.height;
		
		float orthoSize = Mathf.Max(DisposableSingleton<MissionController>.instance.map.height/2f,
			                        DisposableSingleton<MissionController>.instance.map.width/targetAspect/2f);
		camerasOrthographicSize = orthoSize;
		// Re-clamps the position for the new size; any axis on which the map fits in view snaps to
		// the map center.
		SetCameraPosition(miniGameCameraTripod.position);
	}

	void SetCameraZoom(float zoomLevel, 
                       bool useAnimation,
                       float timeToZoom = -1f)
	{
		StartCoroutine(SetCameraZoomCoroutine(zoomLevel, useAnimation, timeToZoom));    
	}

	bool isAnimating;

	/// <summary>
	/// A timeToZoom of -1 means zoomAnimationTime is used. If another animation is running, this
	/// waits for it instead of dropping the request. Example: a target height of 768 at zoom 2
	/// gives size 192.
	/// </summary>
	IEnumerator SetCameraZoomCoroutine(float zoomLevel, bool useAnimation, float timeToZoom = -1f)
	{
		if (timeToZoom == -1f)
		{
			timeToZoom = zoomAnimationTime;
		}

		if (isAnimating)
		{
			Log.Warning("Unable to start animation for cameraZoom. camera is already in another animation ...");
			while (isAnimating) yield return null;
		}

		isAnimating = true;

		currentZoom = zoomLevel;

		float targetOrthographicSize = targetHeightOnScreen / (2f * zoomLevel);

		if (useAnimation)
		{
			Tweener tween = HOTween.To(this,
			                          timeToZoom,
			                          new TweenParms().Prop("camerasOrthographicSize", targetOrthographicSize)
                                    .Ease(EaseType.EaseInQuad)
			                          .OnUpdate(
                                        () => 
                                        {
                                            // The position bounds depend on the current size, so
                                            // the position is re-clamped on every tween step.
                                            SetCameraPosition(miniGameCameraTripod.position);
                                        }
                                      )
			                          );

			yield return StartCoroutine(tween.WaitForCompletion());
		}
		else
		{
			camerasOrthographicSize = targetOrthographicSize;
			SetCameraPosition(miniGameCameraTripod.position);
		}

		isAnimating = false;
	}

	/// <summary>
	/// With useSafeArea, a point already in the safe zone leaves the camera where it is. Otherwise
	/// the point is shifted back by the amount its clamped copy sits away from the safe rect
	/// center. Example: with the rect spanning x -100 to 100 around 0 and p.x at 300, the clamp
	/// gives 100, so the target becomes 200.
	/// </summary>
	public void LookAtPosition(Vector3 p, 
                               bool useSafeArea = true, 
                               bool useAnimation = true,
                               float timeToLookAt = -1f)
	{
		if (timeToLookAt == -1f)
		{
			timeToLookAt = lookAtAnimationTime;
		}

		if (useSafeArea)
		{
			if (DisposableSingleton<SafeZoneManager>.instance.IsInSafeZone(VectorUtils.GetPosition2D(p)) == true)
			{
				return;
			}

			Vector3 pc = Vector3.zero;
			pc.x = Mathf.Clamp(p.x, DisposableSingleton<SafeZoneManager>.instance.rect.xMin, DisposableSingleton<SafeZoneManager>.instance.rect.xMax);
			pc.y = Mathf.Clamp(p.y, DisposableSingleton<SafeZoneManager>.instance.rect.yMin, DisposableSingleton<SafeZoneManager>.instance.rect.yMax);

			p -= (pc - VectorUtils.GetPosition3D(DisposableSingleton<SafeZoneManager>.instance.rect.center));
		}

		if (useAnimation)
		{
			System.Action HandleAnimationComplete = () =>
			{
				isAnimating = false;
			};

			// isAnimating stays true until the tween completes, which ignores drags and makes zoom
			// coroutines wait.
			isAnimating = true;
			HOTween.To(	miniGameCameraTripod,
			                          timeToLookAt,
			                          new TweenParms().Prop("position", GetCameraFinalPosition(p))
			                          .OnComplete(() => HandleAnimationComplete())
			                          );
		}
		else
		{
			miniGameCameraTripod.position = GetCameraFinalPosition(p);
		}
	}

	/// <summary>
	/// These wrappers pass useSafeArea false, so the target position is used as given.
	/// </summary>
	public IEnumerator ChangePositionAndZoomOutCoroutine(Vector3 finalPos,
                                                         float animationTime = -1f)
	{
		yield return StartCoroutine(ChangePositionAndZoomCoroutine(finalPos, CameraZoomLevel.ZoomOut,
                                                                   false, animationTime));
	}

	public IEnumerator ChangePositionAndZoomInCoroutine(Vector3 finalPos,
                                                        float animationTime = -1f)
	{
		yield return StartCoroutine(ChangePositionAndZoomCoroutine(finalPos, CameraZoomLevel.ZoomIn,
                                                                   false, animationTime));
	}

	public IEnumerator ChangePositionAndZoomCoroutine(Vector3 finalPos, 
                                                      float zoomLevel, 
	                                                  bool useSafeArea = true,
	                                                  float animationTime = -1f)
	{
		if (animationTime == -1f)
		{
			animationTime = lookAtAnimationTime;
		}

		if (useSafeArea)
		{
			if (DisposableSingleton<SafeZoneManager>.instance.IsInSafeZone(VectorUtils.GetPosition2D(finalPos)) == true)
			{
				yield break;
			}
			
			Vector3 pc = Vector3.zero;
			pc.x = Mathf.Clamp(finalPos.x, DisposableSingleton<SafeZoneManager>.instance.rect.xMin, DisposableSingleton<SafeZoneManager>.instance.rect.xMax);
			pc.y = Mathf.Clamp(finalPos.y, DisposableSingleton<SafeZoneManager>.instance.rect.yMin, DisposableSingleton<SafeZoneManager>.instance.rect.yMax);
			
			finalPos -= (pc - VectorUtils.GetPosition3D(DisposableSingleton<SafeZoneManager>.instance.rect.center));
		}

		// The end position is clamped against the target size rather than the current one, so it
		// is valid once the zoom finishes.
		float targetOrthographicSize = targetHeightOnScreen / (2f * zoomLevel);

		Vector3 realFinalPos = GetCameraFinalPosition(finalPos, targetOrthographicSize);

		currentZoom = zoomLevel;

		Vector3 initialPos = miniGameCameraTripod.position;
		
		isAnimating = true;

		Tweener tween = HOTween.To(this,
		                          animationTime,
		                          new TweenParms().Prop("camerasOrthographicSize", targetOrthographicSize)
                                   .Ease(EaseType.EaseInQuad)
		                          .OnUpdate(
								        	(TweenEvent twev) =>
											{
												// The position follows the linear time fraction
												// while the size eases in. SetCameraPosition
												// re-clamps each step against the size at that
												// moment.
												float incPerc = twev.tween.elapsed / twev.tween.duration;
												Vector3 finalPos2 = initialPos * (1 - incPerc)
                                                            + realFinalPos * incPerc;
										    	
												SetCameraPosition(finalPos2);
											}));

		yield return StartCoroutine(tween.WaitForCompletion());

		isAnimating = false;
	}

	/// <summary>
	/// Keeps the view inside the map. Along x, the center can range over the map width minus half
	/// the view width on each side: a map centered at 0 and 2000 wide, with size 384 and aspect
	/// 1.5, gives a half width of 576 and x in [-424, 424]. If the map is narrower than the view, x
	/// is set to the map center. y works the same way, using the size as the half height. A size of
	/// -1 means the current size is used.
	/// </summary>
	Vector3 GetCameraFinalPosition(Vector3 newPosition, float ortographicSize = -1f)
	{
		if (ortographicSize == -1f)
		{
			ortographicSize = camerasOrthographicSize;
		}
			
		if (DisposableSingleton<MissionController>.instance.map.width > ortographicSize * camerasAspect * 2f)
		{
			float minX = DisposableSingleton<MissionController>.instance.map.mapCenter.x - 
				DisposableSingleton<MissionController>.instance.map.width * 0.5f;
			float maxX = minX + ortographicSize * camerasAspect;
			
			float minE = DisposableSingleton<MissionController>.instance.map.mapCenter.x + 
				DisposableSingleton<MissionController>.instance.map.width * 0.5f;
			float maxE = minE - ortographicSize * camerasAspect;
			
			newPosition.x = Mathf.Clamp(newPosition.x, maxX, maxE);
		}
		else
		{
			newPosition.x = VectorUtils.GetPosition3D(DisposableSingleton<MissionController>.instance.map.mapCenter).x;
		}

		if (DisposableSingleton<MissionController>.instance.map.height > ortographicSize * 2f)
		{
			float minY = DisposableSingleton<MissionController>.instance.map.mapCenter.y - 
				DisposableSingleton<MissionController>.instance.map.height * 0.5f;
			float maxY = minY + ortographicSize;
			
			float minE = DisposableSingleton<MissionController>.instance.map.mapCenter.y + 
				DisposableSingleton<MissionController>.instance.map.height * 0.5f;
			float maxE = minE - ortographicSize;
			
			newPosition.y = Mathf.Clamp(newPosition.y, maxY, maxE);
		}
		else
		{
			newPosition.y = VectorUtils.GetPosition3D(DisposableSingleton<MissionController>.instance.map.mapCenter).y;
		}

		newPosition.z = cameraDistanceZ;

		return newPosition;
	}

	void SetCameraPosition(Vector3 newPosition)
	{
		miniGameCameraTripod.position = GetCameraFinalPosition(newPosition);
	}

	public void OnDragFinished()
	{
		if (isBlocked)
		{
			return;
		}
		StartCoroutine(OnDragFinishedCoroutine());
	}

	/// <summary>
	/// Glides after release while the momentum is longer than 1 and no new drag has begun,
	/// shrinking it by dragDecayFactor each frame. With momentum (7,0) and a factor of 0.25, the
	/// moves are 7, 5.25, 3.94, 2.95, 2.21, 1.66 and 1.25, then 0.93 ends the loop.
	/// </summary>
	IEnumerator OnDragFinishedCoroutine()
	{
		isDragging = false;
		while (dragMomentum.sqrMagnitude > 1f &&
		  !isDragging)
		{
			// Moves against the momentum, the same direction OnDrag moves the camera.
			Vector2 delta = -dragMomentum;
			SetCameraPosition(miniGameCameraTripod.position + new Vector3(delta.x, delta.y, 0f));
			dragMomentum *= 1f - dragDecayFactor;
			yield return null;
		}
		
		dragMomentum = Vector2.zero;
		yield return null;
	}
	
	bool isBlocked = false;
	public void OnDrag(Vector2 delta)
	{
		if (isBlocked)
		{
			return;
		}

		if (isAnimating)
		{
			return;
		}
		isDragging = true;
		float smoothFactor = 0.7f;
		// Exponential smoothing: with an old momentum of (0,0) and a delta of (10,0), the momentum
		// becomes (7,0).
		dragMomentum = smoothFactor * delta + (1 - smoothFactor) * dragMomentum;
		// The camera moves opposite to the drag.
		delta = -delta;
		SetCameraPosition(miniGameCameraTripod.position + new Vector3(delta.x, delta.y, 0f));
	}
	
	public float dragDecayFactor = 0.25f;
	Vector2 dragMomentum = Vector2.zero;
	bool isDragging = false;
}
