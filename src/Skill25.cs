/*
 * Grants +0.30 crit rate and +1 critAdd at battle start and removes both after the fifth attack.
 */
using System;
using UnityEngine;

public class Skill25 : SkillBase
{
    private int count;
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.critRate += 0.30f;
        user.critAdd++;
    }

    public override void OnAfterAttack()
    {
        count++;
        // count equals 5 only once, so the removal happens once per instance.
        if (count == 5)
        {
            user.critRate -= 0.30f;
            user.critAdd--;
        }
    }
}
