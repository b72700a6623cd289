/*
 * Turns mouse or touch input on the planet row into taps that select a planet, ignoring drags,
 * long presses and input while a popup is open. Initialize measures the screen, subscribes to
 * stage changes and starts SetBounds, and Update does nothing before it runs. A press records its
 * time and its position scaled by the shorter screen side. Movement past maxTapDistance marks a
 * drag, and a release within maxTapTime without a drag raycasts for a planet.
 */
using System.Collections;
using UnityEngine;

public class StageSelectionInputManager : DisposableSingleton<StageSelectionInputManager>
{
    #region PUBLIC FIELDS

    public Camera planetCamera;
    public Camera uiCamera;
    /// <summary>
    /// A press counts as a tap only if it is released within this many seconds and never moves this
    /// far. The distance is measured in units of the shorter screen side, so 0.07 on a 1080 x 1920
    /// screen is about 76 pixels.
    /// </summary>
    public float maxTapTime = 0.35f;
    public float maxTapDistance = 0.07f;
    public AudioClip tapSound;
    public UIWidget planetCameraBounds;

    #endregion

    #region PRIVATE ATTRIBUTES

    private bool hasInitialized = false;
    private bool inputBlocked = false;
    /// <summary>
    /// The press position divided by minScreenDimension, so distances compare the same way in
    /// portrait and in landscape.
    /// </summary>
    private Vector3 firstFingerStartPosNormalized;
    private float firstFingerStartTime;
    private bool _isDragging = false;
    private float minScreenDimension;

    #endregion

    
    #region PUBLIC PROPERTIES

    public bool isDragging
    {
        get { return _isDragging; }
    }
    
    #endregion

    #region PRIVATE PROPERTIES

    private Vector3 currenFingerNormalizedPosition
    {
        get
        {
            // Divides the whole vector, z included, by the shorter screen side measured in
            // Initialize.
            return Input.mousePosition / minScreenDimension;
        }
    }

    #endregion


    #region GENERAL METHODS

    public void Initialize()
    {
        minScreenDimension = Mathf.Min(Screen.height, Screen.width);
        StageSelectionDirector.instance.onStageChange += HandleonStageChange;
        StartCoroutine(SetBounds());
        hasInitialized = true;
    }

    private void HandleonStageChange()
    {
        // Stopping the coroutine by name first means a quick second change cancels the pending
        // wait, so only the latest stage is applied.
        StopCoroutine("HandleonStageChangeCoroutine");
        StartCoroutine("HandleonStageChangeCoroutine");
    }

    private IEnumerator HandleonStageChangeCoroutine()
    {
        // A return to planet selection waits for the camera animation before enabling the UI
        // camera collider. A move to stage selection disables that collider at once and removes
        // any SpringPosition from the planet camera.
        bool planetSel = StageSelectionDirector.instance.actualStage == StageSelectionDirector.STAGES.PLANET_SELECTION;
        if (planetSel)
        {
            yield return new WaitForSeconds(StageSelectionDirector.ANIM_TIME);
        }
        uiCamera.collider.enabled = planetSel;
        if(!planetSel)
        {
            SpringPosition spring = planetCamera.GetComponent<SpringPosition>();
            if(spring != null)
            {
                Destroy(spring);
            }
        }
    }

    /// <summary>
    /// Waits until every planet is placed, then sets the camera bounds from the smallest to the
    /// largest planet x, with 0 always inside the range. Planets at 0, 300 and 600 give a left edge
    /// at 0 and a width of 600.
    /// </summary>
    private IEnumerator SetBounds()
    {
        while (!PlanetSelectionManager.instance.PlanetsReady())
        {
            yield return null;
        }

        // camera bounds
        float min = 0;
        float max = 0;
        foreach (PlanetPrefabBehaviour p in PlanetSelectionManager.instance.planets)
        {
            min = Mathf.Min(min, p.transform.localPosition.x);
            max = Mathf.Max(max, p.transform.localPosition.x);
        }
        planetCameraBounds.transform.localPosition = min * Vector3.right;
        // The width is truncated to an int, so 600.7 becomes 600.
        planetCameraBounds.width = (int)(max - min);
    }

