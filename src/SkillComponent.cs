/*
 * Base for the parts of a skill: it holds the Skill they belong to, and Init is an empty hook for
 * subclasses.
 */
using UnityEngine;

public class SkillComponent : MonoBehaviour 
{
    public Skill skill;

    public virtual void Init(){}
}
