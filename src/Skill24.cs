/*
 * On a kill raises arg1 by 20%, truncated and capped at arg2; reaching the cap adds 15 to
 * model.addHp. With arg1 90 and arg2 100, 108 is cut to 100 and the bonus applies.
 */
using System;
using UnityEngine;

public class Skill24 : SkillBase
{
    public override void OnKill(ref int arg1, ref int arg2, Action action)
    {
        arg1 = (int)(arg1 * 1.2f);
        if (arg1 > arg2)
        {
            arg1 = arg2;
            Commond.Instance.model.addHp += 15;
        }
        action?.Invoke();
    }
}
