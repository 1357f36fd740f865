/*
 * Adds a bundle of stats at battle start.
 */
using System;

public class Skill32 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        // atk, true damage, crit rate and critAdd stay uncapped; double attack rate, dodge and def
        // are each capped at 0.75 below.
        user.atk += 30;
        user.trueDamage += 15;
        user.critRate += 0.08f;
        user.critAdd += 0.5f;
        user.doubleAttackRate += 0.05f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
        user.dodge += 0.05f;
        if (user.dodge > 0.75f)
        {
            user.dodge = 0.75f;
        }
        user.def += 0.05f;
        if (user.def > 0.75f)
        {
            user.def = 0.75f;
        }
    }
}
