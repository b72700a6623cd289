/*
 * Places one entry of the planet-selection row, either a world whose planet asset loads
 * asynchronously or an event that needs no asset. The ready flag reports when the entry has been
 * placed. The name, description and index properties read from the world or the event data,
 * depending on the type set by Configure.
 */
using UnityEngine;
using System.Collections;

public class PlanetPrefabBehaviour : MonoBehaviour
{
    public enum PLANET_TYPE
    {
        PLANET,
        EVENT
    }

    /// <summary>
    /// Set only by Configure; until then it holds PLANET, the enum's first value.
    /// </summary>
    private PLANET_TYPE planetType;
    public Collider mainCollider;
    public float planetRotationSpeed = .1f;
    public CameraMove cameraMove;
    public PrefabProxy planetPrefab;
    public WorldDM worldDM;

    public SWTDEventDM eventDM;

    /// <summary>
    /// Becomes true at the end of CreatePlanet, or at once for an event;
    /// PlanetSelectionManager.PlanetsReady waits on it.
    /// </summary>
    private bool _ready = false;

    public bool isEvent
    {
        get
        {
            return planetType == PLANET_TYPE.EVENT;
        }
    }

    public bool ready
    {
        get
        {
            return _ready;
        }
    }

    public string planetName
    {
        get
        {
            if (planetType == PLANET_TYPE.PLANET)
            {
                return worldDM.name;
            }
            else
            {
                return eventDM.name;
            }
        }
    }

    public string planetDescription
    {
        get
        {
            if (planetType == PLANET_TYPE.PLANET)
            {
                return worldDM.description;
            }
            else
            {
                return eventDM.description;
            }
        }
    }

    public string planetIndex
    {
        get
        {
            if (planetType == PLANET_TYPE.PLANET)
            {
                return worldDM.planetIndex;
            }
            else
            {
                // Events have no index of their own, so a localized event title is returned in its
                // place.
                return Singleton<AppLocalization>.instance.Get("UI_EventTitle");
            }
        }
    }

    void Start()
    {
        cameraMove.p0 = DisposableSingleton<StageSelectionDirector>.instance.mainCameraTripod;
    }

    public void Configure(WorldDM world, float offset)
    {
        worldDM = world;
        planetType = PLANET_TYPE.PLANET;
        StartCoroutine(CreatePlanet(offset));
    }

    /// <summary>
    /// Events are placed immediately at offset on x, with their collider disabled so taps cannot
    /// select them.
    /// </summary>
    public void Configure(SWTDEventDM eventDM, float offset)
    {
        this.eventDM = eventDM;
        this.planetType = PLANET_TYPE.EVENT;
        transform.localPosition = offset * Vector3.right;
        mainCollider.enabled = false;
        _ready = true;
    }

    private IEnumerator CreatePlanet(float offset)
    {
        if(planetType == PLANET_TYPE.PLANET)
        {
            yield return StartCoroutine(planetPrefab.ChangeAssetCoroutine(worldDM.planetAssetName, worldDM.planetBundle));
        }

        // If the asset loaded, the root takes the x offset plus the prefab's own y and z, and the
        // prefab is zeroed under it so it does not shift twice. If the asset did not load, the
        // entry stays where it was but is still marked ready.
        if (planetPrefab.Prefab != null)
        {
            Vector3 planetPosition = new Vector3(offset, planetPrefab.Prefab.transform.localPosition.y, planetPrefab.Prefab.transform.localPosition.z);
            gameObject.transform.localPosition = planetPosition;
            planetPrefab.Prefab.transform.localPosition = Vector3.zero;
        }
        _ready = true;
    }
    
}
