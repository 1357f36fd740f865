/*
 * Battle skill hooks. SkillBase declares empty virtual callbacks for battle start, attack start
 * and end, hit, crit, non-crit, dodge, hurt and kill, and each SkillN overrides a few of them to
 * change the user's or enemy's UnitDefine fields directly. The ref int parameters let a skill
 * rewrite two of the caller's values, and the skills that do so invoke the Action afterwards.
 * Per-skill counters live on the instance, so a cap lasts as long as that instance is reused.
 */
using UnityEngine;
using System;

public class SkillBase
{
    /// <summary>
    /// The overriding hooks read and write these units' fields directly, so both must be assigned
    /// before any hook is called.
    /// </summary>
    public UnitDefine user;
    public UnitDefine enemy;
    public virtual void OnStartBattle(ref int arg1, ref int arg2,Action action) { }
    public virtual void OnStartAttack() { }
    public virtual void OnAfterAttack() { }

    public virtual void OnHit(ref int damage, ref int arg,Action action) { }//usercount旧值 //enemycount旧值
    public virtual void OnCrit(int damage) { } //newhurt
    public virtual void OnDodge() { }
    public virtual void OnHurt(int damage) { }//newhurt
    public virtual void OnKill(ref int arg1,ref int arg2, Action action) { }//usercount 旧值//enemycount 旧值
    /// <summary>
    /// The float is passed by ref so an override could change it, but no skill in this file
    /// overrides this hook.
    /// </summary>
    public virtual void OnBeforeLianJi(ref float arg1) { }
    public virtual void OnUnCrit() { }
}
/// <summary>
/// Has no overrides, so every hook stays a no-op.
/// </summary>
public class Skill0: SkillBase
{ 
}



/// <summary>
/// Lowers the enemy's dodge by 0.1 at battle start with no floor, so the default 0.1 becomes 0.
/// </summary>
public class Skill1 : SkillBase //踏云
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        enemy.dodge -= 0.1f;
    }
}

/// <summary>
/// Adds 10 to the user's atk each time a battle starts.
/// </summary>
public class Skill2 : SkillBase //Strength
{
    public override void OnStartBattle(ref int arg1, ref int arg2,Action action)
    {
        user.atk += 10;
    }
}

/// <summary>
/// Scales arg1 by 1.2, truncates it, caps it at arg2, then calls action. For example, 50 and 100
/// give 60, and 90 and 100 give 100 because 108 is capped.
/// </summary>
public class Skill3 : SkillBase //破甲
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        arg1 = (int)(arg1 * 1.2f);
        if (arg1 > arg2)
        {
            arg1 = arg2;
        }
        action?.Invoke();

    }
}

/// <summary>
/// Every crit adds 10 atk, with no limit on how many times this can happen.
/// </summary>
public class Skill4 : SkillBase //嗜血
{

    public override void OnCrit(int damage)
    {
        user.atk +=10;
    }
}

/// <summary>
/// The first five hurts each add 0.05 dodge, capped at 0.75, so the default 0.1 rises to 0.35. A
/// hurt that hits the cap still counts toward the five.
/// </summary>
public class Skill5 : SkillBase //暴击减伤
{
    private int count;
    public override void OnHurt(int damage)
    {
        if (count < 5)
        {
            user.dodge += 0.05f;
            if (user.dodge > 0.75f)
            {
                user.dodge = 0.75f;
            }
            count++;
        }
    }
}

/// <summary>
/// Adds 18 to trueDamage at battle start.
/// </summary>
public class Skill6 : SkillBase //九转
{
    public override void OnStartBattle(ref int arg1, ref int arg2,Action action)
    {
        user.trueDamage += 18;
    }
}

/// <summary>
/// Cuts the enemy's doubleAttackRate by 0.15 with no floor, so the default 0.1 becomes -0.05.
/// </summary>
public class Skill7 : SkillBase //禁锢
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        enemy.doubleAttackRate -= 0.15f;
    }
}

/// <summary>
/// The first three hits each take 10 atk from the enemy, 30 in total. Damage and arg are left
/// unchanged.
/// </summary>
public class Skill8 : SkillBase //奔跑
{
    private int count;
    public override void OnHit(ref int damage,ref int arg, Action action)
    {
        if (count < 3)
        {
            enemy.atk -= 10;
            count++;
        }
    }
}

/// <summary>
/// Adds 10 atk at battle start. Each kill then has a 35 in 100 chance to raise the shared model's
/// addAtk by one.
/// </summary>
public class Skill9 : SkillBase //听牌
{
    public override void OnStartBattle(ref int arg1, ref int arg2,Action action)
    {
        user.atk += 10;
    }

    public override void OnKill(ref int arg1, ref int arg2, Action action)
    {
        if (UnityEngine.Random.Range(0, 100) < 35)
        {
            Commond.Instance.model.addAtk++;
        }
    }
    
}

/// <summary>
/// Adds 20% of this hit's damage to arg, truncated, then calls action. For example, a damage of 47
/// adds 9.
/// </summary>
public class Skill10 : SkillBase //长河
{
    public override void OnHit(ref int damage, ref int arg, Action action)
    {
        arg = (int)(arg + damage * 0.2f);
        action?.Invoke();
    }
}

