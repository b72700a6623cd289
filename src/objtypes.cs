using UnityEngine;


public class SpawnEnemyObject : MonoBehaviour {

  public Texture GizmoTexture;
  private float width;

  private float height;

  public void DrawGizmos() {
    if ( GizmoTexture != null ) {
      width = GizmoTexture.width;
      height = GizmoTexture.height;
      Gizmos.DrawGUITexture (
        new Rect (
          transform.position.x - width / 2,
          transform.position.y + (height),
          width,
          -(height)
        ),
        GizmoTexture
        );
    }
  }

  #if UNITY_EDITOR
  public void OnDrawGizmos () {
    DrawGizmos();
  }

  void OnDrawGizmosSelected () {
    DrawGizmos();
  }
  #endif
}

public class TextureGizmo : MonoBehaviour {

  public Texture GizmoTexture;
  private float width;

  private float height;

  public void DrawGizmos( Color color ) {
    Gizmos.color = color;
    if ( GizmoTexture != null ) {
      width = GizmoTexture.width;
      height = GizmoTexture.height;
      Gizmos.DrawGUITexture (
        new Rect (
          transform.position.x - width / 2,
          transform.position.y + (height / 2),
          width,
          -(height)
        ),
        GizmoTexture
      );
    }
  }
  #if UNITY_EDITOR
  public void OnDrawGizmos () {
    DrawGizmos( Color.grey );
  }

  void OnDrawGizmosSelected () {
    DrawGizmos( Color.blue );
  }
  #endif
}
