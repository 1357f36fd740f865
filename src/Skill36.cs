/// <summary>
/// Each crit raises crit rate by 0.1 for later attacks, up to 0.75.
/// </summary>
public class Skill36 : SkillBase
{
    public override void OnCrit(int damage)
    {
        user.critRate += 0.1f;
        if (user.critRate > 0.75f)
        {
            user.critRate = 0.75f;
        }
    }
}
