using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Runtime.InteropServices;

/// <summary>
/// Moves targetCameraBox between viewpoints by reparenting it to the target and tweening its local
/// position and rotation to identity.
/// </summary>
public class CameraMove : MonoBehaviour
{
    
    #region Configurable
    public Transform p0;                                // The 1st position of our tween
    public Transform p1;                                // The 2nd position of our tween
    /// <summary>
    /// Created in Awake and parented to this object. PlayMove places it at the converted screen
    /// point so it can serve as a tween target like p0 or p1.
    /// </summary>
    private GameObject screenToWorldReference;         // A clean GO that will hold the transform of translated screen point
    [Tooltip("Use Screen To World instead of basic world position using P1")]
    public bool useScreenToWorld = false;                // If true, use Screen To World viewport conversion
    [Range(-1.0f, 1.0f)]
    [Tooltip("Offset in X axis to move camera")]
    public float screenToWorldPercentX = 0.0f;      // Custom offset when using Screen To World, if > 0 will move right, else left
    [Range(-1.0f, 1.0f)]
    [Tooltip("Offset in Y axis to move camera")]
    public float screenToWorldPercentY = 0.0f;          // Custom offset when using Screen To World, if > 0 will move up, else down
    public float zOffset = 0.0f;
    public float moveTime = 2.0f;                       // Default time of movement
    public GameObject targetCameraBox;                  // The GO we are going to move
    #endregion
    
    private Tweener _tweener;                            // The tweener that controls our positions
    public Tweener tweener                              // Public Getter for _tweener
    {
        get{ return _tweener;}
    }
    
    private Camera _uiFrontCamera;                          // Cached UI Camera
    
    /// <summary>
    /// POSITION is an enum to reference our position points P0 for START and P1 for END
    /// P0 is the opposite point to P1 (i.e. go to P1 = go to P0 reversed, go to P0 = go 
    /// far from P1), this is used to avoid magic values when calling Play methods
    /// </summary>
    public enum POSITION{
        START,
        END
    }
    
    void Awake()
    {
        screenToWorldReference = new GameObject("ScreenToWorldReference");
        screenToWorldReference.transform.parent = this.gameObject.transform;
        screenToWorldReference.transform.position = Vector3.zero;
        screenToWorldReference.transform.rotation = new Quaternion(0,0,0,0);
        // Screen-to-world conversion uses the main camera cached here, so that camera must exist
        // by Awake.
        _uiFrontCamera = Camera.main;
    }
    
    /// <summary>
    /// Plays the camera movement gently easing to desired point.
    /// </summary>
    public void PlayMove([Optional, DefaultParameterValue(-1.0f)] float duration, // Total movement duration (if not specified, use default time)
                         [Optional, DefaultParameterValue(POSITION.END)] POSITION targetPosition) // Target position, use POSITION enum 
                                                                  
    {
        //If there was a previous tween, stop it
        if(_tweener != null)
        {
            // Killing the running tween stops two tweens fighting over the same transform when
            // moves are requested back to back.
            _tweener.Kill();
        }
        //If we didn't specified a duration period, use the default time
        if(duration < 0)
        {
            duration = this.moveTime;
        }
        
        //Configure the parent of the moving box depending the target position
        Transform goTarget;
        //In case we want to move in the opposite position
        if(targetPosition == POSITION.START)
        {
            goTarget = p0;
        }
        //Decide if we want to use Screen To Real World Conversion or not, then set positions accordingly
        else if(useScreenToWorld)
        {
            //Screen To World Transformation
            float offsetY = (float)Screen.height * screenToWorldPercentY; //Choose between 0 and Screen.height
            float offsetX = (float)Screen.width * screenToWorldPercentX; // Choose between 0 and Screen.width
            Vector3 screenPosition = _uiFrontCamera.ScreenToWorldPoint(new Vector3((float)offsetX, (float)offsetY, 1));
            //Hack
            float offsetCamX = (this.gameObject.transform.position.x - _uiFrontCamera.transform.position.x);
            float offsetCamY = (this.gameObject.transform.position.y - _uiFrontCamera.transform.position.y);
            screenPosition.x += offsetCamX;
            screenPosition.y += offsetCamY;
            // Depth is fixed to zOffset instead of the converted depth of 1 unit.
            screenPosition.z = zOffset;
            screenToWorldReference.transform.position = screenPosition;
            goTarget = screenToWorldReference.transform;
        }
        //In case we want to go to the "basic" viewpoint P1
        else
        {
            goTarget = p1;   
        }
             
        // We change the parent of our moving box to avoid any interference from other 
        // object movement that could alter our camera position
        targetCameraBox.transform.parent = goTarget;
        
        //Tween it
        _tweener = HOTween.To(targetCameraBox.transform, //Object to tween
            duration, //Duration of the tween
            new TweenParms()
            .Prop("localPosition", Vector3.zero)
            .Prop("localRotation", Quaternion.identity)
            .Ease(EaseType.EaseOutSine)
            .UpdateType(UpdateType.TimeScaleIndependentUpdate)
        );
    }

    /// <summary>
    /// Plays the camera movement suddenly and at the position specified
    /// </summary>
    public void PlayInstant(bool reversed = false)
    {
        Transform goTarget = p1;   

        if(reversed)
        {
            goTarget = p0;
        }
        // No tween runs here. Any tween still running from PlayMove is not killed and may keep
        // moving the box.
        targetCameraBox.transform.parent = goTarget;

        //Apply
        targetCameraBox.transform.localPosition = Vector3.zero;
        targetCameraBox.transform.localRotation = Quaternion.identity;
    }       
    
    #region Coroutines
    /// <summary>
    /// Plays Camera movement between the 2 states, back and forth.
    /// </summary>
    public void PlayAndBack(float movementDuration = -1.0f, // Total movement duration, use -1.0f to let default time be used
                            float pauseDuration = 0.3f) // Total duration of the pause state between back and forth
    {
        // The same duration is used both ways. The pause starts once the outward move has finished.
        StartCoroutine(PlayAndBackCoroutine(movementDuration, movementDuration, pauseDuration));
    }

    IEnumerator PlayAndBackCoroutine(float inDuration = -1.0f, float outDuration = -1.0f, float pauseDuration = 0.3f)
    {
        PlayMove(inDuration, POSITION.END);
        Tweener outward = _tweener;
        while (!outward.isComplete && !outward.destroyed)
        {
            yield return null;
        }
        // WaitForSeconds uses scaled time, unlike the tween, so a time scale of 0 stalls the
        // return.
        yield return new WaitForSeconds(pauseDuration);
        PlayMove(outDuration, POSITION.START);
    }
    #endregion
}
