/*
 * Adds 5 true damage at battle start; on a kill, a 30% chance adds 1 to model.addTrueDamage.
 */
using System;
using UnityEngine;

public class Skill41 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.trueDamage += 5;
    }
    public override void OnKill(ref int arg1, ref int arg2, Action action)
    {
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            // Goes to the model rather than to user.
            Commond.Instance.model.addTrueDamage ++;
        }
    }
}
