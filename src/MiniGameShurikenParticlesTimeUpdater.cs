/*
 * Keeps a ParticleSystem in step with the mini-game clock rather than Unity's own time. It listens
 * for time-scale changes from the MiniGameRealTime singleton, pausing at scale 0 and otherwise
 * resuming and matching playback speed. With simulate on, Update also drives the system from that
 * clock every frame.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class MiniGameShurikenParticlesTimeUpdater : MonoBehaviour {

    private ParticleSystem pSystem;

    public bool simulate = false;

    public bool updateChildren = false;

    private void Awake() {

        pSystem = GetComponent<ParticleSystem>();

        // Keyed by this component's instance id so OnDestroy removes exactly this receiver.
        Singleton<MiniGameRealTime>.instance.AddTimeScaleChangeReceiver(GetInstanceID(), HandleonTimeScaleChanged);
    }

    void HandleonTimeScaleChanged(float currentTimeScale){
        if(!simulate && pSystem == null){
            return;
        }

        // Scale 0 pauses; any other value resumes a paused system and sets playbackSpeed, so 0.5
        // plays at half speed.
        if(currentTimeScale == 0){
            pSystem.Pause();
        }
        else {
            
            if(pSystem.isPaused){
                pSystem.Play(updateChildren);
            }

            pSystem.playbackSpeed = currentTimeScale;
        }
    }
        

    private void Update(){

        if(!simulate || pSystem == null){
            return;
        }
        
        // Simulate with its default restart rewinds the system and fast-forwards it to the
        // mini-game time value; Play then keeps it running.
        pSystem.Simulate(Singleton<MiniGameRealTime>.instance.time, updateChildren);
        pSystem.Play();
    }  
        
    private void OnDestroy(){
        Singleton<MiniGameRealTime>.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());
    }
}
