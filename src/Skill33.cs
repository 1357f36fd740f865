/*
 * Adds a flat 5 atk at battle start.
 */
using System;

public class Skill33 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.atk += 5;
    }
}
