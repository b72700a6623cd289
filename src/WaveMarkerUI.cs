/*
 * Holds the live wave markers and tracks which one, if any, has the wave preview open. Selecting a
 * marker through waveMarkerWithPreview moves the check mark, shows or hides the shared preview
 * panel and switches each marker's pulse. The end of any tap clears the selection through
 * HidePreview, except during the tutorial's confirm step. Markers are removed per wave when the
 * wave is called early, or one at a time when a bar runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using Holoville.HOTween;

public class WaveMarkerUI : DisposableSingleton<WaveMarkerUI>
{
    public GameObject extraCreditsContainer;
    public UILabel extraCreditsLabel;
    public Transform waveMarkerDisplayPrefab;
    public WavePreviewController wavePreview;

    public List<WaveMarkerDisplay> waveMarkers;
    private WaveMarkerDisplay _waveMarkerWithPreview;

    /// <summary>
    /// The old marker is reset before the new one is stored, so assigning null clears the preview
    /// and assigning a marker moves the check mark to it. isShowingPreview is set last, after the
    /// panel is active.
    /// </summary>
    public WaveMarkerDisplay waveMarkerWithPreview
    {
        get { return _waveMarkerWithPreview; }
        set {
			if (_waveMarkerWithPreview != null) 
			{
                _waveMarkerWithPreview.isShowingPreview = false;
				_waveMarkerWithPreview.ShowCheckMark = false;
			}

            _waveMarkerWithPreview = value;

			if (_waveMarkerWithPreview != null) 
			{
				_waveMarkerWithPreview.ShowCheckMark = true;
			}

            wavePreview.gameObject.SetActive(_waveMarkerWithPreview != null);

            if (_waveMarkerWithPreview != null)
            {
                _waveMarkerWithPreview.isShowingPreview = true;
            }
        }
    }

    /// <summary>
    /// waveMarkers is created here, so markers can only be added after Start has run.
    /// </summary>
    void Start()
    {
        waveMarkers = new List<WaveMarkerDisplay>();
        DisposableSingleton<InputManager>.instance.onEndTap += HidePreview;
    }

    /// <summary>
    /// Blocked during the confirm steps, so ending a tap cannot close the preview while the
    /// tutorial waits for the player to confirm it.
    /// </summary>
    void HidePreview()
    {
        if (!TutorialState.IsDone)
        {
            if (TutorialState.currentStep == TutorialState.Step.MissionA_ConfirmTapFirstWave
            || TutorialState.currentStep == TutorialState.Step.MissionB_ConfirmTapFirstWave)
            {
                Log.Debug("Hide wave preview blocked for tutorial");
                return;
            }

        }

        waveMarkerWithPreview = null;
    }

    /// <summary>
    /// Configure runs before isShowingPreview is set to false, and that setting starts the marker's
    /// idle pulse.
    /// </summary>
    public void CreateWaveMarkerDisplay(Subwave subwave, bool isFirstWave, Faction faction)
    {
        Transform builderInstance = Instantiate(waveMarkerDisplayPrefab) as Transform;
        var builder = builderInstance.gameObject.GetComponent<WaveMarkerDisplay>();
        waveMarkers.Add(builder);
        builder.transform.parent = transform;

        builder.transform.localScale = Vector3.one;
        builder.transform.localPosition = Vector3.zero;
        builder.Configure(subwave, isFirstWave, faction);
        builder.isShowingPreview = false;

        builder.gameObject.SetForceSide(ForceUtility.GetEnemyForceSide(
            DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide));
    }

    public void RemoveWaveMarkers(Wave wave)
    {
        HidePreview();

        // Walks backwards so that removing an entry does not skip the next one.
        for (int i = waveMarkers.Count - 1; i >= 0; i--)
        {
            WaveMarkerDisplay waveMarker = waveMarkers[i];
            if (wave != waveMarker.subwave.wave)
            {
                continue;
            }
            Destroy(waveMarker.gameObject);
            waveMarkers.Remove(waveMarker);
        }
    }

    public void RemoveWaveMarker(WaveMarkerDisplay waveMarker)
    {
        if (!waveMarkers.Contains(waveMarker))
        {
            Log.Warning("RemoveWaveMarker: waveMarker not found");
            return;
        }

        if(waveMarker == waveMarkerWithPreview)
        {
            HidePreview();
        }

        // Unity defers Destroy to the end of the frame, but the list entry is removed at once.
        Destroy(waveMarker.gameObject);
        waveMarkers.Remove(waveMarker);
    }

    /// <summary>
    /// Shows the coin popup at the given position and floats it 50 local units up over one second
    /// before hiding it; each call restarts from the given position.
    /// </summary>
    public void ShowExtraCredits(int extraCredits, Vector3 pos)
    {
        extraCreditsLabel.SetLocalizationParameters(new object[] { extraCredits });
        extraCreditsContainer.transform.position = pos;
        extraCreditsContainer.SetActive(true);

        HOTween.To(extraCreditsContainer.transform, 1, new TweenParms()
            .Prop("localPosition", extraCreditsContainer.transform.localPosition + 50 * Vector3.up)
            .OnComplete(delegate
        {
            extraCreditsContainer.SetActive(false);
        }));
    }
}
