using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PigeonCoopToolkit.Navmesh2D;


public class MapObject : MonoBehaviour {

  public string id;
  public Vector2 mapSize;
  public bool updatePaths;
  public bool showSafeZone;

  [NonSerialized]public Texture uiSafeZoneGizmo;

  [NonSerialized] public BoxCollider floorCollider;

  private float rows;
  private float columns;
  private float sizeRows = 100;

  private GameObject TowerPoint;
  private GameObject PathElement;
  private GameObject HeroPoint;
	private GameObject CurrentExitIndicator;
  public NavMesh2DBehaviour currentNavMeshInstance;
  public NavMesh2DBehaviour[] navMeshInstances;
  [HideInInspector] public List<BuildableSpot> buildableSpots;
  [HideInInspector] public Dictionary<string, UniSplineComponent> paths;
	public List<PolygonCollider2D> polygons2D;

  //  This helps to keep tidy the children objects
  private GameObject TowerPointList;
  private GameObject PathList;
  private GameObject HeroPointList;
  private GameObject ExitIndicatorList;

  private BuildableSpot[] towerEntities;
  private UniSplineComponent[] pathsEntities;

	[NonSerialized] public GameObject exitIndicators;

  public HeroInitialSpot[] heroInitialSpots;

  [NonSerialized] public SpawnEnemyObject[] enemySpawnPoints;

  [HideInInspector] private List<List<Vector3>> pathsGizmos;
  private bool pathGizmosUpdated;

  public bool showDetails = true;

  public static string COLLISION_LAYER_NAME = "CollisionObjects";

  [HideInInspector] public List<UnityEngine.Object> collisionTextureArray = new List<UnityEngine.Object>();

	public void SetSize (float width, float height) {
    mapSize.x = width;
    mapSize.y = height;
  }

#if UNITY_EDITOR
  void OnDrawGizmos () {
    if (!showDetails) {
      return;
    }
    Vector3 pos = transform.position;
    float z = 0;
    // Draw border square
    Gizmos.color = Color.red;
    Gizmos.DrawLine (new Vector3(pos.x - 100, pos.y - 100, z), new Vector3(mapSize.x + 100, -100, z));
    Gizmos.DrawLine (new Vector3(pos.x - 100, mapSize.y + 100, z), new Vector3(mapSize.x+ 100, mapSize.y + 100, z));
    Gizmos.DrawLine (new Vector3(pos.x - 100, pos.y - 100, z), new Vector3(pos.x - 100, mapSize.y + 100, z));
    Gizmos.DrawLine (new Vector3(mapSize.x + 100, pos.y - 100, z), new Vector3(mapSize.x+ 100, mapSize.y + 100, z));

    Gizmos.color = Color.black;
    rows = Mathf.Floor (mapSize.y / sizeRows);
    columns = Mathf.Floor (mapSize.x / sizeRows);
    float offset = 0;
    for (float r = 0; r < rows + 1; r++) {
      Gizmos.DrawLine(new Vector3(pos.x, pos.y + offset, z), new Vector3(mapSize.x, pos.y + offset, z));
      offset += sizeRows;
    }
    offset = 0;
    for (float c = 0; c < columns + 1; c++) {
      Gizmos.DrawLine(new Vector3(pos.x + offset, pos.y, z), new Vector3(pos.x + offset, mapSize.y, z));
      offset += sizeRows;
    }

    if (updatePaths) {
      OnDrawPathsGizmos ();
    }
  }
#endif

  public BuildableSpot AddNewTowerPoint (Texture textureGizmo) {
    towerEntities = gameObject.transform.GetComponentsInChildren<BuildableSpot>();
    if (towerEntities == null || towerEntities.Length == 0) {
      TowerPointList= new GameObject("TowerPointList");
      TowerPointList.transform.parent = gameObject.gameObject.transform;
    }
    else {
      TowerPointList = towerEntities[0].gameObject.transform.parent.gameObject;
    }

    String name = "towerPoint" + TowerPointList.transform.childCount;
    TowerPoint = new GameObject (name);
    TowerPoint.transform.parent = TowerPointList.transform;

    var buildableSpot = TowerPoint.AddComponent<BuildableSpot>();
    buildableSpot.GizmoTexture = textureGizmo;

    return buildableSpot;
  }

  public UniSplineComponent AddNewPath () {
    pathsEntities = gameObject.transform.GetComponentsInChildren<UniSplineComponent>();
    if (pathsEntities == null || pathsEntities.Length == 0) {
      PathList = new GameObject("PathList");
      PathList.transform.parent = gameObject.gameObject.transform;
    }
    else {
      PathList = pathsEntities[0].transform.parent.gameObject;
    }

    int index = PathList.transform.childCount;
    string name = "path" + index;
    while (Array.Exists(pathsEntities, p => p.uniSplineId == name)) {
      index++;
      name = "path" + index;
    }
    PathElement = new GameObject (name);
    PathElement.transform.parent = PathList.transform;
    UniSplineComponent spline = PathElement.AddComponent<UniSplineComponent>();
    spline.uniSplineId = PathElement.transform.name;

    UpdatePaths ();
    return spline;
  }

