using System;

public class Skill37 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        // Moves all of the enemy's trueDamage to the user and leaves the enemy with none.
        var temp = enemy.trueDamage;
        user.trueDamage += temp;
        enemy.trueDamage = 0;
        
        
    }
}
