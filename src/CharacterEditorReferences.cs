using UnityEngine;

/// <summary>
/// Holds the attack types and character prefab that the character editor reads when spawning its
/// test units.
/// </summary>
public class CharacterEditorReferences : DisposableSingleton<CharacterEditorReferences> 
{
    public AttackType attackType;
    public AttackType specialAttackType;
    public GameObject characterPrefab;
}
