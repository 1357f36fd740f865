/// <summary>
/// Each attack start adds 0.05 double attack rate, stacking up to 0.75.
/// </summary>
public class Skill43 : SkillBase
{
    public override void OnStartAttack()
    {
        user.doubleAttackRate += 0.05f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
    }

}
