/*
 * Adds 0.05 double attack rate at battle start; on a kill, a 30% chance adds 0.005 to
 * model.addDoubleAttackRate.
 */
using System;
using UnityEngine;

public class Skill40 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.doubleAttackRate += 0.05f;
    }
    public override void OnKill(ref int arg1, ref int arg2, Action action)
    {
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            // Goes to the model rather than to user, unlike the battle-start bonus.
            Commond.Instance.model.addDoubleAttackRate += 0.005f;
        }
    }
}