/// <summary>
/// Adds 0.75 to critAdd, so the default 1.5 becomes 2.25.
/// </summary>
public class Skill11 : SkillBase //长虹贯日
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.critAdd += 0.75f;
    }
}

/// <summary>
/// The first six dodges each add 30 atk, for at most 180 in total.
/// </summary>
public class Skill12 : SkillBase //碧海
{
    private int count;
    public override void OnDodge()
    {
        if (count < 6)
        {
            user.atk += 30;
            count++;
        }
    }
}

/// <summary>
/// Adds 30 to trueDamage at battle start.
/// </summary>
public class Skill13 : SkillBase //九阶
{
    public override void OnStartBattle(ref int arg1,ref int arg2, Action action)
    {
        user.trueDamage += 30;
    }
}

/// <summary>
/// Adds 0.25 to doubleAttackRate, capped at 0.75, so the default 0.1 becomes 0.35.
/// </summary>
public class Skill14 : SkillBase //碎天
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.doubleAttackRate += 0.25f;
        if (user.doubleAttackRate > 0.75)
        {
            user.doubleAttackRate = 0.75f;
        }
    }
}

/// <summary>
/// The first two crits each lower the enemy's def by 0.12, for 0.24 in total.
/// </summary>
public class Skill15 : SkillBase //破绽
{
    private int count;
    public override void OnCrit(int damage)
    {
        if (count < 2)
        {
            enemy.def -= 0.12f;
            count++;
        }
    }
}

/// <summary>
/// Starts the battle with +100 atk and loses 20 after each of the first five attacks, so the bonus
/// is fully gone after five attacks.
/// </summary>
public class Skill16 : SkillBase //凝神
{
    private int count;
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.atk += 100;
    }
    public override void OnAfterAttack()
    {
        if (count < 5)
        {
            user.atk -= 20;
            count++;
        }
    }
}

/// <summary>
/// Scales arg1 by 1.05 and truncates it. Only when the result passes arg2 is it capped and the
/// user's atk raised by 35%, truncated, so atk 30 becomes 40. The action runs in either case.
/// </summary>
public class Skill17 : SkillBase //胆怯
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        arg1 = (int)(arg1 * 1.05f);
        if (arg1 > arg2)
        {
            arg1 = arg2;
            user.atk = (int)(user.atk + user.atk * 0.35f);
        }
        action?.Invoke();
    }
}

/// <summary>
/// After a non-crit, each following attack start adds 1.1 to critRate if it is below 1; this
/// repeats until a crit. A crit clears the flag and subtracts 1.1 if critRate is at least 1.1, so
/// 0.15 goes to 1.25 and back to 0.15.
/// </summary>
public class Skill18 : SkillBase //毕血
{
    private bool nextBao;
    public override void OnUnCrit()
    {
        nextBao = true;
    }
    public override void OnCrit(int damage)
    {
        nextBao = false;
        if (user.critRate >= 1.1f)
        {
            user.critRate -= 1.1f;
        }
    }
    public override void OnStartAttack()
    {
        if (nextBao)
        {
            if (user.critRate < 1f)
            {
                user.critRate += 1.1f;
            }
        }
    }
}

/// <summary>
/// Adds 0.25 dodge at battle start, capped at 0.75, so the default 0.1 becomes 0.35.
/// </summary>
public class Skill19 : SkillBase //毅力
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        user.dodge += 0.25f;
        if (user.dodge > 0.75f)
        {
            user.dodge = 0.75f;
        }
    }
}

/// <summary>
/// Each hit adds twice the user's trueDamage to arg, then calls action. For example, a trueDamage
/// of 18 adds 36.
/// </summary>
public class Skill20 : SkillBase //蟠天
{
    public override void OnHit(ref int damage, ref int arg, Action action)
    {
        arg = arg + user.trueDamage * 2;
        action?.Invoke();
    }
}

public class Skill21 : SkillBase //括弧
{
    private int count;
    /// <summary>
    /// Counts bonuses applied but not yet removed, so OnAfterAttack only subtracts what
    /// OnStartAttack actually added.
    /// </summary>
    private int added;
    public override void OnStartAttack()
    {
        // The bonus is added for at most five attacks and is taken off after each of them.
        if (count < 5)
        {
            user.doubleAttackRate += 0.4f;
            count++;
            added++;
        }
    }
    public override void OnAfterAttack()
    {
        if (added > 0)
        {
            user.doubleAttackRate -= 0.4f;
            added--;
        }
    }
}

/// <summary>
/// Lowers seven enemy stats by small fixed amounts at battle start. Only trueDamage is floored at
/// 0, so a value of 3 becomes 0.
/// </summary>
public class Skill22 : SkillBase //天高地厚
{
    public override void OnStartBattle(ref int arg1, ref int arg2, Action action)
    {
        enemy.atk -= 10;
        enemy.critAdd -= 0.05f;
        enemy.critRate -= 0.05f;
        enemy.trueDamage -= 5;
        if (enemy.trueDamage < 0)
        {
            enemy.trueDamage = 0;
        }
        enemy.doubleAttackRate -= 0.05f;
        enemy.def -= 0.05f;
        enemy.dodge -= 0.05f;
    }
}
