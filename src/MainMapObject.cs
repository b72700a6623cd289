using System;
using UnityEngine;



#if UNITY_EDITOR
using UnityEditor;
using PigeonCoopToolkit.Navmesh2D;

public class MainMapObject : MonoBehaviour {

  public static string WalkableLayerName = "MiniGameBackground";
  public static string CollisionLayerName = "CollisionObjects";

  public GameObject NewMap;
  public GameObject Background;

  public GameObject NodePointForTowers;
  public GameObject NodePoint1ForPaths;
  public GameObject NodePoint2ForPaths;

  public MapObject CreateMap (string mapId, Material material) {

    // Abort if ID does not exist or is empty
    if ( string.IsNullOrEmpty( mapId ) ) {
      Log.Warning(" Wrong or empty mapId ");
      return null;
    }

    // Create Map object
    NewMap = new GameObject (mapId);
    NewMap.transform.parent = base.transform;
    var mapObject = NewMap.AddComponent<MapObject> ();
    mapObject.id = mapId;

    // Create plane for Background
    Background = GameObject.CreatePrimitive (PrimitiveType.Quad);
    Background.transform.name = "Background";
    Background.transform.parent = NewMap.transform;
    Background.layer = LayerMask.NameToLayer (WalkableLayerName);
    Background.GetComponent<MeshRenderer> ().sharedMaterial = material;

    // Replace the MeshCollider with a BoxCollider2D
    DestroyImmediate (Background.GetComponent<MeshCollider> ());
    Background.AddComponent<BoxCollider2D> ();
    FixeSizeAndPosition ();


    return mapObject;
  }

  // ---------------------
  // Navmesh 2d
  // ---------------------
  public GameObject AddNavMesh2DAsChild (MapObject mapObject, GameObject collisionData, string NavMesh2DName){
    if(mapObject == null){
      Log.Warning("There is no MapObject object to attach Navmesh2D Behavior");
      return null;
    }

    // check if there is a navmesh in the scene
    NavMesh2DBehaviour navMeshInstance = FindObjectOfType<NavMesh2DBehaviour>();
    if (navMeshInstance == null){
      Log.Warning("There is no NavMesh2D Behavior to attach to MapObject object");
      return null;
    }

    // rename the navmesh and asociate it with the MapObject and Collision data as parent
    navMeshInstance.name = NavMesh2DName;
    collisionData.transform.parent = navMeshInstance.transform;
    navMeshInstance.transform.parent = mapObject.transform;

    return navMeshInstance.gameObject;
  }

  public float mapWidth;
  public float mapHeight;

  private void FixeSizeAndPosition () {
    mapWidth = 1024;
    mapHeight = 768;
    Background.transform.localScale = new Vector3 (mapWidth, mapHeight,0);
    Background.transform.position = new Vector3 (mapWidth/2, mapHeight/2,0);

    // Set the size in the Map Object
    NewMap.GetComponent<MapObject> ().SetSize (mapWidth, mapHeight);
  }

  public bool showDetails;

}

#endif