    #endregion

    #region TOUCH INPUT

    void Update()
    {
        if (!hasInitialized)
        {
            return;
        }
        //Return if popup is open
        if (PopupManager.PopupCount > 0)
        {
            return;
        }

        // The release is checked separately, so a press and a release in the same frame still
        // produce a tap.
        if (Input.GetMouseButtonDown(0))
        {
            OnTouchStart();
        }
        else if (Input.GetMouseButton(0))
        {
            OnTouchStay();
        }

        if (Input.GetMouseButtonUp(0))
        {
            OnTouchEnd();
        }
    }

    void OnTouchStart()
    {
        // A popup open when the press starts blocks the whole gesture; inputBlocked stays set
        // until the next press.
        if (PopupManager.PopupCount > 0)
        {
            inputBlocked = true;
            return;
        }
        inputBlocked = false;
        _isDragging = false;
        firstFingerStartTime = Time.time;
        firstFingerStartPosNormalized = currenFingerNormalizedPosition;
    }

    void OnTouchStay()
    {
        if (inputBlocked || _isDragging)
        {
            return;
        }

        if (Vector3.Distance(firstFingerStartPosNormalized, currenFingerNormalizedPosition) >= maxTapDistance)
        {
            _isDragging = true;
        }
    }

    void OnTouchEnd()
    {
        if (inputBlocked)
        {
            return;
        }

        // With maxTapTime 0.35, a release 0.2 s after the press without a drag is a tap, while a
        // release at 0.4 s does nothing.
        if (Time.time < firstFingerStartTime + maxTapTime && !_isDragging)
        {
            Tap(Input.mousePosition);
        }
        _isDragging = false;
    }

    void Tap(Vector3 mousePosition)
    {
        // Taps are ignored while the selected planet's camera-move tweener is not empty.
        if (PlanetSelectionManager.instance.selectedPlanet != null && !PlanetSelectionManager.instance.selectedPlanet.cameraMove.tweener.isEmpty)
        {
            return;
        }
        Ray ray = planetCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // Only hits on the planet camera's layer count, and the tap sound plays for any such
            // hit even when no planet matches.
            if (hit.collider.gameObject.layer == planetCamera.gameObject.layer)
            {
                if (tapSound != null)
                {
                    Singleton<AudioManager>.instance.PlaySfx(tapSound);
                }

                int planetCount = PlanetSelectionManager.instance.planets.Count;
                for (int k = 0; k < planetCount; k++)
                {
                    PlanetPrefabBehaviour pp = PlanetSelectionManager.instance.planets[k];
                    // Event entries are skipped, so they are never selected.
                    if (pp == null || pp.isEvent)
                        continue;
                    if (pp.mainCollider == hit.collider)
                    {
                        // Switching to another planet re-enables the previous planet's collider.
                        if (PlanetSelectionManager.instance.selectedPlanet != null && PlanetSelectionManager.instance.selectedPlanet != pp)
                        {
                            PlanetSelectionManager.instance.selectedPlanet.mainCollider.enabled = true;
                        }
                        // Tapping the planet already shown in stage selection changes nothing, and
                        // the search simply goes on.
                        if (PlanetSelectionManager.instance.selectedPlanet == pp && StageSelectionDirector.instance.actualStage == StageSelectionDirector.STAGES.STAGE_SELECTION)
                        {
                            continue;
                        }
                        PlanetSelectionManager.instance.selectedPlanet = pp;
                        StageSelectionDirector.instance.ChangeStage(StageSelectionDirector.STAGES.STAGE_SELECTION);
                        return;
                    }
                }
            }
        }       
    }

    #endregion

}
