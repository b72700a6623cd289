/*
 * Turns mouse and touch input into camera pans, pinch zooms and taps on game objects, and holds
 * the current selection of heroes, building or buildable spot. Each frame Update first tracks
 * fingers; with two or more fingers down it only zooms. Otherwise mouse button 0 (which Unity also
 * drives from the first touch by default) runs OnTouchStart, OnTouchStay and OnTouchEnd. Start
 * records time and position, Stay turns the press into a drag once it moves far enough, and End
 * treats a short, unmoved press as a tap. Tap or AlternateTap then hit-tests entities in a fixed
 * priority order, and otherwise issues a move order or a terrain tap. Initialize must run before
 * any of this happens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;
using PigeonCoopToolkit.Navmesh2D;

public class InputManager : DisposableSingleton<InputManager>
{
	public BuildableSpot selectedSpot;
	public IBuilding selectedBuilding;

	public List<HeroEntity> selectedHeroes = new List<HeroEntity>();

	public Camera minigameCamera;
	public Camera uiCamera;

	public AudioClip defaultCallWaveEarlySound;
	public AudioClip defaultTowerTapSound, defaultTowerUnTapSound;
	public AudioClip defaultTowerBuildSound, defaultTowerUpgradeSound, defaultTowerSellSound;
	public AudioClip defaultHeroTapSound, defaultHeroUnTapSound;
	public AudioClip defaultBuildableSpotTapSound, defaultBuildableSpotUnTapSound; 
	public AudioClip defaultHeroMoveSound;
	public AudioClip defaultSpawnTowerEditEmplacement;
	public AudioClip defaultMapTapSound;

	/// <summary>
	/// A press released within this many seconds of its start counts as a tap. The distance is
	/// measured in units of the smaller screen side, not in pixels.
	/// </summary>
	public float maxTapTime = 0.35f;
	public float maxTapDistance = 0.07f;
	/// <summary>
	/// World zoom added per pixel of change in the gap between two fingers.
	/// </summary>
	public float zoomPinchFactor = 0.003f;

	[HideInInspector]
	public bool isDragging { get { return _isDragging; } }
	public bool isFiringSkill
	{
		get { return _isFiringSkill;}
		set { _isFiringSkill = value;}
	}

	public delegate void StartTapHandler();
	public delegate void StayTapHandler();
	public delegate void EndTapHandler();

	public event StartTapHandler onStartTap;
	public event StayTapHandler onStayTap;
	public event EndTapHandler onEndTap;

	public bool inputBlocked
	{
		get{return _inputBlocked;}
		set{_inputBlocked = value;}	
	}

	[HideInInspector]
	public bool shouldBlockTouchInput;

	/// <summary>
	/// Update does nothing until Initialize sets this.
	/// </summary>
	private bool hasInitialized = false;

	[HideInInspector]public bool touchStartedOnMap;
	
	private bool _isDragging;
	private bool _isFiringSkill;
	private bool _inputBlocked;
	/// <summary>
	/// Positions are divided by this so that maxTapDistance is a fraction of the screen's smaller
	/// side. On a 1920x1080 screen it is 1080, so 0.07 is about 76 pixels.
	/// </summary>
	private float minScreenDimension;

	/// <summary>
	/// Screen position at press start, divided by minScreenDimension.
	/// </summary>
	private Vector3 firstFingerStartPosNormalized;
	private float firstFingerStartTime;

	/// <summary>
	/// Last drag point in world units from CalculateCameraPoint. Each frame the camera is moved by
	/// the difference from it.
	/// </summary>
	private Vector2 lastDragFingerPosition;
	
	/// <summary>
	/// This stays true from the moment a second finger lands until every finger is lifted, so
	/// lifting one finger of a pinch does not start a tap or drag.
	/// </summary>
	private bool isUsingMultipleFingers;
	/// <summary>
	/// Zoom at the moment the pinch began. ProcessPinch adds to it rather than to the previous
	/// frame's zoom.
	/// </summary>
	private float initialZoomLevel;

	/// <summary>
	/// A value of -1 means no finger is being tracked.
	/// </summary>
	private int firstFingerId = -1;
	private Vector2 firstFingerInitialPos;

	private int secondFingerId = -1;
	private Vector2 secondFingerInitialPos;

	#region Unity lifecycle
	public void Initialize()
	{
		// The screen size is read once here, so later taps are measured against the size at
		// initialization.
		minScreenDimension = Mathf.Min(Screen.height, Screen.width);

		Input.multiTouchEnabled = true;

		hasInitialized = true;
	}

	protected override void OnDestroy()
	{
		Input.multiTouchEnabled = false;
		base.OnDestroy();
	}

	void Update()
	{
		// Input is skipped while the UI, an open popup after the tutorial, or a missing Initialize
		// blocks it. During the tutorial, popups do not block input.
		if (UICamera.IsBlockingInput()) return;

		if (!hasInitialized) { return; }
		if (PopupManager.PopupCount > 0 && TutorialState.IsDone) { return; }

		CheckMultiTouch();

		// While pinching, the single-pointer handlers are skipped entirely, so no tap or drag can
		// fire mid-pinch.
		if(isUsingMultipleFingers)
		{
			ProcessPinch();
			return;
		}

		// Start and Stay never run in the same frame. End is tested separately, so a press and
		// release within one frame runs both Start and End.
		if(Input.GetMouseButtonDown(0)) OnTouchStart();
		else if(Input.GetMouseButton(0)) OnTouchStay();

		if(Input.GetMouseButtonUp(0)) OnTouchEnd();
	}
	#endregion

	#region editor helpers
	public Vector3 mousePositionWorld{
		get{
			return DisposableSingleton<Director>.instance.miniGameCamera.ScreenToWorldPoint(Input.mousePosition);
		}
	}

	public Vector2 mousePositionWorld2D{
		get{
			return mousePositionWorld.GetPosition2D();
		}
	}

	Vector3 draggingOffset{ 
		get {
			return new Vector3(0, 0, 0) * Screen.height;

		} 
	}
	#endregion
	
	
	
	#region touch
	void CheckMultiTouch()
	{
		// With no fingers down, all tracking resets, and the next touch becomes a fresh first
		// finger.
		if(Input.touchCount == 0)
		{
			firstFingerId = -1;
			secondFingerId = -1;
			isUsingMultipleFingers = false;
		}
		else if(Input.touchCount == 1 && firstFingerId == -1 && secondFingerId == -1)
		{
			firstFingerId = Input.touches[0].fingerId;
			firstFingerInitialPos = Input.touches[0].position;
		}
		else if(Input.touchCount >= 2)
		{
			// The zoom baseline is captured only on the frame the pinch begins, not on every
			// frame.
			if(!isUsingMultipleFingers)
				initialZoomLevel = DisposableSingleton<Director>.instance.currentZoom;
			
			isUsingMultipleFingers = true;
			
			// Two fingers can land in the same frame with nothing yet tracked. In that case the
			// first listed touch becomes the first finger.
			if(firstFingerId == -1)
			{
				firstFingerId = Input.touches[0].fingerId;
				firstFingerInitialPos = Input.touches[0].position;
			}
			
			if(secondFingerId == -1)
			{
				// The second finger is the first touch whose id differs from the first finger's.
				foreach(Touch touch in Input.touches)
				{
					if(touch.fingerId != firstFingerId)
					{ 
						secondFingerId = touch.fingerId;
						secondFingerInitialPos = touch.position;
						break;
					}
				}
			}
		}
	}

	void ProcessPinch()
	{
		if(Input.touchCount < 2) return;

		Touch? firstFingerTouch = null;
		Touch? secondFingerTouch = null;

		// The tracked fingers are looked up by id, because the order of Input.touches can change
		// between frames.
		foreach(Touch touch in Input.touches)
		{
			if(touch.fingerId == firstFingerId)
			{
				firstFingerTouch = touch;
			}
			else if(touch.fingerId == secondFingerId)
			{
				secondFingerTouch = touch;
			}
		}

		// If either tracked finger has lifted, for example while a third finger is down, no zoom
		// is applied this frame.
		if(!firstFingerTouch.HasValue || !secondFingerTouch.HasValue) return;

		var initialDistance = firstFingerInitialPos - secondFingerInitialPos;
		var currentDistance = firstFingerTouch.Value.position - secondFingerTouch.Value.position;

		var magnitudeDelta = currentDistance.magnitude - initialDistance.magnitude;
		
		// The zoom comes from the change in span. Starting 200 px apart and now 300 px apart gives
		// 100 * 0.003, so 0.3 is added to the starting zoom.
		float newZoom = initialZoomLevel + (magnitudeDelta * zoomPinchFactor);
		
		// When Director refuses the zoom, the baseline zoom and finger positions are reset to the
		// current ones. Further pinching is then measured from here rather than from the original
		// span.
		if(DisposableSingleton<Director>.instance.ChangeZoom(newZoom) == false)
		{
			initialZoomLevel = DisposableSingleton<Director>.instance.currentZoom; 
			firstFingerInitialPos = firstFingerTouch.Value.position;
			secondFingerInitialPos = secondFingerTouch.Value.position;
		}
	}
	#endregion
	
	#region tap
	private void OnTouchStart()
	{
		// Raycasting from the UI camera lets a press that lands on a UI collider be kept away from
		// the map.
		Ray screenPointToRay = uiCamera.ScreenPointToRay(Input.mousePosition);

		if (shouldBlockTouchInput)
			return;

		if(PopupManager.PopupCount > 0 && TutorialState.IsDone) {
			
			inputBlocked = true;
			
			return;
		}

		RaycastHit hitInfo;
		// A hit on the UI camera's layer sets inputBlocked, which makes Stay and End ignore the
		// rest of this press.
		if (Physics.Raycast(screenPointToRay, out hitInfo) &&
		    hitInfo.collider.gameObject.layer == uiCamera.gameObject.layer) {
			inputBlocked = true;
			touchStartedOnMap = false;
			return;
		}
		touchStartedOnMap = true;
		inputBlocked = false;
		_isDragging = false;
		firstFingerStartTime = Time.time;

		// The start position is normalized like the positions compared in OnTouchStay.
		firstFingerStartPosNormalized = Input.mousePosition / minScreenDimension;
		if(onStartTap != null) 
			onStartTap();
	}
	private void OnTouchStay()
	{
		if(inputBlocked) return;
		if(onStayTap != null) 
			onStayTap();

		// Once a drag has begun on the map, each later frame pans the camera, unless a skill is
		// being aimed.
		if(!isFiringSkill && isDragging && touchStartedOnMap)
		{
			CameraDrag(Input.mousePosition);
			return;
		}
		
		Vector3 currentMousePosition = Input.mousePosition / minScreenDimension;
		// Moving at least maxTapDistance from the start turns the press into a drag. The drag
		// anchor is set here, so the first pan measures from this point.
		if(Vector3.Distance(firstFingerStartPosNormalized, currentMousePosition) >= maxTapDistance) 
		{
			_isDragging = true;
			lastDragFingerPosition = CalculateCameraPoint(Input.mousePosition);
		}
	}
	private void OnTouchEnd()
	{
		if(inputBlocked) return;
		if(onEndTap != null) 
			onEndTap();

		// While a skill is being fired, this drag-ending branch is skipped, so even a dragged
		// press can still count as a tap below.
		if(!isFiringSkill)
		{
			// A press that started on the UI or became a drag never counts as a tap. It only tells
			// Director the drag ended.
			if(!touchStartedOnMap || isDragging)
			{
				_isDragging = false;
				touchStartedOnMap = false;
	            DisposableSingleton<Director>.instance.OnDragFinished();
	            return;
	        }
	    }
		
		// Pressed at 10.0 s and released at 10.3 s, the press counts as a tap with the default
		// 0.35. Released at 10.4 s, it does not.
		if(Time.time < firstFingerStartTime + maxTapTime) //if is a tap (time is less than tap time set)
		{
			if(DebugController.USE_CHAMPIONS_ALTERNATE_CONTROLS) {
				AlternateTap(Input.mousePosition);
			}
			else {
				Tap(Input.mousePosition);
			}
		}
		_isDragging = false;
		    touchStartedOnMap = false;
	}
	
	/// <summary>
	/// Director receives the movement of the world-space point since the last frame, not an
	/// absolute position.
	/// </summary>
	private void CameraDrag(Vector3 position)
	{
		Vector2 currentDragFingerPosition = CalculateCameraPoint(Input.mousePosition);
		DisposableSingleton<Director>.instance.OnDrag(currentDragFingerPosition - lastDragFingerPosition);
		lastDragFingerPosition = currentDragFingerPosition;
	}

	/// <summary>
	/// Tapped entities win over orders: heroes, towers, spots and interactive elements are
	/// hit-tested before selected heroes get a move order or a spawner in edit mode gets a guard
	/// point. Characters, debris and then the terrain come last. Each of the first four clears the
	/// UI selection before its OnTap.
	/// </summary>
	private void AlternateTap(Vector3 mousePosition) {
		Ray raycast = minigameCamera.ScreenPointToRay(mousePosition);
		RaycastHit raycastHit = new RaycastHit();

		foreach (HeroEntity hero in EntityFactory.instance.heroes) {
			if(hero == null || hero.deadFlag) continue;
			// Each collider's own Raycast is used, limited to the camera's far clip distance, so
			// only that entity is tested.
			if(hero.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) {
				DisposableSingleton<UIManager>.instance.UnselectUI();
				hero.OnTap();
				AudioManager.instance.PlaySfx(defaultHeroTapSound);
				return;
			}
		}
		
		foreach(TowerEntity tower in EntityFactory.instance.towers)
		{
			if(tower == null) continue;
			if(tower.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				DisposableSingleton<UIManager>.instance.UnselectUI();
				tower.OnTap();
				AudioManager.instance.PlaySfx(defaultTowerTapSound);
				return;
			}
		}
		
		foreach(BuildableSpot spot in DisposableSingleton<MissionController>.instance.map.buildableSpots)
		{
			if(!spot.enabled) continue;
			if(spot.collider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				DisposableSingleton<UIManager>.instance.UnselectUI();
				spot.OnTap();
				AudioManager.instance.PlaySfx(defaultBuildableSpotTapSound);
				return;
			}
		}

		foreach(var ie in DisposableSingleton<MissionController>.instance.interactiveElements)
		{
			if(ie == null)
			{
				continue;
			}
			
			if(ie.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				DisposableSingleton<UIManager>.instance.UnselectUI();
				ie.OnTap();
				return;
			}	
		}
		
		// Reached only when the ray hit no hero, tower, spot or interactive element. The tap then
		// becomes a move order for the selected heroes.
		if (selectedHeroes.Count > 0) {
			ProcessSelectedHeroesInstruction(mousePosition);
			DisposableSingleton<UIManager>.instance.UnselectUI();
			return;
		}
		
		SpawnerTowerEntity t = selectedBuilding as SpawnerTowerEntity;
		if(t != null && t.isEditModeEnabled)
		{
			ProcessSelectedTowerInstruction(mousePosition);
			return;
		}
		
		DisposableSingleton<UIManager>.instance.UnselectUI();
		
		foreach (CharacterEntity character in EntityFactory.instance.characters) {
			if(character == null || character.deadFlag) continue;
			
			if(character.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) 
			{
				character.OnTap();
				return;
			}
		}

		foreach (DebrisEntity debris in EntityFactory.instance.debrisEntities) {
			if(debris == null) continue;
			
			if(debris.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) 
			{
				debris.OnTap();
				AudioManager.instance.PlaySfx(defaultTowerTapSound);
				return;
			}
		}
		
		
		// Nothing was hit, so the current selection is cleared before the terrain is told about
		// the tap.
		UntapSelectedSpot();
		
		// Trigger in game Touch event //if timescale is greater than 0 ( in pause mode we dont want this events )
		if(MiniGameRealTime.instance.timeScale > 0 && touchStartedOnMap) 
		{
			Vector2 tapPosition = minigameCamera.ScreenToWorldPoint(mousePosition).GetPosition2D();
			// moveWarriorsEnabled is true only when the point lies inside a path polygon and a
			// navmesh exists that yields a nearest node.
			if(MiniGameManager.instance.terrainTapHandler != null)
			{
				NavMesh2DBehaviour navMeshObject = NavMesh2D.GetNavMeshObject();
				NavMesh2DNode closestNode = null;
				if(navMeshObject != null)
				{
					closestNode = navMeshObject.ClosestNodeTo(tapPosition);
				}

				bool moveWarriorsEnabled = CollidesWithPathColliders(tapPosition) && closestNode != null;
				MiniGameManager.instance.terrainTapHandler.reactToTap(tapPosition ,moveWarriorsEnabled);
			}
		}
	}
	
	/// <summary>
	/// Orders come first here: with any hero selected, every tap is a move order, and a spawner in
	/// edit mode takes the tap as its guard point. Only after that are heroes, characters, towers,
	/// debris, spots and interactive elements hit-tested, in that order.
	/// </summary>
	private void Tap(Vector3 mousePosition)
	{
		if (selectedHeroes.Count > 0)
		{
			ProcessSelectedHeroesInstruction(mousePosition);
			DisposableSingleton<UIManager>.instance.UnselectUI();	
			return;
		}
				
		SpawnerTowerEntity t = selectedBuilding as SpawnerTowerEntity;
		if(t != null && t.isEditModeEnabled)
		{
			ProcessSelectedTowerInstruction(mousePosition);
			return;
		}
		
		DisposableSingleton<UIManager>.instance.UnselectUI();	
		
		Ray raycast = minigameCamera.ScreenPointToRay(mousePosition);
		RaycastHit raycastHit = new RaycastHit();


		foreach (HeroEntity hero in EntityFactory.instance.heroes) {
			if(hero == null || hero.deadFlag) continue;
			if(hero.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) 
			{
				hero.OnTap();
				AudioManager.instance.PlaySfx(defaultHeroTapSound);
				return;
			}
		}
		
		foreach (CharacterEntity character in EntityFactory.instance.characters) {
			if(character == null || character.deadFlag) continue;
			
			if(character.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) 
			{
				character.OnTap();
				return;
			}
		}
		
		foreach(TowerEntity tower in EntityFactory.instance.towers)
		{
			if(tower == null) continue;
			if(tower.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				tower.OnTap();
				AudioManager.instance.PlaySfx(defaultTowerTapSound);
				return;
			}
		}

		foreach (DebrisEntity debris in EntityFactory.instance.debrisEntities) {
			if(debris == null) continue;
			
			if(debris.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane)) 
			{
				debris.OnTap();
				AudioManager.instance.PlaySfx(defaultTowerTapSound);
				return;
			}
		}

		foreach(BuildableSpot spot in DisposableSingleton<MissionController>.instance.map.buildableSpots)
		{
			if(!spot.enabled) continue;
			if(spot.collider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				spot.OnTap();
				AudioManager.instance.PlaySfx(defaultBuildableSpotTapSound);
				return;
			}
		}

		foreach(var ie in DisposableSingleton<MissionController>.instance.interactiveElements)
		{
			if(ie == null)
			{
				continue;
			}
			
			if(ie.tapCollider.Raycast(raycast, out raycastHit, DisposableSingleton<Director>.instance.miniGameCamera.farClipPlane))
			{
				ie.OnTap();
				return;
			}	
		}

			UntapSelectedSpot();

		// Trigger in game Touch event
		if(MiniGameRealTime.instance.timeScale > 0 && touchStartedOnMap) //if timescale is greater than 0 ( in pause mode we dont want this events )
		{
			Vector2 tapPosition = minigameCamera.ScreenToWorldPoint(mousePosition).GetPosition2D();
			if(MiniGameManager.instance.terrainTapHandler != null)
			{
				NavMesh2DBehaviour navMeshObject = NavMesh2D.GetNavMeshObject();
				NavMesh2DNode closestNode = null;
				if(navMeshObject != null)
				{
					closestNode = navMeshObject.ClosestNodeTo(tapPosition);
				}

				bool moveWarriorsEnabled = CollidesWithPathColliders(tapPosition) && closestNode != null;
				MiniGameManager.instance.terrainTapHandler.reactToTap(tapPosition ,moveWarriorsEnabled);
			}
		}
	}
	
	private void PlayDefaulMapSound()
	{
		if(defaultMapTapSound != null)
		{
			AudioManager.instance.PlaySfx(defaultMapTapSound);
		}
	}

	/// <summary>
	/// During the tutorial, untapping is allowed only on the two steps listed. On every other step,
	/// selection stays as it is.
	/// </summary>
	public void UntapSelectedSpot()
	{
		if(!TutorialState.IsDone && 
		   (TutorialState.currentStep != TutorialState.Step.MissionA_TapFirstWave && 
		 	TutorialState.currentStep != TutorialState.Step.MissionB_TapTowerSlot1))
		{
			Log.Debug("UntapSelectedSpot blocked for tutorial");
			return;
		}
		// A selected building takes precedence: when one is set, the selected spot is not
		// untapped.
		if (selectedBuilding != null)
		{
			selectedBuilding.OnUnTap();
			AudioManager.instance.PlaySfx(defaultTowerUnTapSound);
		}
		else if(selectedSpot != null)
		{
			selectedSpot.OnUnTap();
		}

		UntapAllHeroes();
	}
	
	/// <summary>
	/// The old selection is untapped before the new building is stored, so the untap acts on the
	/// previous one.
	/// </summary>
	public void SelectBuilding(IBuilding building)
	{
		Log.Debug("SelectBuilding");
		UntapAllHeroes();
		UntapSelectedSpot();
		selectedBuilding = building;
	}
	public void SelectSpot(BuildableSpot spot)
	{
		UntapAllHeroes();
		UntapSelectedSpot();
		selectedSpot = spot;
	}
	
	private void ProcessSelectedTowerInstruction(Vector3 mousePosition)
	{
		SpawnerTowerEntity t = selectedBuilding as SpawnerTowerEntity;
		if(t == null) return;
		
		Vector2 mousePosition2D = minigameCamera.ScreenToWorldPoint(mousePosition).GetPosition2D();
		
		// A guard point is accepted only inside a path polygon. A tap elsewhere only shows the
		// ground cross.
		if(CollidesWithPathColliders(mousePosition2D))
			t.SetCenterGuardPos(mousePosition2D);
		else
			DisposableSingleton<UIManager>.instance.ShowGroundCross(mousePosition2D);
	}
	
	private void ProcessSelectedHeroesInstruction(Vector3 mousePosition)
	{
		Vector2 mousePosition2D = minigameCamera.ScreenToWorldPoint(mousePosition).GetPosition2D();

		
		// During the tutorial, a move is allowed only on the MissionB_MoveHero step and within 70
		// units of the scripted target. The point then snaps to that target. A tap 50 units away
		// snaps and advances the tutorial; one 80 units away is ignored.
		if(!TutorialState.IsDone)
		{
			float dist = (mousePosition2D - TutorialHardcodeManager.missionBTargetPos).magnitude;
			if(TutorialState.currentStep == TutorialState.Step.MissionB_MoveHero && dist < 70f )
			{
				mousePosition2D = TutorialHardcodeManager.missionBTargetPos;
				TutorialState.Advance();
			}
			else
			{
				Log.Debug("ProcessSelectedHeroesInstruction blocked by tutorial");
				return;
			}
		}
			
		// Points off the walkable path polygons are refused with a ground cross, and no hero
		// moves.
		if(!CollidesWithPathColliders(mousePosition2D)) 
		{
			DisposableSingleton<UIManager>.instance.ShowGroundCross(mousePosition2D);
			return;
		}
		

		// Trigger in game hero moved event
		if(MiniGameRealTime.instance.timeScale > 0 && MiniGameManager.instance.terrainTapHandler != null)
		{
			MiniGameManager.instance.terrainTapHandler.reactToTap(mousePosition2D,true);
		}

		DisposableSingleton<UIManager>.instance.ChangeSkillString(null);
		
		List<HeroEntity> validHeroes = new List<HeroEntity>();

		// Dead or destroyed heroes are skipped. Because the scan runs from the end, validHeroes is
		// in reverse selection order.
		for (int i=selectedHeroes.Count-1; i>=0; i--) {
			HeroEntity heroAux = selectedHeroes[i];
			if(heroAux == null || heroAux.deadFlag) continue;
			validHeroes.Add(heroAux);
		}
		
		int heroesCount = validHeroes.Count;
		// Several heroes are spread on a circle of radius 25 around the target. With 4 heroes the
		// offsets are (25,0), (0,25), (-25,0) and (0,-25).
		if(heroesCount > 1) {
			for(int i=0; i<heroesCount; ++i)
			{
				float angle = Mathf.PI * 2f * i / (float)heroesCount;
				Vector2 target = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 25f;
				
				validHeroes[i].GoToPosition(GetValidPath(validHeroes[i].position2D, mousePosition2D, target),true);
			}
			DisposableSingleton<UIManager>.instance.ShowGroundFlag(mousePosition2D, true);
		} else if(heroesCount == 1) {
			validHeroes[0].GoToPosition(mousePosition2D);
		}
	}

	/// <summary>
	/// This returns a single destination, not a path. If the offset point is off the path polygons,
	/// or the navmesh gives no path, it falls back to the shared target. Otherwise it returns the
	/// last point of the smoothed path to the offset point.
	/// </summary>
	private Vector2 GetValidPath(Vector2 currentPosition, Vector2 targetPosition, Vector2 delta)
	{
		if(CollidesWithPathColliders(targetPosition + delta) == false) return targetPosition;
		
		List<Vector2> path = NavMesh2D.GetSmoothedPath(currentPosition, targetPosition + delta);
		
		if(path == null || path.Count == 0) return  targetPosition;

		return path[path.Count - 1];
	}
	
	/// <summary>
	/// Pixels are converted to world units by scaling with the visible world size over the screen
	/// size. With orthographic size 540, aspect 16/9 and a 1920x1080 screen, the scale is 1 unit
	/// per pixel. There is no camera offset, so only differences between results are meaningful.
	/// </summary>
	private Vector2 CalculateCameraPoint(Vector3 mousePosition)
	{
		float height = DisposableSingleton<Director>.instance.camerasOrthographicSize*2;
		float width = DisposableSingleton<Director>.instance.camerasOrthographicSize*DisposableSingleton<Director>.instance.camerasAspect*2;
		return Vector2.Scale(new Vector2(mousePosition.x, mousePosition.y), new Vector2(width/Screen.width, height/Screen.height));			
	}

	

	public void SelectHero(HeroEntity hero, bool unselectOthers = true)
    {
		// With unselectOthers set, the previous selection is untapped first, heroes included,
		// unless the tutorial blocks it.
		if(unselectOthers)
			UntapSelectedSpot();

        if(selectedHeroes.Contains(hero))
        {
            return;
        }
        selectedHeroes.Add(hero);
    }

    public bool UnselectHero(HeroEntity hero)
    {
        if(!selectedHeroes.Contains(hero)) return false;
        selectedHeroes.Remove(hero);
        return true;
    }

    /// <summary>
    /// The loop runs over a copy made by FindAll, so it is not affected if OnUnTap changes
    /// selectedHeroes.
    /// </summary>
    public void UnSelectAllHeroesExcepThis(HeroEntity hero)
    {
		if(selectedHeroes == null || selectedHeroes.Count == 0) return;
		
		List<HeroEntity> deselectTheseHeroes = selectedHeroes.FindAll(w => w != hero);
		foreach ( HeroEntity h in deselectTheseHeroes ) 
			h.OnUnTap();
    }

    public void UntapAllHeroes() 
	{
		// The index runs from the end, so removing the current entry during OnUnTap would not skip
		// any remaining hero.
		for (int i=selectedHeroes.Count-1; i>=0; i--) 
		{
			HeroEntity heroEntity= selectedHeroes[i];
            heroEntity.OnUnTap();
        }
        if (selectedHeroes.Count > 0) AudioManager.instance.PlaySfx(defaultHeroUnTapSound);
    }

    public void TapAllHeroes () {
        List<HeroEntity> allHeroes = EntityFactory.instance.heroes;
		if(allHeroes == null || allHeroes.Count == 0) return;
		
		foreach ( HeroEntity h in allHeroes) 
		{
			if(IsHeroSelected(h)) continue;
			if(h == null || h.entityPrefabBehaviour == null || h.entityPrefabBehaviour.heroSelector == null) continue;
            // unselectOthers is false, so each added hero keeps the ones already selected.
            DisposableSingleton<InputManager>.instance.SelectHero(h,false);
            h.entityPrefabBehaviour.heroSelector.SetActive(true);
            DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.SelectHeroIconSelector(h, false);
        }
		DisposableSingleton<UIManager>.instance.ChangeSkillString(null);
    }

    public bool IsHeroSelected(HeroEntity hero) { return selectedHeroes.IndexOf(hero) > -1; }
	#endregion
	
	
	
	public bool CollidesWithPathColliders(Vector2 mousePosition2D)
	{
		List<PolygonCollider2D> pathColliders = DisposableSingleton<MissionController>.instance.map.polygons2D;
		// The result is true if any path polygon contains the point, and false for an empty list.
		foreach(PolygonCollider2D pc in pathColliders)
		{
			if(pc.OverlapPoint(mousePosition2D)) return true;
		}
		return false;
	}

	public void BeginFiringSkill(HeroEntity h)
	{
		// Setting this flag stops camera drags and lets a dragged press still end as a tap.
		isFiringSkill = true;
		h.activeSkill.applyMethod.OnStart();
	}
}
