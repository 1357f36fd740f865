/*
 * Moves the enemy's current true damage to the user at battle start, leaving the enemy at zero.
 */
using System;

public class Skill37 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.trueDamage += enemy.trueDamage;
        enemy.trueDamage = 0;
        
        
    }
}
