/*
 * Adds part of each hit's damage to arg, 30% while the crit flag is set and 12% otherwise, then
 * invokes action.
 */
using System;

public class Skill45 : SkillBase
{
    /// <summary>
    /// Set by OnCrit and cleared by OnAfterAttack.
    /// </summary>
    private bool isBao;

    public override void OnHit(ref int damage, ref int arg, Action action)
    {
        if (isBao)
        {
            arg = (int)(arg + damage * 0.3f);
            action?.Invoke();
        }
        else
        {
            // Truncated: damage 100 adds 12, damage 10 adds 1.
            arg = (int)(arg + damage * 0.12f);
            action?.Invoke();
        }

    }
    public override void OnCrit(int damage)
    {
        isBao = true;
    }
    public override void OnAfterAttack()
    {
        isBao = false;
    }
}
