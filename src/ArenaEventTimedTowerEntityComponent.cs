/*
 * Runs a paid, timed activation of one tower. Configure must supply the tower entity and its setup
 * first, because the isActive setter and the effects read them. Activate charges the wallet,
 * reports the activation and starts a coroutine that counts real mini-game time down while
 * draining a fill bar. A repeat call while the countdown runs lengthens that same countdown rather
 * than starting another. Each change of isActive flips the tower's busy flag, requests an on or
 * off effect and raises onTowerStateChange.
 */
using System.Collections;
using UnityEngine;

public class ArenaEventTimedTowerEntityComponent : MonoBehaviour
{
    public delegate void OnTowerStateChange(bool isActive);
    public event OnTowerStateChange onTowerStateChange;

    public ArenaTowerSetupDetail towerDetails { get; private set;}
    private TowerEntity towerEntity;

    private bool _isActive;
    public bool isActive
    {
        get
        {
            return _isActive;
        }

        private set
        {
            _isActive = value;

            // Inactive towers are marked busy and active ones free. The event fires after the
            // effect request and carries the new value.
            if (!_isActive) {
                towerEntity.isBusy = true;
                ShowTurnOffEffect();
            } else {
                towerEntity.isBusy = false;
                ShowTurnOnEffect();
            }

            if (onTowerStateChange != null)
            {
                onTowerStateChange(value);
            }
        }
    }

    private void ShowTurnOnEffect()
    {
        LoadEffectById(
            ClientDataModel.current.arenaControlVarsDM.towerActivationEffect,
            towerEntity.characterParticles.transform);
    }

    private void ShowTurnOffEffect()
    {
        LoadEffectById(
            ClientDataModel.current.arenaControlVarsDM.towerDeactivationEffect,
            towerEntity.characterParticles.transform);
    }

    /// <summary>
    /// Returns without loading when the id is empty or not found in generalAssetsDM. Otherwise the
    /// effect asset loads under the given parent, which here is the tower's particle transform.
    /// </summary>
    private void LoadEffectById(string generalAssetId, Transform parent)
    {
        if (string.IsNullOrEmpty(generalAssetId))
        {
            return;
        }

        AssetScreenDM assetScreenDM = ClientDataModel.current.generalAssetsDM.TryGetValue(generalAssetId);
        if (assetScreenDM == null)
        {
            return;
        }

        AssetFactory.AssetFactoryParams assetParams = new AssetFactory.AssetFactoryParams();
        assetParams.assetName = assetScreenDM.assetName;
        assetParams.bundleId = assetScreenDM.bundleId;
        assetParams.parent = parent;
        AssetFactory.instance.LoadAsset(assetParams);
    }

    public int timeToTurnOff
    {
        get; private set;
    }

    public void Configure(TowerEntity towerEntity, ArenaTowerSetupDetail towerDetails)
    {
        this.towerEntity = towerEntity;
        this.towerDetails = towerDetails;
    }

    public void Activate()
    {
        int towerCost = towerDetails.towerCost;

        // With too few coins the call ends silently: nothing is withdrawn, reported or untapped.
        if (Wallet.instance.coins < towerCost)
        {
            return;   
        }

        Wallet.instance.Withdraw(towerCost);
        MiniGameManager.instance.reportGatherer.AddTowerActivation(towerEntity.towerDM.id);
        
        towerEntity.OnUnTap();
        // A second Activate while one is running extends the running timer by another period.
        if (isActive)
        {
            // The running coroutine compares against timeToTurnOff every frame, so this moves its
            // end point. With activeTime 10 and a second call at 4 s, the loop runs until 20 s.
            timeToTurnOff += towerDetails.activeTime;
            return;
        }
        StartCoroutine(StartActivationState());
    }

    private IEnumerator StartActivationState()
    {
        timeToTurnOff = towerDetails.activeTime;

        float elapsedTime = 0f;
        float currentSeconds = 0f;

        isActive = true;

        var characterDisplay = CharacterDisplayFactory.instance.CreateGenericCharacterDisplay(towerEntity, CharacterDisplayItem.ItemType.OTHER);

        while (elapsedTime < timeToTurnOff)
        {
            yield return null;
            elapsedTime += MiniGameRealTime.instance.deltaTime;
            if (elapsedTime >= currentSeconds)
            {
                // The bar updates once per whole-second boundary. With timeToTurnOff 10 and
                // elapsed 0.3, currentSeconds becomes 1 and the fill becomes 0.9.
                currentSeconds = elapsedTime.CeilToInt();
                float percent = currentSeconds/timeToTurnOff;
                characterDisplay.items[CharacterDisplayItem.ItemType.OTHER].UpdateFillRate(1f - percent);
            }
        }

        CharacterDisplayFactory.instance.RemoveCharacterDisplayItem(characterDisplay, CharacterDisplayItem.ItemType.OTHER);

        isActive = false;
    }
}
