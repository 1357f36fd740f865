/*
 * Drives whole battles through the Play host and reads back panel texts, floating damage labels
 * and Model fields. Game starts a seeded new game on a chosen map with the guide dismissed and no
 * skill equipped, and Strong then makes the player win any fight in one swing while barely hurt.
 * Fight seeds Random right before clicking a cell of the wanted PlaceButton kind, and the tests
 * assert straight after the click, so the battle has resolved by the time Do returns. The last
 * theory calls skill hooks directly on two fresh UnitDefines, outside any battle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Path prefix for every "click &lt;path&gt; &lt;method&gt;" command and every Text lookup
    /// below.
    /// </summary>
    const string G = "Canvas/GamePanel";

    /// <summary>A new game on that map with no skill equipped and the guide closed.</summary>
    static Play Game(int seed = 1, int map = 0)
    {
        Play play = new Play(seed);
        play.NewGame();
        play.Model.mySkill = null;
        // nowMap must be set before the BuildMap click, which builds the map the model names; the
        // tests then pick their cells from that build.
        play.Model.nowMap = map;
        play.Do("click " + G + " HideFirstPlay", "click " + G + " BuildMap");
        return play;
    }

    /// <summary>One swing kills, no swing hurts much.</summary>
    static void Strong(Play play)
    {
        // 5000 attack ends any fight in one swing, as the kill in the first test shows (a single
        // P-4607).
        play.Model.addAtk = 5000;
        play.Model.addHp = 100000;
        // The current battle HP is set by hand to 100 plus addHp, which is the maximum the first
        // test measures the bar against, so every fight starts at full HP.
        play.Panel.playerBattleUseHp = 100100;
    }

    static string Fight<T>(Play play, int seed) where T : PlaceButton
    {
        // The cell path is taken before seeding, so the seed governs only the rolls made during
        // the fight itself.
        string cell = play.Cell<T>();
        Random.InitState(seed);
        play.Do("click " + cell + " OnThisButtonDown");
        return cell;
    }

    static string Text(Play play, string path) => play.Find(G + "/" + path).GetComponent<Text>().text;

    /// <summary>The floating numbers of a battle panel in order, "P" for the player's swings, "E" for the enemy's.</summary>
    static string[] Swings(Play play, int panel)
    {
        Transform p = play.Panel.panels[panel];
        // Labels above the panel's own position count as the player's swings and those at or below
        // it as the enemy's; children not named damageText are skipped, and the result follows the
        // panel's child order.
        return Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i)).Where(c => c.name == "damageText")
            .Select(c => (c.position.y > p.position.y ? "P" : "E") + c.GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void EnemyBattleWinCountsTheKillClosesThePanelAndPaysLoot()
    {
        using Play play = Game();
        Strong(play);
        UnitDefine enemy = play.Find(play.Cell<EnemyButton>()).GetComponent<EnemyButton>()._unitDefine;
        Fight<EnemyButton>(play, 34);
        Assert.Equal(enemy.unitName, Text(play, "BattlePanel/Enemy/Name"));
        // With seed 34 the enemy opens and hits for 5, then one player swing of 4607 kills; HP
        // therefore falls from 100100 to 100095, which both the bar check and the last assert rely
        // on.
        Assert.Equal(new[] { "E-5", "P-4607" }, Swings(play, 6));
        Assert.True(play.Panel.EnemeyBloodBar.sizeDelta.x <= 0);
        // The player bar is 400 wide at full HP and scales by current over max: 400 × 100095 /
        // 100100 ≈ 399.98, compared to 2 decimal places.
        Assert.Equal(400f * 100095 / 100100, play.Panel.playerBloodBar.sizeDelta.x, 2);
        Assert.False(play.Shown(6));
        Assert.Equal(1, play.Model.monsterKillnum[enemy.unitID]);
        // The Kill text shows enemy kills plus boss kills: "1+0" here and "0+1" after a boss win
        // in the boss theory.
        Assert.Equal("1+0", Text(play, "Kill"));
        Assert.Equal(play.Model.money.ToString(), Text(play, "Money"));
        Assert.Equal("1", Text(play, "Gold"));
        // The loot is one weapon of either of the first two kinds, so only their sum is fixed.
        Assert.Equal(1, play.Model.weapens[0] + play.Model.weapens[1]);
        Assert.Equal(1, play.Model.tools[0]);
        // The experience awarded depends on the map and on unitID % 4.
        Assert.Equal(Tool.WinExp(0, enemy.unitID % 4), play.Model.playerExp);
        Assert.Contains("你击败了敌人<color=#227700>" + enemy.unitName, play.Log);
        Assert.Equal(100095, play.Panel.playerBattleUseHp);
    }

    [Theory]
    [InlineData(10)]
    [InlineData(50)]
    [InlineData(11)]
    public void LevelUpRaisesStatsAndEveryTenthLevelOffersItsThreeTalents(int level)
    {
        using Play play = Game();
        Strong(play);
        // One point of experience short of the next level, so a single win raises exactly one
        // level.
        play.Model.playerlevel = level - 1;
        play.Model.playerExp = Tool.GetNeedExp(level - 1) - 1;
        Fight<EnemyButton>(play, 1);
        Assert.Equal(level, play.Model.playerlevel);
        // Each level adds 2 attack and 20 HP: 5000 becomes 5002 and 100000 becomes 100020 after
        // one level.
        Assert.Equal(5002, play.Model.addAtk);
        Assert.Equal(100020, play.Model.addHp);
        // Panel 12, the talent panel, opens only when the new level is a multiple of 10; level 11
        // shows it closed.
        Assert.Equal(level % 10 == 0, play.Shown(12));
        if (level % 10 == 0)
        {
            // The three talents offered start at skill index level / 10 × 3 + 33: level 10 offers
            // 36 to 38 and level 50 offers 48 to 50.
            int first = level / 10 * 3 + 33;
            Assert.Contains("你的等级已达到" + level + "级", Text(play, "TalentPanel/Title"));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(play.Model.skillDefines[first + i]._name, Text(play, "TalentPanel/Choice" + i + "/Name"));
            }
            // Picking the third choice learns skill first + 2 and closes the panel.
            play.Do("click " + G + "/TalentPanel/Choice2 OnThisButtonDown");
            Assert.True(play.Model.skills[first + 2]);
            Assert.False(play.Shown(12));
        }
    }

    [Theory]
    [InlineData(20, 30, true)]
    [InlineData(19, 0, false)]
    public void BossWinPaysLootTheStrangeMapAGuardianBookMaybeItsSkillAndMovesNowBossOn(int map, int book, bool learns)
    {
        using Play play = Game(1, map);
        Strong(play);
        // nowBoss holds the last boss beaten, so map - 1 leaves this map's boss as the one to
        // fight.
        play.Model.nowBoss = map - 1;
        Fight<BossButton>(play, 1);
        Assert.False(play.Shown(8));
        Assert.Equal(play.Model.bossDefines[map].unitName, Text(play, "BossBattlePanel/Enemy/Name"));
        Assert.Equal("0+1", Text(play, "Kill"));
        Assert.Equal(map, play.Model.nowBoss);
        // Gold paid is map / 10 + 2: 4 on map 20 and 3 on map 19.
        Assert.Equal((map / 10 + 2).ToString(), Text(play, "Gold"));
        Assert.Equal(1, play.Model.tools[29]);
        // Book is 0 for map 19, which lies outside 30 to 33, so the loop expects no book at all
        // there and exactly tools[30] on map 20.
        for (int i = 30; i < 34; i++)
        {
            Assert.Equal(i == book ? 1 : 0, play.Model.tools[i]);
        }
        // A new skill comes only on map 20 (skills[21]); map 19 neither learns skills[20] nor logs
        // the learning line.
        Assert.Equal(learns, play.Model.skills[map + 1]);
        Assert.Equal(learns, play.Log.Contains("并且学会了新的技能"));
        Assert.Contains("点经验值", play.Log);
    }

    [Fact]
    public void BossLossRebuildsTheMapAndOpensTheRevivePanel()
    {
        using Play play = Game(1, 2);
        BossButton boss = play.Find(play.Cell<BossButton>()).GetComponent<BossButton>();
        // Dodge 1 makes every player swing miss, and with 1 HP the player must lose.
        boss._unitDefine.dodge = 1;
        play.Panel.playerBattleUseHp = 1;
        Fight<BossButton>(play, 1);
        Assert.All(Swings(play, 8).Where(s => s[0] == 'P'), s => Assert.Equal("PMiss", s));
        // The boss bar keeps its full size of 960 by 100 because the boss was never hit.
        Assert.Equal(new Vector2(960, 100), play.Panel.EnemeyBossBloodBar.sizeDelta);
        Assert.False(play.Shown(8));
        Assert.True(play.Shown(13));
        // A lost boss fight resets nowBoss to -1, and the rebuilt map holds a boss cell again with
        // the log restarted at the map entry line.
        Assert.Equal(-1, play.Model.nowBoss);
        Assert.NotNull(play.Cell<BossButton>());
        Assert.Equal("你进入了地图：<color=#0000ff>死亡峡谷</color>", play.Log);
        // Losing does not heal the player; HP stays at the 1 set before the fight.
        Assert.Equal(1, play.Panel.playerBattleUseHp);
    }

    [Fact]
    public void EquippedAndEnemySkillsActThroughTheirHooks()
    {
        using Play play = Game();
        Strong(play);
        play.Model.skills[24] = true;
        // The three clicks open the skill panel, pick skill 24 and close the panel, so the fight
        // runs with 24 equipped.
        play.Do("click " + G + " OnSkillButtonDown", "click " + G + "/SkillPanel/Buttons/24 OnthisButtonDown", "click " + G + " HideSkillPanel");
        Fight<BossButton>(play, 1);
        // 汲魂 at full HP: +15 HP for good (and +20 for the level); the boss's 踏云 took 10% of the player's dodge.
        Assert.Equal(100035, play.Model.addHp);
        Assert.Equal(0f, play.Panel.playerBattleDefine.dodge, 3);
    }

    [Fact]
    public void DefeatOpensTheRevivePanelAndEachReviveHealsFully()
    {
        using Play play = Game();
        // Base attack is 10 (the damage theory sets addAtk to atk - 10), so -10 leaves the player
        // at 0 attack and every swing at the floor of 1 damage.
        play.Model.addAtk = -10;
        // addHp and furyHp both raise maximum HP, so the maximum here is 100 + 50 = 150; the full
        // heal further down checks this.
        play.Model.addHp = play.Model.furyHp = 50;
        // Events is a static list in the Umeng stub and keeps entries across tests, so it is
        // emptied before counting this test's events.
        Umeng.Analytics.Events.Clear();
        void Lose()
        {
            play.Panel.playerBattleUseHp = 1;
            Fight<EnemyButton>(play, 1);
        }
        Lose();
        Assert.False(play.Shown(6));
        Assert.Equal(1, play.Panel.playerBattleUseHp);
        Assert.Equal("当前战败次数：1", Text(play, "RebornPanel/Count"));
        // With an empty ad id the watch button leaves the revive panel open and logs only the
        // WuGuangGao event.
        AndroidAdController.GetAdController().InitAd("");
        play.Do("click " + G + " OnWatchGuangGaoButtonDown");
        Assert.True(play.Shown(13));
        Assert.Equal(new[] { "WuGuangGao" }, Umeng.Analytics.Events);
        // With an ad id set, watching revives: the panel closes, WanChengGuanKan is logged and HP
        // is refilled to the full 150.
        AndroidAdController.GetAdController().InitAd("900000001");
        play.Do("click " + G + " OnWatchGuangGaoButtonDown");
        Assert.False(play.Shown(13));
        Assert.Equal("WanChengGuanKan", Umeng.Analytics.Events[1]);
        Assert.Equal(150, play.Panel.playerBattleUseHp);
        Lose();
        Assert.Equal("当前战败次数：2", Text(play, "RebornPanel/Count"));
        // The normal revive zeroes both addHp and furyHp, so HP is restored to the base 100
        // instead of 150.
        play.Do("click " + G + " OnNormalBornButtonDown");
        Assert.False(play.Shown(13));
        Assert.Equal(0, play.Model.addHp + play.Model.furyHp);
        Assert.Equal(100, play.Panel.playerBattleUseHp);
        Lose();
        // A save exists before the third defeat's menu button and is deleted by it, which returns
        // to the start menu.
        Assert.True(PlayerPrefs.HasKey("Data"));
        play.Do("click " + G + " DeadBackManuButtonDown");
        Assert.False(PlayerPrefs.HasKey("Data"));
        Assert.Contains("OnStartGameButtonDown", play.Look());
    }

    [Fact]
    public void GuardianBookStartsItsChallengeAndLeavingMap27StartsTheFinalBossWhoseFallWinsTheGame()
    {
        using Play play = new Play();
        play.NewGame();
        play.Model.nowMap = 21;
        play.Do("click " + G + " HideFirstPlay", "click " + G + " BuildMap");
        Strong(play);
        play.Model.nowBoss = 20;
        play.Model.maxMap = 27;
        // One of tool 30 lets the tool panel start the challenge against bossDefines[28]; using it
        // consumes the tool and leaves nowBoss unchanged at 20.
        play.Model.tools[30] = 1;
        play.Do("click " + G + " OnToolButtonDown", "click " + G + "/ToolPanel/Buttons/30 OnthisButtonDown", "click " + G + " Use_Tool", "click " + G + " HideToolPanel");
        Assert.Equal(play.Model.bossDefines[28].unitName, Text(play, "BossBattlePanel/Enemy/Name"));
        Assert.Equal(1, play.Model.bossKillnum[28]);
        Assert.Equal(0, play.Model.tools[30]);
        Assert.Equal(20, play.Model.nowBoss);
        play.Model.nowMap = 27;
        // The model is set as if map 27's boss were already beaten, so the exit cell leads into
        // the final fight with bossDefines[32] instead of a new map.
        play.Model.nowBoss = 27;
        play.Do("click " + G + " BuildMap");
        Fight<ExitButton>(play, 1);
        Assert.Equal(play.Model.bossDefines[32].unitName, Text(play, "BossBattlePanel/Enemy/Name"));
        Assert.True(play.Shown(14));
        Assert.Equal("通关（简单模式）", Text(play, "WinPanel/Total"));
        Assert.Equal("你沿路一共击杀了0只小怪，击败了0个BOSS,学会了1个技能。你击败了 秩序守护者：卡加斯尔 ", Text(play, "WinPanel/Word"));
        // setp counts only the exit click: the book was used from the tool panel without moving.
        Assert.Equal("行动步数：1", Text(play, "WinPanel/Step"));
        Assert.Equal("360分", Text(play, "WinPanel/Score"));
        play.Do("click " + G + " WinExit");
        Assert.False(PlayerPrefs.HasKey("Data"));
        Assert.Contains("OnStartGameButtonDown", play.Look());
    }

    [Fact]
    public void FiveKillsOrTwoBossKillsMarkATaskWhoseClaimPaysOnce()
    {
        using Play play = Game();
        Strong(play);
        UnitDefine enemy = play.Find(play.Cell<EnemyButton>()).GetComponent<EnemyButton>()._unitDefine;
        // Four earlier kills plus this one reach the five-kill task; one earlier boss kill plus
        // the boss fight below reaches the two-kill task.
        play.Model.monsterKillnum[enemy.unitID] = 4;
        play.Model.bossKillnum[0] = 1;
        Fight<EnemyButton>(play, 1);
        // A ready task turns the task button red; closing the task panel turns it white again
        // until the next task becomes ready.
        Assert.Equal(Color.red, play.Panel.taskButtonImage.color);
        play.Do("click " + G + " CloseTaskPanel");
        Assert.Equal(Color.white, play.Panel.taskButtonImage.color);
        Fight<BossButton>(play, 1);
        Assert.Equal(Color.red, play.Panel.taskButtonImage.color);
        int money = play.Model.money, gold = play.Model.gold;
        play.Do("click " + G + " OpenTaskPanel");
        // Only tasks ready to claim have their button active; both targets must show, the kill
        // task first.
        ChengJiuButton[] open = Tasks(play).Where(t => t._TaskButton.activeSelf).ToArray();
        Assert.Equal(2, open.Length);
        Assert.Equal("击杀 " + enemy.unitName + "5次", open[0]._taskNameText.text);
        Assert.Equal("(5/5)", open[0]._taskCountText.text);
        Assert.Equal("击杀 " + play.Model.bossDefines[0].unitName + "2次", open[1]._taskNameText.text);
        foreach (ChengJiuButton task in open)
        {
            // The click path uses the task's position in Tasks, which must match the child order
            // under TaskPanel/Tasks.
            play.Do("click " + G + "/TaskPanel/Tasks/" + System.Array.IndexOf(Tasks(play), task) + " OnChengJiuButtonDown");
            Assert.Equal(Color.gray, task._taskImage.color);
        }
        // The kill task pays (unitID / 5 + 1) × 7 copper, and between them the two tasks pay 1
        // gold.
        Assert.Equal(money + (enemy.unitID / 5 + 1) * 7, play.Model.money);
        Assert.Equal(gold + 1, play.Model.gold);
        play.Do("click " + G + " CloseTaskPanel", "click " + G + " OpenTaskPanel");
        // After reopening, no claim button is active, so each task pays once.
        Assert.DoesNotContain(Tasks(play), t => t._TaskButton.activeSelf);
    }

    static ChengJiuButton[] Tasks(Play play)
    {
        Transform tasks = play.Panel.taskMon;
        // Every child of taskMon is expected to carry a ChengJiuButton; a child without one gives
        // a null entry.
        return Enumerable.Range(0, tasks.childCount).Select(i => tasks.GetChild(i).GetComponent<ChengJiuButton>()).ToArray();
    }

    [Theory]
    [InlineData(0, "P")]
    [InlineData(1, "E")]
    public void EitherSideMayOpenTheFight(int seed, string opener)
    {
        using Play play = Game();
        Strong(play);
        // Under Strong the first swing decides the fight, and seed 0 lets the player swing first
        // while seed 1 lets the enemy.
        Fight<EnemyButton>(play, seed);
        Assert.StartsWith(opener, Swings(play, 6)[0]);
    }

    /// <summary>Damage = atk x crit x roll (0.9-1.1) x (1 - def) + true damage, at least 1; no follow-ups at rate 0.</summary>
    [Theory]
    [InlineData(100, 0.5f, 7, 0f, 300, "P-", 52, 62)]
    [InlineData(100, 0.5f, 7, 2f, 300, "P暴击-", 97, 117)]
    [InlineData(0, 0f, 0, 0f, 3, "P-", 1, 1)]
    public void PlayerSwingsDealTheDamageFormula(int atk, float def, int trueDamage, float critRate, int hp, string shown, int min, int max)
    {
        using Play play = Game();
        Strong(play);
        // Base attack is 10, base crit rate 0.15 and base follow-up rate 0.1, so these additions
        // give exactly atk, critRate and a follow-up rate of 0.
        play.Model.addAtk = atk - 10;
        play.Model.addTrueDamage = trueDamage;
        play.Model.addCritRate = critRate - 0.15f;
        play.Model.addCritAdd = 0.5f;
        play.Model.addDoubleAttackRate = -0.1f;
        UnitDefine enemy = play.Find(play.Cell<EnemyButton>()).GetComponent<EnemyButton>()._unitDefine;
        // The enemy deals no attack or true damage and never dodges, so only the floor of 1
        // reaches the player, which the last assert checks.
        enemy.Hp = hp;
        enemy.def = def;
        enemy.atk = enemy.trueDamage = 0;
        enemy.dodge = 0;
        Fight<EnemyButton>(play, 1);
        string[] swings = Swings(play, 6).Where(s => s[0] == 'P').ToArray();
        // Case one gives 100 × 0.9–1.1 × (1 − 0.5) + 7 = 52–62; case two always crits, at a
        // multiplier of 2 here, giving 97–117; case three hits at the floor of 1, so a 3 HP enemy
        // takes several swings.
        Assert.All(swings, s => Assert.InRange(int.Parse(s.Substring(shown.Length)), min, max));
        Assert.All(swings, s => Assert.StartsWith(shown, s));
        Assert.Contains("E-1", Swings(play, 6));
    }

    [Fact]
    public void DefDodgeAndFollowUpRateStopAt075AndFollowUpsDealSeventyPercent()
    {
        using Play play = Game();
        Strong(play);
        // Attack becomes 10 + 90 = 100 and the crit rate 0, so a first swing deals 90–110 and a
        // follow-up 70% of that, 63–77.
        play.Model.addAtk = 90;
        play.Model.addCritRate = -0.15f;
        // Each addition of 1 pushes the stat past its 75% cap, which the attribute panel reports
        // as reached.
        play.Model.addDef = play.Model.addDodge = play.Model.addDoubleAttackRate = 1;
        play.Do("click " + G + " OnShuXingButtonDown", "click " + G + " HideShuXingPanel");
        Assert.Equal("免伤系数:75%(已达上限)", Text(play, "AttrPanel/Def"));
        Assert.Equal("闪避几率:75%(已达上限)", Text(play, "AttrPanel/Dodge"));
        Assert.Equal("连击几率:75%(已达上限)", Text(play, "AttrPanel/Double"));
        UnitDefine enemy = play.Find(play.Cell<EnemyButton>()).GetComponent<EnemyButton>()._unitDefine;
        enemy.Hp = 1500;
        enemy.atk = 100;
        enemy.trueDamage = 3;
        // Enemy hits land through the player's capped 75% reduction: 100 × 0.9–1.1 × 0.25 + 3 =
        // 25.5–30.5, seen as 25 to 30.
        enemy.critRate = enemy.dodge = enemy.def = enemy.doubleAttackRate = 0;
        Fight<EnemyButton>(play, 1);
        string[] swings = Swings(play, 6);
        // At least one player swing must directly follow another, proving a follow-up happened at
        // the 75% rate.
        Assert.Contains(swings.Zip(swings.Skip(1)), p => p.First[0] == 'P' && p.Second[0] == 'P');
        for (int i = 0; i < swings.Length; i++)
        {
            bool followUp = i > 0 && swings[i - 1][0] == 'P';
            // Misses read as -1; they are skipped for the enemy and fail the range check for the
            // player.
            int damage = swings[i].EndsWith("Miss") ? -1 : int.Parse(swings[i].Substring(2));
            if (swings[i][0] == 'P')
            {
                Assert.InRange(damage, followUp ? 63 : 90, followUp ? 77 : 110);
            }
            else if (damage >= 0)
            {
                Assert.InRange(damage, 25, 30);
            }
        }
    }

    [Fact]
    public void AChallengersStartSkillRedrawsTheWideBossBar()
    {
        using Play play = Game();
        // The challenger boss gets start skill 3 and dodge 1, and the player has 1 HP, so the
        // fight is lost and the bar must show what the start skill left, full width.
        play.Model.bossDefines[28].skill = 3;
        play.Model.bossDefines[28].dodge = 1;
        play.Model.tools[30] = 1;
        play.Model.myTool = play.Model.toolDefines[30];
        play.Panel.playerBattleUseHp = 1;
        play.Do("click " + G + " OnToolButtonDown", "click " + G + " Use_Tool");
        Assert.True(play.Shown(13));
        Assert.Equal(new Vector2(960, 100), play.Panel.EnemeyBossBloodBar.sizeDelta);
    }

    [Theory]
    [InlineData(1, "S", "e.dodge", 0)]
    [InlineData(2, "S", "u.atk", 20)]
    [InlineData(3, "S", "hp", 100)]
    [InlineData(4, "C", "u.atk", 20)]
    [InlineData(5, "RRRRRR", "u.dodge", 0.35)]
    [InlineData(6, "S", "u.trueDamage", 23)]
    [InlineData(7, "S", "e.doubleAttackRate", -0.05)]
    [InlineData(8, "HHHH", "e.atk", -20)]
    [InlineData(9, "S", "u.atk", 20)]
    [InlineData(9, "K", "m.addAtk", 1)]
    [InlineData(10, "H", "hp", 118)]
    [InlineData(11, "S", "u.critAdd", 2.25)]
    [InlineData(12, "DDDDDDD", "u.atk", 190)]
    [InlineData(13, "S", "u.trueDamage", 35)]
    [InlineData(14, "S", "u.doubleAttackRate", 0.35)]
    [InlineData(15, "CCC", "e.def", -0.24)]
    [InlineData(16, "SF", "u.atk", 90)]
    [InlineData(16, "SFFFFFF", "u.atk", 10)]
    [InlineData(17, "S", "u.atk", 13)]
    [InlineData(18, "UA", "u.critRate", 1.25)]
    [InlineData(18, "UAC", "u.critRate", 0.15)]
    [InlineData(19, "dS", "u.dodge", 0.75)]
    [InlineData(20, "H", "hp", 108)]
    [InlineData(21, "AAAAAA", "u.doubleAttackRate", 2.1)]
    [InlineData(21, "AF", "u.doubleAttackRate", 0.1)]
    [InlineData(21, "AFAFAFAFAFAF", "u.doubleAttackRate", 0.1)]
    [InlineData(22, "S", "e.trueDamage", 0, "e.def", -0.05)]
    [InlineData(23, "FF", "u.atk", 16)]
    [InlineData(24, "K", "hp", 100, "m.addHp", 15)]
    [InlineData(25, "S", "u.critAdd", 2.5)]
    [InlineData(25, "SFFFFF", "u.critRate", 0.15)]
    [InlineData(26, "S", "u.dodge", 0.3)]
    [InlineData(26, "D", "u.trueDamage", 25)]
    [InlineData(27, "S", "u.atk", 12, "u.def", 0.005)]
    [InlineData(28, "S", "u.doubleAttackRate", 0.3)]
    [InlineData(28, "L", "rate", 1.15)]
    [InlineData(29, "A", "u.dodge", 0.18)]
    [InlineData(29, "D", "u.critAdd", 1.65)]
    [InlineData(30, "S", "e.dodge", 0)]
    [InlineData(31, "S", "u.trueDamage", 20)]
    [InlineData(32, "S", "u.atk", 40, "u.def", 0.05)]
    [InlineData(33, "S", "u.atk", 15)]
    [InlineData(34, "S", "u.dodge", 0.2)]
    [InlineData(35, "S", "u.doubleAttackRate", 0.2)]
    [InlineData(36, "C", "u.critRate", 0.25)]
    [InlineData(36, "CCCCCCC", "u.critRate", 0.75)]
    [InlineData(37, "S", "u.trueDamage", 9, "e.trueDamage", 0)]
    [InlineData(38, "S", "u.trueDamage", 35, "u.dodge", 0)]
    [InlineData(39, "S", "u.critRate", 0.2)]
    [InlineData(39, "K", "m.addCritAdd", 0.015)]
    [InlineData(40, "S", "u.doubleAttackRate", 0.15)]
    [InlineData(40, "K", "m.addDoubleAttackRate", 0.005)]
    [InlineData(41, "S", "u.trueDamage", 10)]
    [InlineData(41, "K", "m.addTrueDamage", 1)]
    [InlineData(42, "SFA", "u.atk", 16)]
    [InlineData(42, "SFAF", "u.atk", 10)]
    [InlineData(42, "SFAaF", "u.atk", 15)]
    [InlineData(43, "AA", "u.doubleAttackRate", 0.2)]
    [InlineData(44, "HHHHHH", "e.atk", -40)]
    [InlineData(45, "H", "hp", 110)]
    [InlineData(45, "CH", "hp", 128)]
    [InlineData(46, "S", "e.doubleAttackRate", 0)]
    [InlineData(47, "S", "u.doubleAttackRate", 0.35)]
    [InlineData(48, "S", "u.atk", 20, "u.critRate", 0)]
    [InlineData(49, "dS", "u.critAdd", 2.4)]
    [InlineData(50, "S", "hp", 49)]
    [InlineData(50, "H", "hp", 133)]
    public void EachSkillChangesWhatItsHooksReach(int id, string hooks, string field, double expected, string field2 = null, double expected2 = 0)
    {
        using Play play = new Play();
        // The two true damage values are nonzero so that skills which zero or scale true damage
        // show a change.
        UnitDefine user = new UnitDefine { trueDamage = 5 }, enemy = new UnitDefine { trueDamage = 4 };
        SkillBase skill = SkillFactory.Create("Skill" + id);
        skill.user = user;
        skill.enemy = enemy;
        // Starting values the hooks work on: 98 of 100 HP, a hit of 100 and a follow-up rate of
        // 0.7; for example skill 3's battle start leaves hp at 100, and skill 10's hit leaves it
        // at 118.
        int hp = 98, max = 100, damage = 100;
        float rate = 0.7f;
        // Seeded so skills that roll chances give the same result on every run.
        Random.InitState(1);
        foreach (char hook in hooks)
        {
            switch (hook)
            {
                case 'S': skill.OnStartBattle(ref hp, ref max, null); break;
                case 'A': skill.OnStartAttack(); break;
                case 'F': skill.OnAfterAttack(); break;
                case 'H': skill.OnHit(ref damage, ref hp, null); break;
                case 'C': skill.OnCrit(damage); break;
                case 'U': skill.OnUnCrit(); break;
                case 'D': skill.OnDodge(); break;
                case 'R': skill.OnHurt(damage); break;
                case 'K': skill.OnKill(ref hp, ref max, null); break;
                case 'L': skill.OnBeforeLianJi(ref rate); break;
                case 'd': user.dodge += 0.5f; break;
                case 'a': user.atk += 5; break;
            }
        }
        // A missing second field is dropped, so most cases check one value.
        foreach ((string name, double value) in new[] { (field, expected), (field2, expected2) }.Where(c => c.Item1 != null))
        {
            string[] f = name.Split('.');
            // "u" reads the user, "e" the enemy and any other prefix, meaning "m", reads the Model
            // of the Play created above.
            object owner = f[0] == "u" ? user : f[0] == "e" ? enemy : play.Model;
            // "hp" and "rate" have no dot and read the locals the hooks changed by reference;
            // other names read a public field by reflection.
            object actual = f[0] == "hp" ? hp : f[0] == "rate" ? rate : owner.GetType().GetField(f[1]).GetValue(owner);
            // Values are compared to 3 decimal places, so float results such as 0.35 pass.
            Assert.Equal(value, System.Convert.ToDouble(actual), 3);
        }
    }
}
