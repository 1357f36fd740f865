/*
 * Trades all dodge for true damage at battle start.
 */
using System;

public class Skill38 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        var dodge = user.dodge;
        user.dodge = 0;
        // Uses the dodge saved before zeroing, truncated: 0.5 gives 150.
        user.trueDamage += (int)(dodge*300);
       
    }
}
