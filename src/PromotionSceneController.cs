/*
 * Picks which promotions a player qualifies for and shows them one scene at a time.
 * GetAvailablePromotions filters the configured promotions by the roster's champion level range
 * and the stored view history, then keeps either every priority-1 promotion or the single
 * highest-priority one. Start takes the queue from the scene model, dequeues one promotion, loads
 * its prefab and records the view in PROMOTION storage as "id;timesSeen;lastSeenTs". OnNextButton
 * pushes this scene again with the same model while promotions remain, so each new instance
 * dequeues the next one; afterwards it pushes, pops or goes back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PromotionSceneController : SceneController
{
    /// <summary>
    /// Shared by every pushed instance of this scene; each instance's Start dequeues one entry,
    /// which is how the queue advances.
    /// </summary>
    private Model model;

    public PrefabProxy prefabProxy;

    public class Model : SceneModel
    {
        public Queue<PromotionDM> promotions;
        public SceneRegistry afterScene;
        public SceneModel afterSceneModel;
        /// <summary>
        /// When true, the scene after the last promotion is pushed on top; otherwise it is popped
        /// back to.
        /// </summary>
        public bool isPushingScene;
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        model = SceneTransitionManager.CurrentSceneDM as Model;
        // A missing model or an empty queue sends the player to the default scene without showing
        // anything.
        if (model == null || model.promotions.Count == 0)
        {
            SceneTransitionManager.PushToScene(SceneRegistry.Default);
            yield break;
        }

        int loadingId = LoadingPopupManager.ShowLoadingPopup(0, LoadingParams.Small);

        PromotionDM p = model.promotions.Dequeue();
        yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(p.assetName, p.bundleId));

        KeyValueStorage promotionData = KeyValueStorage.Instance(KeyValueStorage.Storage.PROMOTION);
        string infoString = promotionData.GetValue(p.id, null);
        // A first view starts from a fresh record with timesSeen 0, so the increment below stores
        // 1.
        PromotionInfo info = infoString == null ? new PromotionInfo {id = p.id} : new PromotionInfo(infoString);
        ++info.timesSeen;
        info.lastSeenTs = TimeUtility.ServerTs;
        // The written format must match what PromotionInfo(string) parses: three
        // semicolon-separated fields, for example "p1;2;5000".
        promotionData.SetValue(p.id, info.id + ';' + info.timesSeen + ';' + info.lastSeenTs);

        LoadingPopupManager.ClearLoadingPopup(loadingId);
    }

    public void OnNextButton()
    {
        // If there are more promos to show, push this one on the stack
        if (model.promotions.Count > 0)
        {
            // popPreviousScene false keeps the current promotion on the stack; the new instance
            // dequeues the next entry in its Start.
            SceneTransitionManager.PushToScene(SceneRegistry.PromotionScene, model, popPreviousScene:false);
        }
        // There are no more promotions to show, so we pop to the next scene
        else
        {
            if (model.isPushingScene)
            {
                SceneTransitionManager.PushToScene(model.afterScene, model.afterSceneModel, popPreviousScene:false);
            }
            else if (model.afterScene != SceneRegistry._NULL)
            {
                SceneTransitionManager.PopToScene(model.afterScene, model.afterSceneModel);

            }
            else
            {
                // We don't know where to go, default to previous scene
                OnBackButton();
            }
        }
    }

    /// <summary>
    /// Returns a list of promotions based on the current player configuration and promotion history
    /// </summary>
    public static Queue<PromotionDM> GetAvailablePromotions()
    {
        List<PromotionDM> available = new List<PromotionDM>();

        if (InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady)
        {
            return new Queue<PromotionDM>(available);
        }

        long serverTs = TimeUtility.ServerTs;

        // Calculate the lowest level the player currently has in his roster
        int lowestLvl = ClientDataModel.current.entitiesControlVarsDM.heroesMaxLevel;
        // lowestLvl starts at the level cap and highestLvl at 0; roster levels 3 and 7 give lowest
        // 3 and highest 7.
        int highestLvl = 0;
        foreach (ChampionInstance ins in UserProfileManager.instance.userProfile.champions.Values)
        {
            int lvl = ins.level;
            lowestLvl = Mathf.Min(lowestLvl, lvl);
            highestLvl = Mathf.Max(highestLvl, lvl);
        }

        // With no champions, highestLvl stays 0 and this clamps lowestLvl from the cap down to 0.
        lowestLvl = Mathf.Min(lowestLvl, highestLvl);

        if (ClientDataModel.current.promotionsDM != null && ClientDataModel.current.promotionsDM.Count > 0)
        {
            // Check each promotion 
            foreach (PromotionDM p in ClientDataModel.current.promotionsDM.Values)
            {
                if (IsPromotionAvailable(p, serverTs, lowestLvl, highestLvl))
                {
                    available.Add(p);
                }
            }
        }

        // Do the filters
        bool hasPriorityBlock = available.Find(p => p.priority == 1) != null;
        if (hasPriorityBlock)
        {
            available = available.FindAll(p => p.priority == 1);
        }
        else if (available.Count > 0)
        {
            // Sorts by descending priority and keeps only the first, so priorities 2, 5 and 3
            // leave just the priority-5 promotion.
            available.Sort((a, b) => b.priority - a.priority);
            available = new List<PromotionDM>
            {
                available[0]
            };
        }

        // Return result
        return new Queue<PromotionDM>(available);
    }

    private static bool IsPromotionAvailable(PromotionDM p, long time, int lowestLvl, int highestLvl)
    {
        // Check if the player's team lvl is adequate for this promo
        if (highestLvl < p.minLvl || lowestLvl > p.maxLvl)
        {
            return false;
        }

        // Check the player's history for this promotion
        string infoString = KeyValueStorage.Instance(KeyValueStorage.Storage.PROMOTION).GetValue(p.id, null);
        if (infoString != null)
        {
            var info = new PromotionInfo(infoString);
            // Hidden once maxTimes views are reached or until frequency has passed since the last
            // view; lastSeenTs 1000 with frequency 500 hides it until time 1500.
            if (info.timesSeen >= p.maxTimes || time < info.lastSeenTs + p.frequency)
            {
                return false;
            }
        }

        return true;
    }

    public class PromotionInfo
    {
        public string id;
        public int timesSeen;
        public long lastSeenTs;

        public PromotionInfo()
        {
            
        }

        public PromotionInfo(string dataString)
        {
            // Empty, short or unparsable strings leave the defaults: null id, zero views and a
            // last-seen time of 0.
            if (string.IsNullOrEmpty(dataString))
            {
                return;
            }

            string[] data = dataString.Split(';');
            if (data.Length < 3)
            {
                return;
            }

            id = data[0];
            int.TryParse(data[1], out timesSeen);
            long.TryParse(data[2], out lastSeenTs);
        }
    }
}
