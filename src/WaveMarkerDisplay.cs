/*
 * Places an edge-of-screen marker for an incoming subwave, with an arrow aimed at where the
 * subwave's path starts, and times how markers turn into spawned waves. Static coroutines wait on
 * MiniGameManager's shared hasStarted flag and waveStartTime, call SpawnWaveMarkers to create
 * markers through WaveMarkerUI, then call Wave.Spawn once wave.waiting is cleared or the wave's
 * start time arrives. Tapping a marker makes it the preview marker, and tapping it again runs
 * OnCallEarly. OnCallEarly clears wave.waiting, pays coins scaled by the bar and removes the
 * wave's markers. Otherwise the bar drains down to the wave start, and then the marker removes
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using BridaFen.Common.Singleton;

public class WaveMarkerDisplay : MonoBehaviour
{

    const float MAX_PATH_DISTANCE = 50f;
    public UISprite barSprite;
    public Transform arrowContainer;
    public Collider myCollider;
    public AudioClip selectSFX;
    public GameObject CheckMarker;
    public Subwave subwave;

    /// <summary>
    /// World position of the first point on the subwave's path, set in Configure and projected
    /// again every frame.
    /// </summary>
    private Vector3 spawnPos;
    private Vector3 nextPos;
    private bool _isShowingPreview;

    /// <summary>
    /// Turning the preview off starts the idle pulse, and turning it on needs no call here because
    /// the pulse loop polls this flag and stops itself. The coroutine is hosted on the WaveMarkerUI
    /// singleton, so it can outlive this marker.
    /// </summary>
    public bool isShowingPreview
    {
        get { return _isShowingPreview; }
        set
        {
            _isShowingPreview = value;
            if(!_isShowingPreview)
            {
                DisposableSingleton<WaveMarkerUI>.instance.StartCoroutine(AnimateWaveMarker());
                
            }
        }
    }

	/// <summary>
	/// Only one of the check mark and the faction icon is visible at a time: setting true shows the
	/// mark and hides forceFaction.
	/// </summary>
	public bool ShowCheckMark
	{
		get 
		{
			return CheckMarker.activeSelf;
		}
		set 
		{
			CheckMarker.SetActive(value);
			forceFaction.gameObject.SetActive(!value);
		}
	}

    /// <summary>
    /// Duration in seconds of each half of the pulse, and the scale reached at its peak; both are
    /// used by AnimateWaveMarker.
    /// </summary>
    public float animationSpeed = 0.5f;
    public float animationScale = 1.2f;

    public ForceFactionUIController forceFaction;
	
	/// <summary>
	/// On an unknown path name this logs and returns before the faction, position, check mark and
	/// bar are set up. The first wave gets no draining bar, because its timing only begins when the
	/// player calls it.
	/// </summary>
	public void Configure(Subwave _subwave, bool isFirstWave, Faction faction)
	{
		subwave = _subwave;
		if(!DisposableSingleton<MissionController>.instance.map.paths.ContainsKey(subwave.subwaveDM.pathName))
		{
			Log.Error("Couldn't find path of id " + subwave.subwaveDM.pathName + " on subwave of id " + subwave.subwaveDM.id);
			return;
		}

		forceFaction.OnUpdateFaction(faction);

		UniSplineComponent path = DisposableSingleton<MissionController>.instance.map.paths[subwave.subwaveDM.pathName];
        BaseSpline.SplineIterator iterator = path.Spline.GetIterator();
        spawnPos = iterator.GetPosition();

		
        UpdatePosition();

		ShowCheckMark = false;
        if (!isFirstWave)
        {
            StartCoroutine(UpdateBarCoroutine());
        }
    }

	void Update()
	{
		UpdatePosition();
	}
    /// <summary>
    /// Projects the path start through the game camera into viewport coordinates and clamps them to
    /// x 0.1–0.9 and y 0.13–0.82. It then maps them back through the UI camera, so an off-screen
    /// start pins the marker near the screen edge. The arrow aims from the marker at the unclamped
    /// point: for a start at viewport x -0.3, the marker sits at x 0.1 and the arrow points left.
    /// </summary>
    private void UpdatePosition()
    {

        Vector3 worldPos = DisposableSingleton<Director>.instance.miniGameCamera.WorldToViewportPoint(spawnPos);
        Vector3 originalWorldPos = worldPos;
        worldPos.x = Mathf.Clamp(worldPos.x, 0.1f, 0.9f);
        worldPos.y = Mathf.Clamp(worldPos.y, 0.13f, 0.82f);

		Vector3 screenPos = DisposableSingleton<UIManager>.instance.mainCamera.ViewportToWorldPoint(worldPos);
		screenPos.z = DisposableSingleton<UIManager>.instance.mainCamera.transform.position.z;
		transform.position = screenPos;

        screenPos = DisposableSingleton<UIManager>.instance.mainCamera.ViewportToWorldPoint(originalWorldPos);
        Vector2 dirVector = VectorUtils.GetPosition2D(screenPos - arrowContainer.position);
        // Vector2.Angle is unsigned (0 to 180), so the sign of dir.y picks the rotation direction.
        // A direction of (0,-1) gives 90, and because y is below zero the result is a -90 degree
        // turn about z.
        float angle = Vector2.Angle(dirVector, Vector2.right);
        arrowContainer.eulerAngles = dirVector.y > 0 ? angle * Vector3.forward : angle * Vector3.back;
    }

    /// <summary>
    /// Keeps the bar full for additionalWaveSpeedUpTime of mini-game time, then drains it linearly
    /// to zero at the wave start, and finally removes this marker. Example: if the drain begins at
    /// time 10 with endTime 30, fill at time 20 is (30 - 10 - 10) / 20 = 0.5. The null checks end
    /// the coroutine quietly once the mini-game objects are gone.
    /// </summary>
    IEnumerator UpdateBarCoroutine()
    {
        float remainingTime = ClientDataModel.current.generalConfigDM.additionalWaveSpeedUpTime;

        barSprite.fillAmount = 1f;

        while(remainingTime > 0)
        {
            if(MiniGameRealTime.instance == null)
            {
                yield break;
            }
            remainingTime -= MiniGameRealTime.instance.deltaTime;
            yield return null;
        }

        if (MiniGameRealTime.instance == null)
        {
            yield break;
        }

        float initialTime = MiniGameRealTime.instance.time;
        // Same formula as the wave start time in ShowWaveMarker, but it is read only once here, so
        // later changes to waveReducedTime do not reshape this bar.
        float endTime = subwave.wave.waveDM.delay + DisposableSingleton<MiniGameManager>.instance.waveStartTime - DisposableSingleton<MiniGameManager>.instance.waveReducedTime;
        float totalSeconds = endTime - initialTime;
	
        while(MiniGameRealTime.instance.time < endTime)
        {
            if (MiniGameRealTime.instance == null)
            {
                yield break;
            }
            barSprite.fillAmount = (totalSeconds - (MiniGameRealTime.instance.time - initialTime)) / totalSeconds;
            yield return null;
        }

        if(DisposableSingleton<WaveMarkerUI>.instance == null)
        {
            yield break;
        }
        DisposableSingleton<WaveMarkerUI>.instance.RemoveWaveMarker(this);
    }

    /// <summary>
    /// The first tap selects this marker as the preview, and a tap while it already shows the
    /// preview calls the wave early. During the tutorial's first-wave tap step, the selecting tap
    /// also advances the tutorial.
    /// </summary>
    void OnClick()
    {
		if (DisposableSingleton<InputManager>.instance == null)
			return;

        DisposableSingleton<InputManager>.instance.UntapSelectedSpot();

        if(isShowingPreview)
        {
            OnCallEarly();
        }
        else
        {
            if (!TutorialState.IsDone)
            {
                if (TutorialState.currentStep == TutorialState.Step.MissionA_TapFirstWave
                    || TutorialState.currentStep == TutorialState.Step.MissionB_TapFirstWave)
                    TutorialState.Advance();
            }

            if(DisposableSingleton<WaveMarkerUI>.instance == null)
            {
                return;
            }
            DisposableSingleton<WaveMarkerUI>.instance.waveMarkerWithPreview = this;
                
        }
    }

    /// <summary>
    /// Releases this subwave's wave ahead of time. In an arena event that has started, calling
    /// early is refused and only the preview is cleared. Before the mission starts, this call
    /// starts the clock and pays nothing. After that, the reward is fill times
    /// maxCoinsPerEarlyWave: fill 0.4 with 25 max coins gives 10 coins.
    /// </summary>
    public void OnCallEarly()
    {
        if (!TutorialState.IsDone)
        {
            if(TutorialState.currentStep == TutorialState.Step.MissionA_ConfirmTapFirstWave
            || TutorialState.currentStep == TutorialState.Step.MissionB_ConfirmTapFirstWave)
                TutorialState.Advance();
        }

        if (DisposableSingleton<MiniGameManager>.instance.IsPlayingEventOfType(SWTDEventType.ARENA) && DisposableSingleton<MiniGameManager>.instance.hasStarted)
        {
            DisposableSingleton<WaveMarkerUI>.instance.waveMarkerWithPreview = null;
            return;
        }

        if (!DisposableSingleton<MiniGameManager>.instance.hasStarted)
        {
            DisposableSingleton<MiniGameManager>.instance.waveStartTime = MiniGameRealTime.instance.time;
            DisposableSingleton<MiniGameManager>.instance.hasStarted = true;
        }
        else
        {
            int creditsToAdd = Mathf.RoundToInt(barSprite.fillAmount * ClientDataModel.current.missionsControlVarsDM.maxCoinsPerEarlyWave);
            DisposableSingleton<Wallet>.instance.Deposit(creditsToAdd);
            DisposableSingleton<MiniGameManager>.instance.AddCoinsForEarlyWave(creditsToAdd);
            DisposableSingleton<MiniGameManager>.instance.coinsAddedCallEarlyWave += creditsToAdd;
            if(this != null)
                DisposableSingleton<WaveMarkerUI>.instance.ShowExtraCredits(creditsToAdd, transform.position);
        }

        // Clearing this flag is what the waiting loops in ShowFirstWaveMarker and ShowWaveMarker
        // poll for before spawning.
        subwave.wave.waiting = false;

        AudioManager.instance.PlaySfx(DisposableSingleton<InputManager>.instance.defaultCallWaveEarlySound, 0f, -1f, false, 1f, false);

        // Destroys every marker of this wave, this one included, and closes the preview.
        DisposableSingleton<WaveMarkerUI>.instance.RemoveWaveMarkers(subwave.wave);
    }

    /// <summary>
    /// Opening wave: shows its markers without a draining bar and waits, with no time limit, until
    /// a call early clears wave.waiting. That call also starts the mission clock.
    /// </summary>
    public static IEnumerator ShowFirstWaveMarker(Wave wave)
    {
        SpawnWaveMarkers(wave, true);
        DynamicTutorialsState.instance.CheckWave(DisposableSingleton<MiniGameManager>.instance.missionDM.id, wave.waveDM.id, DisposableSingleton<MissionController>.instance.missionDM.forceSide);

        while (wave.waiting)
        {
            yield return null;
        }

        Log.Debug("Spawned wave: " + wave.waveDM.id);
        wave.Spawn();
    }

    /// <summary>
    /// Arena version of the opening wave: starts the clock and spawns at once, with no markers
    /// shown.
    /// </summary>
    public static IEnumerator TriggerFirstArenaWave(Wave wave)
    {
        DisposableSingleton<MiniGameManager>.instance.waveStartTime = MiniGameRealTime.instance.time;
        DisposableSingleton<MiniGameManager>.instance.hasStarted = true;
        wave.waiting = false;
        DynamicTutorialsState.instance.CheckWave(DisposableSingleton<MiniGameManager>.instance.missionDM.id, wave.waveDM.id, DisposableSingleton<MissionController>.instance.missionDM.forceSide);
        Log.Debug("Spawned wave: " + wave.waveDM.id);
        wave.Spawn();
        yield break;
    }

    /// <summary>
    /// Waits for the mission clock, then shows markers when time reaches the wave start minus the
    /// preview duration and grace period. It spawns at the wave start, or earlier if the wave is
    /// called early.
    /// </summary>
    public static IEnumerator ShowWaveMarker(Wave wave, bool lastWave = false)
    {
        while(!DisposableSingleton<MiniGameManager>.instance.hasStarted)
        {
            yield return null;
        }

		float waveStartTime, showMarkerTime;
		// Recomputed every frame, so any change to waveStartTime or waveReducedTime while waiting
		// moves the show time; the do-while yields at least one frame. Example: a wave start of
		// 60, preview 10 and grace 5 give markers at 45, and the show time is never below 0.
		do {
			waveStartTime = DisposableSingleton<MiniGameManager>.instance.waveStartTime + wave.waveDM.delay - DisposableSingleton<MiniGameManager>.instance.waveReducedTime;
			showMarkerTime = Mathf.Max(0f, waveStartTime - ClientDataModel.current.missionsControlVarsDM.wavePreviewDuration - ClientDataModel.current.generalConfigDM.additionalWaveSpeedUpTime);
			yield return null;
		} while (MiniGameRealTime.instance.time < showMarkerTime);
        if(DisposableSingleton<MissionController>.instance.missionFinished)
        {
            yield break;
        }

        DynamicTutorialsState.instance.CheckWave(DisposableSingleton<MiniGameManager>.instance.missionDM.id, wave.waveDM.id, DisposableSingleton<MissionController>.instance.missionDM.forceSide);
        // A wave that has already spawned gets no markers.
        if (wave.hasSpawned)
        {
            yield break;
        }

        SpawnWaveMarkers(wave, false);

        Log.Debug("Showing markers wave: " + wave.waveDM.id);
        // Leaves when the player calls early (waiting cleared) or when the start time computed
        // above is reached.
        while(wave.waiting && MiniGameRealTime.instance.time < waveStartTime)
        {
            yield return null;
        }
        if (lastWave)
        {
            if (ClientDataModel.current.waveDialogsDM.ContainsKey(wave.waveDM.id))
                DisposableSingleton<UIManager>.instance.ShowFinalWaveBossWarning();
            else
                DisposableSingleton<UIManager>.instance.ShowFinalWaveWarning();
        }
        Log.Debug("Spawned wave: " + wave.waveDM.id);
        wave.Spawn();
        DisposableSingleton<MiniGameManager>.instance.ReportWavePassed(DisposableSingleton<MissionController>.instance.wavesSpawned - 1, false);
        DisposableSingleton<UIManager>.instance.ResetFastFwdClick();
    }

    /// <summary>
    /// Spawns a wave as soon as the clock has started, with no markers or preview. It stops
    /// silently if the mission has finished, an arena event has no time left, or the wave has
    /// already spawned.
    /// </summary>
    public static IEnumerator TriggerNormalWave(Wave wave, bool lastWave = false)
    {
        while (!DisposableSingleton<MiniGameManager>.instance.hasStarted)
        {
            yield return null;
        }

		if (DisposableSingleton<MissionController>.instance.missionFinished) 
		{
			yield break;
		}

		if(DisposableSingleton<MiniGameManager>.instance.IsPlayingEventOfType(SWTDEventType.ARENA) && DisposableSingleton<EventArenaTimerController>.instance.arenaTimeLeft <= 0)
		{
			yield break;
		}

		DynamicTutorialsState.instance.CheckWave(DisposableSingleton<MiniGameManager>.instance.missionDM.id, wave.waveDM.id, DisposableSingleton<MissionController>.instance.missionDM.forceSide);
		if (wave.hasSpawned)
        {
            yield break;
        }

		wave.waiting = false;
        if (lastWave)
        {
            if (ClientDataModel.current.waveDialogsDM.ContainsKey(wave.waveDM.id))
                DisposableSingleton<UIManager>.instance.ShowFinalWaveBossWarning();
            else
                DisposableSingleton<UIManager>.instance.ShowFinalWaveWarning();
        }
        Log.Debug("Spawned wave: " + wave.waveDM.id);
        wave.Spawn();
        DisposableSingleton<MiniGameManager>.instance.ReportWavePassed(DisposableSingleton<MissionController>.instance.wavesSpawned - 1, false);
        DisposableSingleton<UIManager>.instance.ResetFastFwdClick();
    }

    /// <summary>
    /// Creates at most one marker per starting spot, then refreshes the shared wave preview with
    /// the whole wave. A path is skipped if its name was already seen or its start lies within 50
    /// units (squared distance under 2500) of a recorded start. A recorded start blocks nearby
    /// paths even when its own marker is hidden.
    /// </summary>
    private static void SpawnWaveMarkers(Wave wave, bool isFirstWave)
    {
        wave.waveMarkerSpawnedAt = MiniGameRealTime.instance.time;

        Dictionary<string, Vector2> paths = new Dictionary<string, Vector2>();

        foreach (Subwave subwave in wave.subwaves)
        {
            if (paths.ContainsKey(subwave.subwaveDM.pathName))
            {
                continue;
            }

            if (!DisposableSingleton<MissionController>.instance.map.paths.ContainsKey(subwave.subwaveDM.pathName))
            {
                Log.Error("subwaveDM.id:" + subwave.subwaveDM.id + " subwaveDM.pathName: " + subwave.subwaveDM.pathName + " not found in map.paths!");
            }
            UniSplineComponent path = DisposableSingleton<MissionController>.instance.map.paths[subwave.subwaveDM.pathName];
            BaseSpline.SplineIterator iterator = path.Spline.GetIterator();
            Vector2 pos = VectorUtils.GetPosition2D(iterator.GetPosition());
            string repeatedPathKey = null;
            foreach (string key in paths.Keys)
            {
                if ((paths[key] - pos).sqrMagnitude < 2500)
                {
                    repeatedPathKey = key;
                    break;
                }
            }
            if (repeatedPathKey != null)
            {
                continue;
            }
            paths.Add(subwave.subwaveDM.pathName, pos);
            // A marker shows unless the subwave hides it, or unless both the wave delay and the
            // subwave delay exceed noticeSubwaveNotificationDuration. With that duration at 5, a
            // wave delay of 10 and a subwave delay of 2 still show a marker.
            if (! ( subwave.subwaveDM.hideSubWaveMarker  || ( wave.waveDM.delay > ClientDataModel.current.missionsControlVarsDM.noticeSubwaveNotificationDuration && subwave.subwaveDM.delay > ClientDataModel.current.missionsControlVarsDM.noticeSubwaveNotificationDuration )))
            {
                DisposableSingleton<WaveMarkerUI>.instance.CreateWaveMarkerDisplay(subwave, isFirstWave, DisposableSingleton<MiniGameManager>.instance.missionDM.enemyFaction);
            }
            Log.Debug("SubWave {0} will not show any marker ...", subwave.subwaveDM.id);
        }

        DisposableSingleton<WaveMarkerUI>.instance.wavePreview.gameObject.SetForceSide(ForceUtility.GetEnemyForceSide(
            DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide));
        DisposableSingleton<WaveMarkerUI>.instance.wavePreview.Configure(wave);
    }

    /// <summary>
    /// Pulses the marker between scale 1 and animationScale, animationSpeed seconds each way, until
    /// the preview flag turns on. Each half polls the flag every frame; when it turns on, the half
    /// kills its tween and snaps the scale back to 1. The this != null checks cover the marker
    /// being destroyed while the coroutine keeps running on WaveMarkerUI.
    /// </summary>
    private IEnumerator AnimateWaveMarker()
    {
        while (!isShowingPreview)
        {
            bool ready = false;
            Tweener t = HOTween.To(transform, animationSpeed, new TweenParms()
                .Prop("localScale", animationScale * Vector3.one)
                .OnComplete(delegate
                {
                    ready = true;
                }));

            while (!ready)
            {
                if (isShowingPreview)
                {
                    t.Kill();
                    if (this != null)
                    {
                        transform.localScale = Vector3.one;
                    }
                    yield break;
                }

                yield return null;
            }

            ready = false;

            if (this == null)
            {
                Log.Warning("WaveMarkerDisplay.AnimateWaveMarker null reference 1");
                yield break;
            }

            t = HOTween.To(transform, animationSpeed, new TweenParms()
                .Prop("localScale", Vector3.one)
                .OnComplete(delegate
                {
                    ready = true;
                }));

            while (!ready)
            {
                if (isShowingPreview)
                {
                    t.Kill();
                    if (this != null)
                    {
                        transform.localScale = Vector3.one;
                    }
                    yield break;
                }
                yield return null;
            }

        }

        if (this != null)
        {
            transform.localScale = Vector3.one;
        }
    }
    
}
