/*
 * Turns current Hp into battle-start bonuses: atk gains Hp/40 truncated, while def and double
 * attack rate each gain Hp/20000, capped at 0.75.
 */
using System;

public class Skill27 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        int hp = user.Hp;
        // With Hp 2000: atk +50, def +0.1, double attack rate +0.1.
        user.atk = user.atk + (int)(hp / 40f);
        user.def = user.def + (hp / 20000f);
        if (user.def > 0.75)
        {
            user.def = 0.75f;
        }
        user.doubleAttackRate = user.doubleAttackRate + (hp / 20000f);
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
    }
}
