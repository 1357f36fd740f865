/*
 * Adds 0.05 crit rate at battle start; on a kill, a 30% chance adds 0.015 to model.addCritAdd.
 */
using System;
using UnityEngine;

public class Skill39 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.critRate += 0.05f;
    }

    public override void OnKill(ref int arg1, ref int arg2, Action action)
    {
        // Integer Random.Range excludes 100, so 30 of the 100 possible values pass.
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            Commond.Instance.model.addCritAdd += 0.015f;
        }
    }
}
