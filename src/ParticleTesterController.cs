/*
 * Runs a test scene for watching one character's effects. Start waits for the online-ready state,
 * sets a mission and zoom, then loads the hero or enemy named in ParticleTesterParams. It also
 * builds an opponent from the first enemy entry wearing a copy of that character's asset. Update
 * keeps the opponent at enemyDistance to the character's right and maps Z and keys 1 to 4 to zoom
 * and time scale. Button handlers play animations, fire a chosen skill, kill the character and
 * build empty particle template hierarchies, with actualParentTransformer tracking the latest
 * template for OnAddLayer.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using BridaFen.ABM;
using Holoville.HOTween;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;

public class ParticleTesterController : SceneController {
    public Camera minigameCamera;
    public GameObject entityPrefab;
    public GameObject addLayerButton;

    /// <summary>
    /// The character under test. The load coroutines poll until a factory callback assigns it, so
    /// it must still be null when loading starts.
    /// </summary>
    private CharacterEntity testCharacter;
    /// <summary>
    /// Dummy opponent set as the test character's target.
    /// </summary>
    private TestEnemyEntity testEnemy;
    private float currentZoomLevel = 1.0f;
    /// <summary>
    /// Transformer of the most recently created template. OnAddLayer adds layers under it and does
    /// nothing while it is null.
    /// </summary>
    private GameObject actualParentTransformer;

    /// <summary>
    /// Valid only once a character has loaded.
    /// </summary>
    Transform particlesContainer {
        get { return this.testCharacter.entityPrefabBehaviour.particlesContainer; }
    }

    // Use this for initialization
    IEnumerator Start () {
        int popupId = LoadingPopupManager.ShowLoadingPopup();
        while (InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady)
        {
            yield return null;
        }

        MiniGameManager.instance.missionDM = ClientDataModel.current.missionsDM[TutorialHardcodeManager.secondTutorialMissionId];

        // Moves the add-layer button 120 units left. The first template creation later tweens it
        // to x = 0.
        addLayerButton.transform.localPosition += Vector3.left * 120;
        this.SetZoom(currentZoomLevel);

        yield return StartCoroutine(LoadCharacters());
        LoadingPopupManager.ClearLoadingPopup(popupId);
    }

    /// <summary>
    /// Fits the view to a 768-high area capped at 1024 wide, then divides by the zoom. At 1920x1080
    /// the ratio is 1.78 and the width would be 1365, which is over 1024, so baseSize becomes 576
    /// and the orthographic size is 288 at zoom 1 or 192 at zoom 1.5. At 1024x768 the size is 384.
    /// </summary>
    void SetZoom(float zoomLevel)
    {
        float baseSize = 768f;
        float ratio = (float)Screen.width / (float)Screen.height;

        float baseWidth = baseSize * ratio;
        if (baseWidth > 1024f) // if we exceed the maximum base width...
        {
            baseSize = 1024f / ratio; // maximize the height value
        }

        this.minigameCamera.orthographicSize = baseSize * 0.5f / zoomLevel;
        this.currentZoomLevel = zoomLevel;

        this.minigameCamera.transform.position = new Vector3(512f, 384f, -1500.0f);
    }

    /// <summary>
    /// Needs a character id in the params. It loads that hero or enemy at (400, 367), then creates
    /// the opponent and makes it the character's target.
    /// </summary>
    private IEnumerator LoadCharacters()
    {
        if(string.IsNullOrEmpty(DisposableSingleton<ParticleTesterParams>.instance.characterId))
        {
            Debug.LogError("Missing character id");
            yield break;
        }

        string characterId = DisposableSingleton<ParticleTesterParams>.instance.characterId;
        ParticleTesterParams.EntityType entityType = DisposableSingleton<ParticleTesterParams>.instance.entityType;
        object interacterDM = null;

        switch(entityType)
        {
            case ParticleTesterParams.EntityType.Hero:
                interacterDM = ClientDataModel.current.championsDM.TryGetValue(characterId);
            break;
            case ParticleTesterParams.EntityType.Enemy:
               interacterDM = ClientDataModel.current.enemiesDM.TryGetValue(characterId);
            break;
        }

        if (interacterDM == null)
        {
            Log.Error("{0} with id {1} not found in datamodel", entityType, characterId);
            yield break;
        }


        Vector2 spawnPos2D = new Vector2(400, 367);

        yield return StartCoroutine(this.LoadEntity(interacterDM, entityType, spawnPos2D));

        // The opponent is built from entityPrefab rather than by the entity factory, and its
        // components are added and configured here.
        var enemyGameObject = (GameObject)Instantiate(this.entityPrefab, Vector3.zero, Quaternion.identity);
        enemyGameObject.name = "TestEnemy";
        this.testEnemy = enemyGameObject.AddComponent(typeof(TestEnemyEntity)) as TestEnemyEntity;
        // Uses whichever enemy the data model's enumerator yields first.
        var enemiesEnumerator = ClientDataModel.current.enemiesDM.GetEnumerator();
        enemiesEnumerator.MoveNext();
        this.testEnemy.enemyDM = enemiesEnumerator.Current.Value;

        // The opponent gets a clone of the test character's asset, so both show the same model.
        var characterAssetGO = Instantiate(this.testCharacter.assetController.gameObject) as GameObject;

        var assetController = characterAssetGO.GetComponent<BaseAssetController>();
        this.testEnemy.assetController = assetController;
        assetController.transform.parent = this.testEnemy.entityPrefabBehaviour.prefabProxy.transform;
        assetController.transform.localScale = Vector3.one;
        assetController.transform.localPosition = Vector3.zero;
        this.testEnemy.ConfigureForTest();

        // Initial placement at 80% of the detection range, so a range of 100 puts it 80 units
        // right. Update then overrides this every frame with enemyDistance.
        this.testEnemy.position2D = testCharacter.position2D + Vector2.right * testCharacter.detectionRange * 0.8f; // 80% of detection range to the right
        this.testEnemy.team = Entity.TEAM.ENEMY;
        testCharacter.targetCharacter = testEnemy;
    }

    /// <summary>
    /// Dispatches on the entity type to the hero or enemy loader, then puts the loaded character on
    /// the player team.
    /// </summary>
    private IEnumerator LoadEntity(object entityDM, ParticleTesterParams.EntityType entityType, Vector2 spawnPos2D)
    {
        switch(entityType)
        {
            case ParticleTesterParams.EntityType.Hero:
            {
                var championDM = entityDM as ChampionDM;
                yield return StartCoroutine(this.LoadHeroEntity(championDM, spawnPos2D));
            }
            break;
            case ParticleTesterParams.EntityType.Enemy:
            {
                var enemyDM = entityDM as EnemyDM;
                yield return StartCoroutine(this.LoadEnemyEntity(enemyDM, spawnPos2D));
            }
            break;
        }

        this.testCharacter.team = Entity.TEAM.PLAYER;
    }
    /// <summary>
    /// Preloads the champion's bundle, then creates a hero with fixed hp 300 and attack 30. Its xp
    /// comes from the params level and its rarity from the params rarity level.
    /// </summary>
    private IEnumerator LoadHeroEntity(ChampionDM championDM, Vector2 spawnPos2D)
    {
        var assetInfos = new List<AssetBundleInfo>();
        assetInfos.Add(new AssetBundleInfo{assetName = championDM.assetName, bundleId = championDM.bundleId});
        yield return StartCoroutine(AssetBundleManager.instance.PreloadAssetBundles(assetInfos));

        var instance = new ChampionInstance
        {
            id = "fake",
            championId = championDM.id,
            championDM = championDM,
            hp = 300,
            attack = 30,
            xp = UserProgressionUtils.HeroLevelToXp(DisposableSingleton<ParticleTesterParams>.instance.level),
            rarityLevel = DisposableSingleton<ParticleTesterParams>.instance.rarityLevel
        };

        // Takes the first rarity entry matching the requested level. The data must contain one,
        // because the next line reads its id.
        instance.championRarityDM = (
            from ChampionRarityDM w in championDM.championRaritiesDM
            where w.rarityLevel == instance.rarityLevel
            select w)
        .FirstOrDefault();

        instance.rarityId = instance.championRarityDM.id;

        DisposableSingleton<EntityFactory>.instance.CreateHero(instance, spawnPos2D, (HeroEntity h) => this.testCharacter = h);

        // Waits for the factory callback; if it never fires, the coroutine keeps waiting.
        while (this.testCharacter == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Preloads the enemy's bundle, then creates a 1-hp dummy whose callback assigns the test
    /// character and places it at the spawn position.
    /// </summary>
    private IEnumerator LoadEnemyEntity(EnemyDM enemyDM, Vector2 spawnPos)
    {
        var assetInfos = new List<AssetBundleInfo>();
        assetInfos.Add(new AssetBundleInfo{assetName = enemyDM.assetName, bundleId = enemyDM.bundleId});
        yield return StartCoroutine(AssetBundleManager.instance.PreloadAssetBundles(assetInfos));

        var dummyDef = new TheaterController.DummyEnemyDef
        {
            enemyDmId = enemyDM.id,
            hp = 1
        };

        DisposableSingleton<EntityFactory>.instance.CreateDummyEnemy(enemyDM,
            dummyDef,
            (enemy) =>
            {
                enemy.SetTargetPos(Vector2.zero);
                this.testCharacter = enemy;
                this.testCharacter.position2D = spawnPos;
            }
        );

        while (this.testCharacter == null)
        {
            yield return null;
        }
    }

    public void OnAttackButton()
    {
        this.testCharacter.Attack();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Z))
        {
            // Z toggles the zoom between 1.0 and 1.5; any level other than 1.0 goes back to 1.0.
            var zoom = this.currentZoomLevel == 1.0f ? 1.5f : 1.0f;
            this.SetZoom(zoom);
        }

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            this.OnTimeScale1X();
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            this.OnTimeScale06X();
        }

        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            this.OnTimeScale03X();
        }

        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            this.OnTimeScale0X();
        }

        // Pins the opponent each frame. A character at (400, 367) with enemyDistance 20 puts the
        // opponent at (420, 367).
        if (this.testEnemy != null && this.testCharacter != null)
        {
            testEnemy.position2D = testCharacter.position2D + Vector2.right * DisposableSingleton<ParticleTesterParams>.instance.enemyDistance;
        }
    }
    
    public void OnIdleButton()
    {
        testCharacter.PlayAnimation(BaseAssetController.AnimationId.idle, null);
    }

	public void OnRunButton()
    {
        Debug.Log("OnRunButton");
        testCharacter.PlayAnimation(BaseAssetController.AnimationId.run, null);
    }

    /// <summary>
    /// Fires the skill at the params skillIndex. It checks first that skills exist, that the index
    /// is in range and that the entry is not null.
    /// </summary>
    public void OnSPButton()
    {
        if (testCharacter.allSkillComponents == null || testCharacter.allSkillComponents.Length == 0)
        {
            Log.Error("Current character doesn't have any skills");
            return;
        }

        int skillIndexToTrigger = DisposableSingleton<ParticleTesterParams>.instance.skillIndex;
        // With 3 skills, index 3 is rejected because 2 < 3, while indexes 0 to 2 pass.
        if (testCharacter.allSkillComponents.Length - 1 < skillIndexToTrigger)
        {
            Log.Error("skill index to trigger doesn't exists. skillsCount: {0}", testCharacter.allSkillComponents.Length);
            return;
        }

        var skill = testCharacter.allSkillComponents[skillIndexToTrigger];
        if (skill == null)
        {
            Log.Error("Skill index to return is null");
            return;
        }

        // A skill with a non-manual trigger gets a ManualTriggerSkillComponent wired to it
        // instead, so OnStart can be called on demand whatever trigger is configured.
        if (skill.datamodel.trigger.skillTriggerType != SkillTriggerType.MANUAL)
        {
            DestroyObject(skill.trigger);
            skill.trigger = skill.gameObject.AddComponent<ManualTriggerSkillComponent>();
            skill.trigger.skill = skill;
        }

        skill.applyMethod.OnStart();
    }

    public void OnDeathButton()
    {
        Debug.Log("OnDeathButton");
        if (this.testCharacter == null)
        {
            Log.Error("Test character already dead ... unable to test this again ...");
            return;
        }

        // Deals debug damage equal to the current hp.
        this.testCharacter.ApplyDamageDebug(this.testCharacter.currentHp);
    }

    /// <summary>
    /// Time-scale presets for keys 1 to 4: 1, 0.6, 0.3 and 0. They set MiniGameRealTime's scale,
    /// not Unity's Time.timeScale.
    /// </summary>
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
        MiniGameRealTime.instance.timeScale = 0f;
    }

    public void OnCreateParticleButton()
    {
        StartCoroutine(OnCreateParticleButtonCoroutine());
    }
    public IEnumerator OnCreateParticleButtonCoroutine()
    {
        if (actualParentTransformer == null)
        {
            // Only before the first template: tweens the button over 0.2 seconds to zero x and z,
            // keeping y, because Vector3.Scale with Vector3.up keeps only the y component.
            HOTween.To(addLayerButton.transform, 0.2f, new TweenParms().Prop("localPosition", Vector3.Scale(addLayerButton.transform.localPosition, Vector3.up)));
        }
        // Builds NewParticleTemplate > Transformer > three layers under the character's particles
        // container. Each press makes a new template and repoints actualParentTransformer to the
        // latest one.
        GameObject parent = NGUITools.AddChild(particlesContainer.gameObject, true);
        parent.name = "NewParticleTemplate";
        this.actualParentTransformer = NGUITools.AddChild(parent, false);
        this.actualParentTransformer.name = "Transformer";
        GameObject layer = NGUITools.AddChild(actualParentTransformer, false);
        layer.name = "TopLayer";
        // Layers are stacked by z: TopLayer at -50, MiddleLayer at -25 and BottomLayer at the
        // default 0. With the camera at z -1500, TopLayer is the nearest.
        layer.transform.localPosition = Vector3.back * 50;
        layer = NGUITools.AddChild(actualParentTransformer, false);
        layer.name = "MiddleLayer";
        layer.transform.localPosition = Vector3.back * 25;
        layer = NGUITools.AddChild(actualParentTransformer, false);
        layer.name = "BottomLayer";

        yield return null;
    }

    public void OnAddLayer()
    {
        // Before the first template exists there is no Transformer, so the press is ignored.
        if (this.actualParentTransformer == null)
        {
            return;
        }

        GameObject layer = NGUITools.AddChild(actualParentTransformer, false);
        layer.name = "NewLayer";
    }
}
