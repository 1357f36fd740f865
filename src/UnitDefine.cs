/*
 * Mutable combat stats for one unit, defaulting to 100 Hp and 10 atk. The skills in SkillBase.cs
 * change these fields in place during battle.
 */
using UnityEngine;

public class UnitDefine
{
    public int unitID;
    public string unitName;

    public int Hp = 100;
    public int atk = 10;
    public float def = 0f;
    public float critRate = 0.15f;          //暴击
    public float critAdd = 1.5f;
    public int trueDamage = 0;
    public float doubleAttackRate = 0.1f;   //连击
    public float dodge = 0.1f;          //闪避

    public int skill;
}
