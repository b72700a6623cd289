/*
 * Drives the arena mission and its helper controllers. Initialize finds each
 * IEventArenaBaseController on this game object and initializes it, watches the hero counter,
 * deposits the initial scraps into the wallet, hooks the minigame finish event and caches the
 * bracket. When the minigame finishes, End is called on each of those controllers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EventArenaMissionController : DisposableSingleton<EventArenaMissionController>
{
    Bracket _currentBracket;
    public Bracket currentBracket
    {
        get { return _currentBracket; }
    }

    List<IEventArenaBaseController> arenaComponents;

    public void Initialize()
    {
        arenaComponents = gameObject.GetAllInterfaces<IEventArenaBaseController>();
        if (arenaComponents != null || arenaComponents.Count > 0)
        {
            for (int i = 0, size = arenaComponents.Count; i < size; i++)
            {
                arenaComponents[i].Initialize();
            }
        }

        EntityFactory.instance.onHeroesCounterUpdated += HandleOnHeroesCounterUpdated;

        Wallet.instance.Deposit(ClientDataModel.current.arenaControlVarsDM.arenaInitialScrapsAmount);

        MiniGameManager.instance.onMinigameFinished += HandleonMinigameFinished;

        _currentBracket = MiniGameManager.instance.model.arenaDm.currentBracket;
    }

    private bool _missionStarted;
    public bool missionStarted
    {
        get
        {
            return _missionStarted;
        }
        set
        {
            _missionStarted = value;
            // Every assignment raises onMissionStarted, even false or a repeated value, so
            // listeners unsubscribe themselves after the first call.
            Log.Debug("Arena MissionStarted: {0}", _missionStarted);
            
            if (onMissionStarted != null)
            {
                onMissionStarted();
            }
        }
    }
    public event Action onMissionStarted;
    
    void HandleOnHeroesCounterUpdated(int currentCount)
    {
        // Losing all heroes ends the game: a win if a special wave had been created, with that
        // wave flagged as escaped, and otherwise a loss.
        if (currentCount <= 0)
        {
            if (MiniGameManager.instance.specialWaveManager != null
                && MiniGameManager.instance.specialWaveManager.wasSpecialWaveCreated)
            {
                MiniGameManager.instance.specialWaveManager.didSpecialWaveEscaped = true;
                MiniGameManager.instance.GameFinished(MissionResult.WIN);
            }
            else
            {
                MiniGameManager.instance.GameFinished(MissionResult.LOSE);
            }
        }
    }

    void HandleonMinigameFinished()
    {
        if (arenaComponents != null)
        {
            for (int i = 0, size = arenaComponents.Count; i < size; i++)
            {
                arenaComponents[i].End();
            }
        }
    }
}