  public HeroInitialSpot AddNewHeroPoint (Texture gizmoTexture) {
    var spots = gameObject.transform.GetComponentsInChildren<HeroInitialSpot>();
    if (spots.Length == 0) {
      HeroPointList= new GameObject("HeroPointList");
      HeroPointList.transform.parent = gameObject.gameObject.transform;
    }
    else {
      HeroPointList = spots[0].transform.parent.gameObject;
    }

    String name = "heroPoint" + HeroPointList.transform.childCount;
    HeroPoint = new GameObject (name);
    HeroPoint.transform.parent = HeroPointList.transform;

    var heroSpot = HeroPoint.AddComponent<HeroInitialSpot>();
    heroSpot.GizmoTexture = gizmoTexture;

    return heroSpot;
  }

  // ---------------------
  // Navmesh 2d
  // ---------------------

  public void ActivateCurrentNavMesh2DInstance(){
    NavMesh2D.SetNewNavMeshInstance(currentNavMeshInstance);
  }

  public GameObject AddCollisionTexture (Texture2D collisionTexture){

    return CreateMapCollisionObjects(collisionTexture);

  }

  private GameObject CreateMapCollisionObjects(Texture2D texture){

    // deletes the old collision object with child
    Transform currentCollisionObjects = gameObject.transform.FindChild("CollisionObjects");
    if(currentCollisionObjects != null){
      DestroyImmediate(currentCollisionObjects.gameObject);
    }
    GameObject collisionObjects = new GameObject("CollisionObjects");

    // adds collision sprite objects and renderers
    GameObject collisionBaseSprite = new GameObject("MapCollisions");
    collisionBaseSprite.layer = LayerMask.NameToLayer(COLLISION_LAYER_NAME);
    collisionBaseSprite.transform.parent = collisionObjects.transform;
    SpriteRenderer renderer = collisionBaseSprite.AddComponent<SpriteRenderer>();
    collisionBaseSprite.transform.localScale = new Vector3(100, 100, 0);
    renderer.sprite = Sprite.Create (texture, new Rect(0,0, texture.width, texture.height), new Vector2(0,0));

    // extracts the collision polygons
    var extractor = collisionBaseSprite.AddComponent<Polygon2DExtractor>();
	  extractor.AddNewPolygons();

    // dettach the sprite renderer and the extractor object.
    DestroyImmediate(renderer);
    DestroyImmediate(extractor);

    return collisionObjects;
  }

  public GameObject AddNavMesh2DAsChild (GameObject collisionData, string NavMesh2DName) {

    // check if there is a navmesh in the scene
    NavMesh2DBehaviour navMeshInstance = FindObjectOfType<NavMesh2DBehaviour>();
    if (navMeshInstance == null){
      Log.Warning("There is no NavMesh2D Behavior to attach to MapObject object");
      return null;
    }

    // rename the navmesh and asociate it with the MapObject and Collision data as parent
    navMeshInstance.name = NavMesh2DName;
    collisionData.transform.parent = navMeshInstance.transform;
    navMeshInstance.transform.parent = transform;

    return navMeshInstance.gameObject;
  }

  public float width
  {
    get
    {
      return mapSize.x;
    }
  }

  public float height
  {
    get
    {
      return mapSize.y;
    }
  }

  public Vector2 mapCenter
  {
    get
    {
      return mapSize / 2;
    }
  }

  // -------------------------------------------------------------------------
  // Minigame call this to configure the map object
  // -------------------------------------------------------------------------
  public void Configure () {
    VectorUtils.SetMapHeight(height);
    transform.position = new Vector3( transform.position.x, 0, transform.position.z ) ;

    floorCollider = this.gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
    floorCollider.isTrigger = true;
    floorCollider.center = new Vector3(width/2, height/2,0);
    floorCollider.size = new Vector3(width,height, 0);

    // set buildable spots for this map, and configure it for the current minigame
    buildableSpots = new List<BuildableSpot>( transform.GetComponentsInChildren<BuildableSpot>() );
    foreach(var item in buildableSpots) {
      item.ConfigureForMinigame( MiniGameManager.instance.missionDM.missionType );
    }

    // get all navmesh behaviours and try to generate the quad tree
    navMeshInstances = transform.GetComponentsInChildren<NavMesh2DBehaviour>(true); // gets inactive behaviours too
    foreach( var item in navMeshInstances ){
      item.NodeNodeIndexQuadTree.GenerateQuadTree(item.GenerationInformation.ObstructionColliderLayer);
    }

    // get the spawn points, so enemies start at these points
    enemySpawnPoints = transform.GetComponentsInChildren<SpawnEnemyObject>();

    // get the path objects
    UpdatePaths ();

    // creates the container for the exit indicators
    exitIndicators = new GameObject("ExitIndicators");
    exitIndicators.transform.parent = transform;
    exitIndicators.transform.localScale = Vector3.one;
    exitIndicators.transform.localPosition = Vector3.zero;

    // gets all uni spline components, that are used to path enemies
    foreach (UniSplineComponent path in paths.Values) {

      // check if path has toggled shownExitIndicator
      if(!path.showExitIndicator) continue;

      // creates exit indicator at the end of the path, with correct direction
    	DisposableSingleton<ExitIndicatorFactory>.instance.CreateExitIndicator(path.GerExitIndicatorPoint(), path.GerExitIndicatorDirection(), exitIndicators.transform);
    }

    // get the hero initial points
    heroInitialSpots = transform.GetComponentsInChildren<HeroInitialSpot>();
  }

