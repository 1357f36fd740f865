/// <summary>
/// Each attack start adds 0.08 dodge. Each dodge adds 5 atk, plus 0.03 def and 0.04 crit rate
/// capped at 0.75, plus 0.15 critAdd with no cap.
/// </summary>
public class Skill29 : SkillBase
{
    public override void OnStartAttack()
    {
        // Stacks on every attack: 0.6 reaches the 0.75 cap after two attacks.
        user.dodge += 0.08f;
        if (user.dodge > 0.75f)
        {
            user.dodge = 0.75f;
        }
    }
    public override void OnDodge()
    {
        user.atk += 5;
        user.def += 0.03f;
        if (user.def > 0.75)
        {
            user.def = 0.75f;
        }
        user.critRate += 0.04f;
        if (user.critRate > 0.75)
        {
            user.critRate = 0.75f;
        }
        user.critAdd += 0.15f;
    }
}
