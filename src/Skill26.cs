/*
 * Adds 0.2 dodge at battle start, capped at 0.75, and adds 20 true damage on each dodge, stacking
 * without a cap.
 */
using System;
using UnityEngine;

public class Skill26 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.dodge += 0.2f;
        if (user.dodge > 0.75f)
        {
            user.dodge = 0.75f;
   
        }
    }
    public override void OnDodge()
    {
        user.trueDamage += 20;
    }
}