  // changes the background material shader to an unlit texture shader
  private void FixBGTexture() {
    Transform bgTransform = transform.FindChild ("Background");
    if (bgTransform == null) return;

    MeshRenderer renderer = bgTransform.gameObject.GetComponent<MeshRenderer>();
    if (renderer == null) return;

    renderer.material.shader = Shader.Find ("Unlit/Texture");
  }

  public BuildableSpot GetBuildableSpot (string name) {
    BuildableSpot spot = null;
    foreach (BuildableSpot obj in buildableSpots) {
      if (obj.gameObject.name == name) {
        spot = obj;
        break;
      }
    }
    return spot;
  }

  public void UpdatePaths () {
    paths = new Dictionary<string, UniSplineComponent>();
    UniSplineComponent[] all = transform.GetComponentsInChildren<UniSplineComponent>();
    if (all == null || all.Length == 0) return;

    foreach (UniSplineComponent unispline in all) {
      paths.Add( unispline.uniSplineId, unispline );
    }
    pathsGizmos = null;
    pathGizmosUpdated = true;
  }

  // Start drawing gizmos for all paths
  private void OnDrawPathsGizmos () {
    if (!pathGizmosUpdated) {
      UpdatePaths ();
    }
    if (paths == null || paths.Count == 0) return;

    // Create new gizmos points after the gizmosFrameSkip frame
    if (paths != null && paths.Count > 0 && (++gizmosFrameCounter) % gizmosFrameSkip == 0) {
      CreatePathsGizmos ();
    }
    if (pathsGizmos == null || pathsGizmos.Count == 0) return;

    // Draw Paths
    Gizmos.color = Color.red;
    foreach (List<Vector3> all in pathsGizmos) {
      for (int g = 0; g < all.Count -2; g++) {
        Gizmos.DrawLine (all[g], all[g + 1]);
      }
    }
  }

  private const float GIZMO_TRACK_WIDTH = 35f;
  private const float GIZMO_TRACK_HEIGHT = 20f;
  private int gizmosFrameSkip = 5;
  private int gizmosFrameCounter;

  // Create all points for the paths gizmos
  private void CreatePathsGizmos () {
    pathsGizmos = new List<List<Vector3>>();

    // Create points for both sides of each track path
    foreach (UniSplineComponent spline in paths.Values) {
      pathsGizmos.Add (CreatePointsFromPath (spline, GIZMO_TRACK_WIDTH));
      pathsGizmos.Add (CreatePointsFromPath (spline, -GIZMO_TRACK_WIDTH));
    }
  }

  // Returns set of points for creaing a path in gizmos using the path spline
  private static List<Vector3> CreatePointsFromPath (UniSplineComponent path, float offset) {
    List<Vector3> points = new List<Vector3> ();
    if (path.Spline.Length == 0) return points;

    float step = GIZMO_TRACK_HEIGHT;

    BaseSpline.SplineIterator iter = path.Spline.GetIterator ();
    float offsetPos = 0;
    int iterations = 0;
    while (iter.GetOffsetPercent() < 1) {
      if (iterations > 400) {
        Log.Error ("iterations exceeded the limit, path: " + path.name);
        break;
      }

      Vector3 tangent = iter.GetTangent ();
      tangent.z = 0;
      Vector3 normal = Vector3.Cross (Vector3.forward, tangent).normalized;
      Vector3 offsetPositon = normal * offset;

      // Get path point moved sideways by the offset
      Vector3 exactPoint = iter.GetPosition () + offsetPositon;
      exactPoint.z = GIZMO_TRACK_HEIGHT;

      points.Add (VectorUtils.GetPosition2D (exactPoint));

      iter.SetOffset (offsetPos);
      offsetPos += step;
      iterations++;
   	}
    return points;
  }
}
