/*
 * On each of the first five hits lowers enemy atk by 10, def by 0.05 and true damage by 3, for
 * totals of 50, 0.25 and 15.
 */
using System;

public class Skill44 : SkillBase
{
    private int count;
    public override void OnHit(ref int damage, ref int arg,Action action)
    {
        if (count < 5)
        {
            enemy.atk -= 10;
            enemy.def -= 0.05f;
            enemy.trueDamage -= 3;
            count++;
        }

    }
}
