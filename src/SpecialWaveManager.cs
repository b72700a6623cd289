using System.Collections;

/// <summary>
/// Each mission type has a special wave with custom rules, this is the base class for all of them
/// This definition declares everything that needs to be customized for each special wave
/// </summary>
public class SpecialWaveManager
{
    // Next properties are used to decide if the mission was a win or a loss
    public bool wasSpecialWaveCreated;
    /// <summary>
    /// Flags and counters are public fields. Subclasses write them and other code reads them to
    /// decide win or loss.
    /// </summary>
    public bool didSpecialWaveEscaped;

    public int specialWaveEnemiesKilled;
    public int specialWaveEnemiesCreatedFromSkill;
    
    // Invoked when the wave is spawned successfully
    public event System.Action<string> onSpecialWaveSpawned;

    /// <summary>
    /// Used for all special waves that management its own wave spawning mechanics
    /// </summary>
    public virtual void CheckSpecialWaveFinished() {}
    
    /// <summary>
    /// Creates the special wave (Eg: boss wave)
    /// </summary>
    public virtual IEnumerator CreateSpecialWaveCoroutine() { yield break; }

    /// <summary>
    /// Helper method to trigger event when the wave is spawned
    /// </summary>
    /// <param name="waveId">Wave ID</param>
    protected void TriggerOnSpecialWaveSpawned(string waveId)
    {
        // Copying the event to a local first would keep it safe if the last subscriber leaves
        // between the check and the call. Here it is read twice.
        if (onSpecialWaveSpawned != null)
        {
            onSpecialWaveSpawned(waveId);
        }
    }
}
