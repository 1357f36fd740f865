/*
 * Adds 0.1 dodge at battle start, capped at 0.75, so 0.7 becomes 0.75.
 */
using System;

public class Skill34 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.dodge += 0.1f;
        if (user.dodge > 0.75)
        {
            user.dodge = 0.75f;
        }
    }
}
