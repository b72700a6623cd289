/*
 * Holds a skill's target as either a character or a fixed position; each constructor sets just one
 * of them.
 */
using UnityEngine;

public class SkillParams {
    private CharacterEntity targetCharacter;
    private Vector2 targetPosition;

    public SkillParams(CharacterEntity _targetCharacter) {
        targetCharacter = _targetCharacter;
    }
    
    public SkillParams(Vector2 _targetPosition) {
        targetPosition = _targetPosition;
    }

    public Vector2 GetPosition() {
        // A character target wins and its position is read on each call, so the point follows the
        // character; otherwise the stored position is returned.
        if(targetCharacter != null) {
            return targetCharacter.position2D;
        }
        return targetPosition;
    }

    public CharacterEntity GetTargetCharacter () {
        return targetCharacter;
    }
}
