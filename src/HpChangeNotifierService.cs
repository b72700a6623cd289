/*
 * Creates a new HpChangeNotifier for each damage or heal event. It instantiates
 * hpChangeNotifierPrefab, passes it to Extensions.MakeChild with this service's transform and
 * layer, then configures it with the target, amount and change type.
 */
using UnityEngine;

public class HpChangeNotifierService : DisposableSingleton<HpChangeNotifierService>
{
    public HpChangeNotifier hpChangeNotifierPrefab;


    public void NotifyDamage(CharacterEntity target, float damage, bool isCritical)
    {
        HpChangeNotifier newNotifier = GetNewHpChangeNotifier();
        newNotifier.Configure(target, damage, HpChangeNotifier.HpChangeType.Damage, isCritical);
    }

    public void NotifyHeal(CharacterEntity target, float healAmmount)
    {
        HpChangeNotifier newNotifier = GetNewHpChangeNotifier();
        // Heals are always configured as not critical.
        newNotifier.Configure(target, healAmmount, HpChangeNotifier.HpChangeType.Heal, false);
    }

    /// <summary>
    /// No pooling: each call instantiates a new object from the prefab.
    /// </summary>
    HpChangeNotifier GetNewHpChangeNotifier()
    {
        GameObject newObject = GameObject.Instantiate(hpChangeNotifierPrefab.gameObject) as GameObject;

        Extensions.MakeChild(this.transform, newObject.transform, this.gameObject.layer);

        HpChangeNotifier hpChangeNotifier = newObject.GetComponent<HpChangeNotifier>();

        return hpChangeNotifier;
    }
}
