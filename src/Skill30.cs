/*
 * Sets the enemy's dodge to zero once, at battle start.
 */
using System;

public class Skill30 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        enemy.dodge = 0;
    }
}
