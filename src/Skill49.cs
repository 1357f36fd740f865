/*
 * Adds 0.3 dodge at battle start; any dodge above 0.75 turns into six times as much critAdd.
 */
using System;

public class Skill49 : SkillBase
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.dodge += 0.3f;
        if (user.dodge > 0.75f)
        {
            // Dodge 0.6 becomes 0.9, which is 0.15 over the cap, so critAdd gains 0.9.
            float overflow = user.dodge - 0.75f;
            user.dodge = 0.75f;
            user.critAdd += overflow * 6f;
        }
    }

}
