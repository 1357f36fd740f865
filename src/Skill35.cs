/*
 * Adds 0.1 double attack rate at battle start, leaving it at most 0.75.
 */
using System;

public class Skill35 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.doubleAttackRate += 0.1f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
    }
}
