/*
 * Builds the row of consumable buttons for a battle, animates the folder that shows or hides them,
 * and plays flight effects when a consumable is used. Init creates the buttons through AddButton,
 * which registers each one with the folder manager and gives it OpenShop. The shop popup pauses
 * the real-time clock, and after a purchase AfterPurchaseAaction resumes it and refreshes the
 * matching button. Toggle flips the collapsed flag and runs Expand or Collapse, whose tweens are
 * kept so the next toggle can kill them first. StartConsumableEffect spawns one effect per target
 * and moves each along a path built by getPath.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;

public class ConsumablesUIManager : DisposableSingleton<ConsumablesUIManager>
{
    /// <summary>
    /// Collapse waits animationFolderDuration * animationFolderDurationDelayFactor = 0.1 * 0.8 =
    /// 0.08 s before turning the folder and before sliding the first button home. Each further
    /// button waits animationDelayDuration (0.05 s) longer, so the button at index 2 starts at 0.18
    /// s.
    /// </summary>
    private const float animationFolderDuration = 0.1f;
    private const float animationFolderDurationDelayFactor = 0.8f;
    private const float animationDuration = 0.14f;
    private const float animationDelayDuration = 0.05f;
    private const float separationCollapse = 7f;
    /// <summary>
    /// Expanded buttons sit at separationExpanded * (index + 1) on local x, so index 0 lands at 78
    /// and index 2 at 234.
    /// </summary>
    private const float separationExpanded = 78f;
    /// <summary>
    /// Each effect prefab flies along its matching waypoint list, to which getPath appends the
    /// target position; effectDuration is the flight time of one effect.
    /// </summary>
    public GameObject skillRefillEffectPrefab;
    public GameObject extraDefensePointsEffectPrefab;

    public Transform extraDefensePointsFinalPosition;
    public Transform effectContainer;
    public float effectDuration;
    public List<Transform> skillRefillEffectPath;
    public List<Transform> extraDefensePointsPath;

    public GameObject consumablesButtonPrefab;
    public GameObject arrowGameObject;
    public Transform buttonsContainer;
    public ConsumablesFolderUIManager consumablesFolderUIManager;
    public UIEventTrigger folderButton;

    /// <summary>
    /// Starts true because Init leaves the arrow in the 90° collapsed pose, and buttons are created
    /// at the container origin with their colliders off.
    /// </summary>
    private bool collapsed = true;
    /// <summary>
    /// Holds the tweens started by the latest Expand or Collapse, so KillToggleAnimations can stop
    /// them before a quick second click starts competing tweens on the same transforms.
    /// </summary>
    private List<Tweener> toggleTweenerList = new List<Tweener>();
    /// <summary>
    /// Buttons in creation order. That order sets each button's slot and delay in both animations,
    /// and AfterPurchaseAaction searches this list by consumable id.
    /// </summary>
    private List<ConsumableButtonBehaviour> buttonTransformList = new List<ConsumableButtonBehaviour>();

    public void Init()
    {
        // Puts the arrow in the collapsed pose, matching the initial value of collapsed.
        arrowGameObject.transform.localRotation = Quaternion.Euler(Vector3.up * 90);

        // get all consumables in the store into a list
        if (TutorialState.IsDone)
        {
            // Only ids present both in the store items and in consumablesDM get a button; store
            // ids without a data model are skipped without notice.
            List<ConsumableDM> consumableList = new List<ConsumableDM>();
            foreach (string idConsumable in ClientDataModel.current.consumablesStoreItems.Keys)
            {
                ConsumableDM consumableDM;
                if (ClientDataModel.current.consumablesDM.TryGetValue(idConsumable, out consumableDM))
                {
                    consumableList.Add(consumableDM);
                }
            }

            // order it
            consumableList.Sort(delegate (ConsumableDM a, ConsumableDM b) { return a.storeIndex - b.storeIndex; });

            // add items
            foreach (ConsumableDM cons in consumableList)
            {
                // Buttons are added in ascending storeIndex after the sort, because the comparison
                // subtracts the indexes and a negative result puts a first. For example, store
                // indexes 3, 1, 2 give buttons with indexes 1, 2, 3 in slots 1 to 3.
                AddButton(cons);
            }

        }
        else
        {
            // During the tutorial the row holds a single consumable looked up by a fixed id, with
            // a quantity of 1 and a freshly started cooldown.
            ConsumableButtonBehaviour tutoConsumableButton = AddButton(ClientDataModel.current.consumablesDM["AB001"]);
            tutoConsumableButton.quantity = 1;
            tutoConsumableButton.RestartCooldown();
        }

        // check if there is a squad challenge with no consumables
        bool noConsumablesChallenge = false;
        if (DisposableSingleton<MiniGameManager>.instance.model.challengeDm != null && DisposableSingleton<MiniGameManager>.instance.model.challengeDm.GetChallengeTypeDM<NoConsumablesChallengeTypeDM>() != null)
        {
            noConsumablesChallenge = true;
        }

        // A challenge that has a NoConsumablesChallengeTypeDM switches the feature off. The folder
        // manager is told here, and the folder collider is disabled below so the folder cannot be
        // opened.
        consumablesFolderUIManager.Init(noConsumablesChallenge);

        consumablesFolderUIManager.UnselectAllButtons();

        // disable folder collider if there is no consumables
        folderButton.collider.enabled = !noConsumablesChallenge;
    }

    /// <summary>
    /// Returns the world positions of the chosen waypoints in list order, followed by end. With two
    /// waypoints the result has three points.
    /// </summary>
    private Vector3[] getPath(Vector3 end, bool isSkillRefillEffect)
    {
        List<Transform> path = isSkillRefillEffect ? skillRefillEffectPath : extraDefensePointsPath;
        List<Vector3> points = new List<Vector3>();
        points.AddRange(path.ConvertAll((Transform point) => point.position));
        points.Add(end);
        return points.ToArray();
    }

    public void StartConsumableEffect(ConsumableButtonBehaviour cbb)
    {
        Log.Debug("StartConsumableEffect");
        // Effects are parented to effectContainer, which is moved onto the pressed button so every
        // effect starts from it.
        effectContainer.transform.position = cbb.transform.position;

        Log.Debug("cbb:{0}", cbb);
        Log.Debug("cbb.datamodel:{0}", cbb.datamodel);
        Log.Debug("cbb.datamodel.skillDM:{0}", cbb.datamodel.skillDM);
        Log.Debug("cbb.datamodel.skillDM.scope:{0}", cbb.datamodel.skillDM.scope);

        GameObject prefab = null;
        List<Vector3> finalPositions = null;
        bool isSkillRefillEffect = false;

        // Any effect of type MODIFY_SKILL_ENERGY picks the skill-refill effect aimed at every hero
        // icon. Otherwise a MINIGAME_VALUE_LIVES scope picks a single extra-defense effect aimed
        // at its fixed target. If both apply, the first check wins.
        if (cbb.datamodel.skillDM.effectList.Find((EffectDM effectDM) => effectDM.effectType == EffectType.MODIFY_SKILL_ENERGY) != null)
        {
            // it's a Skill Refill effect
            prefab = skillRefillEffectPrefab;
            finalPositions = new List<Vector3>();
            isSkillRefillEffect = true;
            // One target per hero icon, so three heroes give three effects that leave together.
            foreach (HeroIconSelector hero in DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.heroIconSelectorDictionary.Values)
            {
                finalPositions.Add(hero.transform.position);
            }
        }
        else if (cbb.datamodel.skillDM.scope != null && cbb.datamodel.skillDM.scope.skillScopeType == SkillScopeType.MINIGAME_VALUE_LIVES)
        {
            // it's an Extra Defense Points effect
            prefab = extraDefensePointsEffectPrefab;
            finalPositions = new List<Vector3>();
            finalPositions.Add(extraDefensePointsFinalPosition.position);
        }

        // A skill that matches neither kind plays no effect.
        if (prefab == null)
        {
            return;
        }

        for (int k = 0; k < finalPositions.Count; ++k)
        {
            // Copies the loop index so each asynchronous load callback reads its own target and
            // not the final value of k.
            var targetIndex = k;

            Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
            {
                parent = effectContainer,
                prefabGameObject = prefab,
            },
            delegate(PrefabProxy prefabProxy)
            {
                // The tween starts only when the asset has loaded, and moves the loaded instance
                // linearly along the path over effectDuration.
                HOTween.To(
                    prefabProxy.transform,
                    effectDuration,
                    new TweenParms().Prop(
                        "position",
                        new PlugVector3Path(getPath(finalPositions[targetIndex], isSkillRefillEffect), EaseType.Linear)
                    )
                );
            });
        }
    }

    /// <summary>
    /// A null or empty id opens nothing. Otherwise the clock is paused while the popup is open. A
    /// purchase calls AfterPurchaseAaction, and the other callback resumes the clock.
    /// </summary>
    private void OpenShop(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return;
        }
        Singleton<MiniGameRealTime>.instance.PauseTime();
        PopupManager.ShowPopup(PopupDataModel.PreBattleShop(id, AfterPurchaseAaction, Singleton<MiniGameRealTime>.instance.ResumeTime, SceneRegistry.PreBattleShopPopUpScene));
    }

    /// <summary>
    /// Resumes the clock, then finds the button for the purchased id, gives it the current data
    /// model and cancels its cooldown. If either lookup fails, the method only logs an error.
    /// </summary>
    private void AfterPurchaseAaction(string consumableId)
    {
        Singleton<MiniGameRealTime>.instance.ResumeTime();
        ConsumableDM consDM;
        if (ClientDataModel.current.consumablesDM.TryGetValue(consumableId, out consDM))
        {
            ConsumableButtonBehaviour consumableButtonBehaviour = buttonTransformList.Find(item => item.datamodel.id == consDM.id);
            if (consumableButtonBehaviour != null)
            {
                consumableButtonBehaviour.datamodel = consDM;
                consumableButtonBehaviour.CancelCooldown();
            }
            else
            {
                Log.Error("ConsumablesUIManager: No ConsumableButtonBehaviour found for consumable id {0} ", consumableId);
            }
        }
        else
        {
            Log.Error("ConsumablesUIManager: No consumable DM found for consumable id {0} ", consumableId);
        }
    }

    /// <summary>
    /// Creates the button at the container origin with its collider off, matching the collapsed
    /// state; it only receives clicks after Expand turns its collider on.
    /// </summary>
    private ConsumableButtonBehaviour AddButton(ConsumableDM datamodel)
    {
        // reset all other buttons to original position
        // this is important because while playing we might display the radialmenu
        // and the collider offset changes to absorb touch events after that! :S 
        foreach (ConsumableButtonBehaviour button in buttonTransformList)
        {
            button.transform.localPosition = Vector3.zero;
        }

        // Instantiate
        GameObject consumablesButton = Instantiate(consumablesButtonPrefab) as GameObject;
        // Appends the consumable id in brackets to the instance name, so buttons can be told apart
        // in the hierarchy.
        consumablesButton.name = string.Format("{0}[{1}]", consumablesButton.name, datamodel.id);
        consumablesButton.transform.parent = buttonsContainer;
        consumablesButton.transform.localPosition = Vector3.zero;
        consumablesButton.transform.localScale = Vector3.one;
        ConsumableButtonBehaviour consumablesButtonBehaviour = consumablesButton.GetComponent<ConsumableButtonBehaviour>();
        consumablesButtonBehaviour.datamodel = datamodel;
        consumablesButtonBehaviour.collider.enabled = false;
        consumablesButtonBehaviour.openShopAction = OpenShop;
        buttonTransformList.Add(consumablesButtonBehaviour);

        // add with cooldown
        consumablesFolderUIManager.addCooldownBar(consumablesButtonBehaviour);

        return consumablesButtonBehaviour;
    }

    /// <summary>
    /// During the tutorial, a click at the step that uses a support card advances the tutorial and
    /// still toggles the folder. A click at the confirm step is ignored, so the folder stays as it
    /// is.
    /// </summary>
    public void OnClick()
    {
        if (!TutorialState.IsDone)
        {
            if (TutorialState.currentStep == TutorialState.Step.MissionA_UseSupportCard)
            {
                TutorialState.Advance();
            }
            else if (TutorialState.currentStep == TutorialState.Step.MissionA_ConfirmUseSupportCard)
            {
                Log.Debug("ConsumablesUIManager: OnClick blocked for tutorial");
                return;
            }
        }

        Toggle();
    }
    
    private void KillToggleAnimations()
    {
        foreach (Tweener tween in toggleTweenerList)
        {
            tween.Kill();
        }
        toggleTweenerList.Clear();
    }

    /// <summary>
    /// Running toggle tweens are killed first, so the new animation starts from wherever the
    /// transforms are now. The flag flips only after the animation has been chosen.
    /// </summary>
    public void Toggle()
    {
        KillToggleAnimations();

        if (collapsed)
        {
            Expand();
        }
        else
        {
            Collapse();
        }
        collapsed = !collapsed;
    }

    /// <summary>
    /// Turns the arrow back to 90° at once and the folder back to 0° after 0.08 s. Each button's
    /// collider is disabled immediately, before the button slides home.
    /// </summary>
    private void Collapse()
    {
        consumablesFolderUIManager.UnselectAllButtons();
        Tweener arrowTween = HOTween.To(
            arrowGameObject.transform,
            animationFolderDuration,
            new TweenParms().Prop("localRotation", Quaternion.Euler(Vector3.up * 90)).Ease(EaseType.EaseOutCubic)
        );
        toggleTweenerList.Add(arrowTween);

        arrowTween = HOTween.To(
            consumablesFolderUIManager.transform,
            animationFolderDuration,
            new TweenParms().Prop("localRotation", Quaternion.Euler(Vector3.up * 0)).Ease(EaseType.EaseInCubic).Delay(animationFolderDuration * animationFolderDurationDelayFactor)
        );
        toggleTweenerList.Add(arrowTween);

        for (int k = 0; k < buttonTransformList.Count; k++)
        {
            var slideIndex = k;
            var buttonTransform = buttonTransformList[k];
            var buttonCollider = buttonTransformList[k];
            buttonCollider.collider.enabled = false;
            Tweener tween = HOTween.To(
                buttonTransform.transform,
                animationDuration,
                new TweenParms().Prop("localPosition", Vector3.zero).Delay((animationFolderDuration * animationFolderDurationDelayFactor) + animationDelayDuration * slideIndex)
            );
            toggleTweenerList.Add(tween);
        }
    }

    /// <summary>
    /// Buttons slide out first with EaseOutBack, staggered 0.05 s by index, and get their colliders
    /// back at once. The folder turns to -90° after 0.2 s and the arrow to 0° after 0.28 s.
    /// </summary>
    private void Expand()
    {
        Tweener arrowTween = HOTween.To(
            arrowGameObject.transform,
            animationFolderDuration,
            new TweenParms().Prop("localRotation", Quaternion.Euler(Vector3.up * 0)).Ease(EaseType.EaseInCubic).Delay(0.28f)
        );
        toggleTweenerList.Add(arrowTween);

        arrowTween = HOTween.To(
            consumablesFolderUIManager.transform,
            animationFolderDuration,
            new TweenParms().Prop("localRotation", Quaternion.Euler(Vector3.up * -90)).Ease(EaseType.EaseOutCubic).Delay(0.2f)
        );
        toggleTweenerList.Add(arrowTween);

        for (int k = 0; k < buttonTransformList.Count; k++)
        {
            var slideIndex = k;
            var buttonTransform = buttonTransformList[k];
            var buttonCollider = buttonTransformList[k];
            buttonCollider.collider.enabled = true;
            Tweener tween = HOTween.To(
                buttonTransform.transform,
                animationDuration,
                new TweenParms().Prop("localPosition", Vector3.right * separationExpanded * (slideIndex + 1)).Ease(EaseType.EaseOutBack).Delay(animationDelayDuration * slideIndex)
            );
            toggleTweenerList.Add(tween);
        }
    }
}
