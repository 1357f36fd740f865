/*
 * Halves arg1 at battle start, capped at arg2, and adds 35% of each hit's damage to arg, invoking
 * action after each.
 */
using System;

public class Skill50 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        // Truncated: 101 becomes 50.
        arg1 = (int)(arg1 * 0.5f);
        if (arg1 > arg2)
        {
            arg1 = arg2;
        }
        action?.Invoke();
    }
    public override void OnHit(ref int damage, ref int arg, Action action)
    {
        arg = (int)(arg + damage * 0.35f);
        action?.Invoke();
    }
}
