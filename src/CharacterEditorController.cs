/*
 * Runs a test scene for character assets. Start shifts the add-layer button, fits the camera and
 * spawns a hero and an enemy from the character prefab stored in CharacterEditorReferences. The
 * hero's attack and special attack actions are chosen from the types set there, and the hero
 * targets the enemy. UI buttons and keys then play animations, attack, change the minigame time
 * scale, and build particle layer templates under the hero's particles container. Most handlers
 * use testHero, so they rely on LoadCharacters having run in Start.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

using BridaFen.Common.Singleton;

public class CharacterEditorController : MonoBehaviour
{
    public Camera minigameCamera;
    public GameObject entityPrefab;
    public GameObject addLayerButton;
    
    private TestHeroEntity			testHero;
    private TestEnemyEntity			testEnemy;
    /// <summary>
    /// Transformer object of the most recently created particle template; it stays null until the
    /// first template is made, and OnAddLayer adds its layers here.
    /// </summary>
    private GameObject              actualParentTransformer;

    /// <summary>
    /// Normal zoom is 1; the Z key toggles it with 1.5.
    /// </summary>
    private float					currentZoomLevel = 1f;

    private Transform particlesContainer
    {
        get
        {
            // This reads through testHero, so it is only usable after LoadCharacters.
            return testHero.entityPrefabBehaviour.particlesContainer;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // The button starts 120 units left of its placed spot; the first particle template later
        // tweens it to x = 0.
        addLayerButton.transform.localPosition += Vector3.left * 120f;
        SetZoom( currentZoomLevel );
        
        LoadCharacters();
    }

    void SetZoom( float zoomLevel )
    {
        // original camera setup is meant for a target size of 1024x768
        // change the size to match our target aspect ratio
        float orthoSize = 768f;
        float screenAspectRatio = (float)Screen.width / (float)Screen.height;
        // Width the 768-unit height would cover at the current screen aspect.
        float orthoWidth = orthoSize * screenAspectRatio;
        
        // On a 16:9 screen the width is 768 × 1.78 ≈ 1365, which is above 1024, so the size
        // becomes 1024 / 1.78 ≈ 576. A 4:3 screen gives exactly 1024 and keeps 768. Either way the
        // view fits within 1024 × 768.
        if( orthoWidth > 1024f )
            orthoSize = 1024f / screenAspectRatio;
        
        // set the camera size
        minigameCamera.orthographicSize = orthoSize * 0.5f / zoomLevel;
        
        currentZoomLevel = zoomLevel;
        
        // keep camera position centered
        minigameCamera.transform.position = new Vector3( 512f, 384f, -1500f );
    }

    void LoadCharacters()
    {
        // A missing prefab is only logged, and execution carries on to the Instantiate call.
        if( DisposableSingleton<CharacterEditorReferences>.instance.characterPrefab == null )
            Debug.LogError( "Missing character prefab" );

        // This first copy of the character prefab goes to the hero; the enemy gets its own copy
        // further down.
        GameObject characterPrefab = (GameObject)GameObject.Instantiate( DisposableSingleton<CharacterEditorReferences>.instance.characterPrefab );
        BaseAssetController characterAssetController = characterPrefab.GetComponent<BaseAssetController>();
        {
            GameObject hero = (GameObject)GameObject.Instantiate( entityPrefab, Vector3.zero, Quaternion.identity );
            hero.name = "TestHero";
            testHero = hero.AddComponent(typeof(TestHeroEntity)) as TestHeroEntity;
            testHero.assetController = characterAssetController;
            // The asset is parented under the entity's prefab proxy and reset to unit scale and
            // zero offset, so it sits at the entity's origin.
            characterAssetController.transform.parent = testHero.entityPrefabBehaviour.prefabProxy.transform;
            characterAssetController.transform.localScale = Vector3.one;
            characterAssetController.transform.localPosition = Vector3.zero;

            // add an attack action depending on the current test attack type
            testHero.position2D = new Vector2(512, 384);

            // The configured type picks which action class is attached, and each result is cast to
            // AttackAction. An unmatched type only logs, and the null check below then skips
            // setting the speed.
            switch( DisposableSingleton<CharacterEditorReferences>.instance.attackType )
            {
                case AttackType.MELEE:
                    testHero.attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<AttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.RANGE:
                    testHero.attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RangeAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.ARTILLERY:
                    testHero.attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<ArtilleryAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.PULSE:
                    testHero.attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<PulseAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.RAY:
                    testHero.attackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RayAttackAction>( testHero ) as AttackAction;
                    break;
                default:
                    Debug.LogError( "Missing attack type" );
                    break;
            }

            if( testHero.attackAction != null )
            {
                testHero.attackAction.bulletSpeed = 400f;
            }

            // The special attack is chosen the same way as the main attack, from its own
            // configured type.
            switch( DisposableSingleton<CharacterEditorReferences>.instance.specialAttackType )
            {
                case AttackType.MELEE:
                    testHero.specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<AttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.RANGE:
                    testHero.specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RangeAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.ARTILLERY:
                    testHero.specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<ArtilleryAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.PULSE:
                    testHero.specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<PulseAttackAction>( testHero ) as AttackAction;
                    break;
                case AttackType.RAY:
                    testHero.specialAttackAction = DisposableSingleton<InteractActionFactory>.instance.AttachAction<RayAttackAction>( testHero ) as AttackAction;
                    break;
                default:
                    Debug.LogError( "Missing attack type" );
                    break;
            }

            if( testHero.specialAttackAction != null )
            {
                testHero.specialAttackAction.bulletSpeed = 400f;
            }

            // Initialize runs only after the asset controller and both actions have been assigned.
            testHero.Initialize();
        }

        {
            GameObject enemy = (GameObject)GameObject.Instantiate( entityPrefab, Vector3.zero, Quaternion.identity );
            enemy.name = "TestEnemy";
            testEnemy = enemy.AddComponent(typeof(TestEnemyEntity)) as TestEnemyEntity;

            characterPrefab = (GameObject)GameObject.Instantiate( DisposableSingleton<CharacterEditorReferences>.instance.characterPrefab );
            characterAssetController = characterPrefab.GetComponent<BaseAssetController>();

            testEnemy.assetController = characterAssetController;
            characterAssetController.transform.parent = testEnemy.entityPrefabBehaviour.prefabProxy.transform;
            characterAssetController.transform.localScale = Vector3.one;
            characterAssetController.transform.localPosition = Vector3.zero;

            // The enemy also sits at y 384, level with the hero.
            testEnemy.position2D = new Vector2(819.2f, 384);
        }

        // The enemy becomes the hero's target, which the attack button then uses.
        testHero.SetTarget( testEnemy );
    }

    public void OnAttackButton()
    {
        testHero.Attack();
    }

	// Update is called once per frame
	void Update ()
    {
        if( Input.GetKeyDown( KeyCode.Z ) )
        {
            // Any level other than exactly 1 switches back to 1, so Z always moves between 1 and
            // 1.5.
            float targetZoom = ( currentZoomLevel == 1f ) ? 1.5f : 1f;
            SetZoom( targetZoom );
        }

        // Keys 1 to 4 set the time scale to 1, 0.6, 0.3 and 0.
        if( Input.GetKeyDown( KeyCode.Alpha1 ) )
        {
            OnTimeScale1X();
        }

        if( Input.GetKeyDown( KeyCode.Alpha2 ) )
        {
            OnTimeScale06X();
        }

        if( Input.GetKeyDown( KeyCode.Alpha3 ) )
        {
            OnTimeScale03X();
        }

        if( Input.GetKeyDown( KeyCode.Alpha4 ) )
        {
            OnTimeScale0X();
        }
	}

    public void OnIdleButton()
    {
        testHero.PlayAnimation( BaseAssetController.AnimationId.idle );
    }

    public void OnRunButton()
    {
        Debug.Log("OnRunButton");
        testHero.PlayAnimation( BaseAssetController.AnimationId.run );
    }

    public void OnSPButton()
    {
        // The event named execute turns on the extra skill particles when it fires during the
        // skill animation. The completion callback turns them off whether or not the animation
        // finished.
        SWAnimationEvent swAnimationEvent = new SWAnimationEvent();
        {
            swAnimationEvent.eventName = "execute";
            swAnimationEvent.cb = () => { testHero.assetController.ActivateAditionalSkillParticles(); };
        }
        testHero.PlayAnimation( BaseAssetController.AnimationId.skill, ( bool finished ) => { testHero.assetController.DeactivateAditionalSkillParticles(); }, swAnimationEvent );
    }

    public void OnDeathButton()
    {
        Debug.Log( "OnDeathButton" );
        testHero.Die( true );
    }

    public void OnTimeScale1X()
    {
        MiniGameRealTime.instance.timeScale = 1f;
    }

    public void OnTimeScale06X()
    {
        MiniGameRealTime.instance.timeScale = 0.6f;
    }

    public void OnTimeScale03X()
    {
        MiniGameRealTime.instance.timeScale = 0.3f;
    }

    public void OnTimeScale0X()
    {
        // A scale of 0 freezes time driven by MiniGameRealTime.
        MiniGameRealTime.instance.timeScale = 0f;
    }

    public void OnCreateParticleButton()
    {
        StartCoroutine( OnCreateParticleButtonCoroutine() );
    }

    public IEnumerator OnCreateParticleButtonCoroutine()
    {
        // only apply tween first time the particle button is clicked
        if( actualParentTransformer == null )
        {
            // Scaling by up keeps only the y coordinate, so the button slides to x = 0 over 0.2
            // seconds.
            Vector3 buttonTargetPosition = Vector3.Scale( addLayerButton.transform.localPosition, Vector3.up );
            HOTween.To( addLayerButton.transform, 0.2f, new TweenParms().Prop( "localPosition", buttonTargetPosition ) );
        }

        // Each click builds NewParticleTemplate, then Transformer, then three layers at local z
        // -50, -25 and 0.
        GameObject actualParentObject = NGUITools.AddChild( particlesContainer.gameObject );
        actualParentObject.name = "NewParticleTemplate";

        // Every new template replaces the stored transformer, so OnAddLayer always adds to the
        // newest template.
        actualParentTransformer = NGUITools.AddChild( actualParentObject, false );
        actualParentTransformer.name = "Transformer";

        GameObject newLayer = NGUITools.AddChild( actualParentTransformer, false );
        newLayer.name = "TopLayer";
        newLayer.transform.localPosition = Vector3.back * 50f;

        newLayer = NGUITools.AddChild( actualParentTransformer, false );
        newLayer.name = "MiddleLayer";
        newLayer.transform.localPosition = Vector3.back * 25f;

        newLayer = NGUITools.AddChild( actualParentTransformer, false );
        newLayer.name = "BottomLayer";

        // All the work is done before this single yield.
        yield return null;
    }

    public void OnAddLayer()
    {
        // This does nothing until a particle template has been created.
        if( actualParentTransformer == null )
            return;
        
        GameObject newLayer = NGUITools.AddChild( actualParentTransformer, false );
        newLayer.name = "NewLayer";
    }
}
