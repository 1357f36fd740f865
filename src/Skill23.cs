/*
 * After every attack multiplies atk by 1.3, truncating and compounding: 100, 130, 169.
 */
using UnityEngine;

public class Skill23 : SkillBase
{
    public override void OnAfterAttack()
    {
        user.atk = (int)(user.atk * 1.3f);
    }
}
