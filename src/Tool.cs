/*
 * Static helpers for screen scale, power, and experience numbers.
 */
using UnityEngine;

/// <summary>
/// 屏幕适配、战斗力与经验计算
/// </summary>
public class Tool
{
    //以1080宽为基准的缩放
    public static float screenFixed()
    {
        return Screen.width / 1080f;
    }

    //战斗力：输出与生存能力之和，每项属性提升都会提高战斗力
    public static int GetUnitPower(UnitDefine unit)
    {
        // For example, atk 10, critRate 0.5, critAdd 1, trueDamage 2 and doubleAttackRate 0.5 give
        // (15 + 2) × 1.5 = 25.5.
        float attack = (unit.atk * (1 + unit.critRate * unit.critAdd) + unit.trueDamage) * (1 + unit.doubleAttackRate);
        float live = unit.Hp / (1 - unit.def * 0.9f) / (1 - unit.dodge * 0.9f);
        return (int)(attack * 3 + live / 5);
    }

    //升到下一级所需经验
    public static int GetNeedExp(int level)
    {
        // Level 1 needs 11 and level 10 needs 200.
        return 10 * level + level * level;
    }

    //击败敌人获得的经验：tier 0-3 为小怪，5 为BOSS
    public static int WinExp(int map, int tier)
    {
        // Map 0 at tier 5 gives 2 × 7 = 14.
        return (map + 2) * (tier + 2);
    }
}
