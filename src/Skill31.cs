/*
 * Quadruples the user's true damage at battle start, so the result depends on what was added
 * before it.
 */
using System;

public class Skill31 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.trueDamage *= 4;
    }
}
