/*
 * At battle start removes all crit rate and doubles atk.
 */
using System;

public class Skill48 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.critRate = 0;
        user.atk = user.atk * 2;
    }
}
