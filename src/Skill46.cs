/*
 * Sets the enemy's double attack rate to zero at battle start.
 */
using System;

public class Skill46: SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        enemy.doubleAttackRate = 0f;
    }
}
