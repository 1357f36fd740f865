/*
 * Adds 0.25 double attack rate at battle start, capped at 0.75, so 0.6 becomes 0.75.
 */
using System;

public class Skill47 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.doubleAttackRate += 0.25f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate  = 0.75f;
        }
    }
}
