using System;

public class Skill42 : SkillBase
{
    private bool isDoubleAttack;
    private int addA;
    private int added;
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        addA = (int)(user.atk * 0.6f);
    }

    public override void OnAfterAttack()
    {
        if (isDoubleAttack)
        {
            user.atk -= added;
            added = 0;
        }
        // Alternates on each attack: every second attack adds 60% of the battle-start atk (100
        // becomes 160), and that addition is then taken off again.
        isDoubleAttack = !isDoubleAttack;
    }

    public override void OnStartAttack()
    {
        if (isDoubleAttack)
        {
            user.atk += addA;
            added += addA;
        }
    }

}
