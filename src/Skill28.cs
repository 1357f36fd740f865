/*
 * Raises double attack rate by 0.2 at battle start, capped at 0.75, and adds 0.45 to the value
 * passed to OnBeforeLianJi.
 */
using System;

public class Skill28 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.doubleAttackRate += 0.20f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
    }
    public override void OnBeforeLianJi(ref float arg1)
    {
        // No cap is applied here.
        arg1 = arg1 + 0.45f;
    }
}
