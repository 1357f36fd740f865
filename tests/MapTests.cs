/*
 * Plays map mechanics through the host. Start begins a new game past the guide on a chosen map,
 * setting both nowMap and maxMap before building it; Go rebuilds until a cell of the wanted
 * PlaceButton kind exists and clicks it; Kinds lists the cell types in the child order of
 * buttonsMon. The tests check grid size and hazards per map, spawn odds over many builds, enemy
 * scaling by difficulty, movement and each cell's effect, from springs, traps, poison and fire to
 * chests, blessings, fog, the slot panel, both shops and the exit. Timed effects are driven by
 * play.Game.Run in seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 5: the map, its cells, the shops and the exit, played through the example's host.</summary>
public class MapTests
{
    const string P = "Canvas/GamePanel", Slot = P + "/DuBoPanel";

    /// <summary>A new game past the guide, on that map.</summary>
    static Play Start(int map = 0)
    {
        Play play = new Play();
        play.NewGame();
        play.Do("click " + P + " HideFirstPlay");
        play.Model.nowMap = play.Model.maxMap = map;
        play.Do("click " + P + " BuildMap");
        return play;
    }

    /// <summary>Builds maps until one holds a cell of that kind, then walks onto it (Random seeded first if asked).</summary>
    static GameObject Go(Play play, Type kind, int seed = -1)
    {
        string path;
        // Cell is generic, so it is built for a Type known only at run time; null means this build
        // has no such cell, and the loop keeps rebuilding until one appears.
        while ((path = (string)typeof(Play).GetMethod("Cell").MakeGenericMethod(kind).Invoke(play, null)) == null)
        {
            play.Do("click " + P + " BuildMap");
        }
        // Seeding after the rebuilds makes the click's rolls depend only on the seed, not on how
        // many builds it took.
        if (seed >= 0)
        {
            UnityEngine.Random.InitState(seed);
        }
        GameObject cell = play.Find(path);
        play.Do("click " + path + " OnThisButtonDown");
        return cell;
    }

    static Type[] Kinds(Play play)
    {
        Transform cells = play.Panel.buttonsMon;
        return Enumerable.Range(0, cells.childCount).Select(i => cells.GetChild(i).GetComponent<PlaceButton>().GetType()).ToArray();
    }

    static bool Blessed(Play play)
    {
        // Any public field of Model whose name starts with zhufu_ is read as a bool, and one true
        // field counts as blessed.
        return typeof(Model).GetFields().Any(f => f.Name.StartsWith("zhufu_") && (bool)f.GetValue(play.Model));
    }

    [Fact]
    public void BuildingPlacesBossExitAndStartUnderThePlayerWithFogNameAndSave()
    {
        using Play play = Start(4);
        Type[] kinds = Kinds(play);
        Assert.Single(kinds, k => k == typeof(BossButton));
        Assert.Single(kinds, k => k == typeof(ExitButton));
        Assert.Contains("text=\"" + play.Model.bossDefines[4].unitName + "\"", play.Look(P + "/Map"));
        // IndexOf finds the first EnptyButton, which must be the start cell the player stands on.
        Transform start = play.Panel.buttonsMon.GetChild(kinds.ToList().IndexOf(typeof(EnptyButton)));
        Assert.Equal(play.Panel.playerTrans.position, start.position);
        Assert.True(play.Panel.miWu.activeSelf);
        Assert.Equal("你进入了地图：<color=#0000ff>高塔城</color>", play.Log);
        // Building a map also saves, and the saved data records the new nowMap.
        Assert.Contains("\"nowMap\":4", PlayerPrefs.GetString("Data"));
    }

    [Theory]
    [InlineData(3, 36, typeof(XianJIngButton))]
    [InlineData(4, 42, typeof(XianJIngButton))]
    [InlineData(5, 42, typeof(PosionButton))]
    [InlineData(8, 42, typeof(PosionButton))]
    [InlineData(9, 49, typeof(XianJIngButton))]
    [InlineData(14, 55, typeof(XianJIngButton))]
    [InlineData(15, 55, typeof(FireButton))]
    [InlineData(21, 60, typeof(FireButton))]
    [InlineData(22, 60, typeof(XianJIngButton))]
    [InlineData(24, 64, typeof(XianJIngButton))]
    public void GridSizeAndHazardKindFollowTheMap(int map, int cells, Type hazard)
    {
        using Play play = Start(map);
        Type[] kinds = Kinds(play);
        Assert.Equal(cells, kinds.Length);
        // Intersect removes duplicates, so the result equals the single hazard only if that kind
        // appears at least once and the other two never do.
        Assert.Equal(new[] { hazard }, kinds.Intersect(new[] { typeof(XianJIngButton), typeof(PosionButton), typeof(FireButton) }));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 0.45)]
    public void ShopGoldShopTwoSpringsAndTowerComeByTheirOdds(int map, double gold)
    {
        using Play play = Start(map);
        double[] seen = new double[4];
        // Each build adds its count divided by 300, so seen ends as the average per map, checked
        // against the expected rate within 0.08.
        for (int i = 0; i < 300; i++)
        {
            play.Do("click " + P + " BuildMap");
            Type[] kinds = Kinds(play);
            seen[0] += kinds.Count(k => k == typeof(ShopButton)) / 300.0;
            seen[1] += kinds.Count(k => k == typeof(GoldButton)) / 300.0;
            // One spring is subtracted per build, so this averages only the springs beyond the
            // first, expected at 0.2.
            seen[2] += (kinds.Count(k => k == typeof(QuanShuiButton)) - 1) / 300.0;
            seen[3] += kinds.Count(k => k == typeof(DengTaButton)) / 300.0;
        }
        Assert.All(seen.Zip(new[] { 0.65, gold, 0.2, 0.7 }), p => Assert.InRange(p.First, p.Second - 0.08, p.Second + 0.08));
    }

    [Theory]
    [InlineData("OnStartGameButtonDown", 0, 0.8f, 0.995f, 1f)]
    [InlineData("OnStartDiYuGameButtonDown", 0, 0.985f, 1.22f, 1f)]
    [InlineData("OnStartGameButtonDown", 20, 0.8f, 0.995f, 1.16f)]
    public void EnemiesAndBossScaleWithTheDifficultyAndHpAlsoWithTheMap(string button, int map, float low, float high, float mapFactor)
    {
        using Play play = new Play();
        play.NewGame(button);
        play.Model.nowMap = map;
        play.Do("click " + P + " BuildMap");
        foreach (Transform cell in Enumerable.Range(0, play.Panel.buttonsMon.childCount).Select(i => play.Panel.buttonsMon.GetChild(i)))
        {
            UnitDefine unit = cell.GetComponent<EnemyButton>()?._unitDefine ?? cell.GetComponent<BossButton>()?._unitDefine;
            // A boss is compared to this map's bossDefines entry and an enemy to its unitDefines
            // row; other cells give null and are skipped.
            UnitDefine table = cell.GetComponent<BossButton>() != null ? play.Model.bossDefines[map] : unit == null ? null : play.Model.unitDefines[unit.unitID];
            if (unit != null)
            {
                Assert.InRange(unit.def / table.def, low, high);
                // HP uses the same range as defense times the map factor, with 0.02 slack below:
                // on map 20 at normal difficulty, 0.78 to 1.154.
                Assert.InRange(unit.Hp / (float)table.Hp, low * mapFactor - 0.02f, high * mapFactor);
            }
        }
    }

    [Fact]
    public void ClickMovesTheCellUnderThePlayerCountsAStepAndEmptiesIt()
    {
        using Play play = Start();
        GameObject tower = Go(play, typeof(DengTaButton));
        Assert.False(tower.activeSelf);
        // After the move the clicked cell's place is taken by an EnptyButton at child 0, under the
        // player.
        Transform empty = play.Panel.buttonsMon.GetChild(0);
        Assert.IsType<EnptyButton>(empty.GetComponent<PlaceButton>());
        Assert.Equal(play.Panel.playerTrans.position, empty.position);
        Assert.Equal(1, play.Model.setp);
        Assert.Contains("text=\"1\"", play.Look(P + "/Step"));
    }

    [Fact]
    public void ClickDuringAMoveIsRefused()
    {
        using Play play = Start();
        // The first click goes straight to the button, so its move is still under way when the Do
        // click arrives; that click is refused with a log line, while the first move completes,
        // counting one step and clearing the fog.
        play.Find(play.Cell<DengTaButton>()).GetComponent<PlaceButton>().OnThisButtonDown();
        play.Do("click " + play.Cell<ExitButton>() + " OnThisButtonDown");
        Assert.EndsWith("\n游戏出现了没法移动的BUG", play.Log);
        Assert.Equal(1, play.Model.setp);
        Assert.False(play.Panel.miWu.activeSelf);
    }

    [Theory]
    [InlineData(20, 75, false)]
    [InlineData(100, 100, true)]
    public void SpringHeals55PercentAndIsRefusedAndKeptAtFullHp(int hp, int after, bool kept)
    {
        using Play play = Start();
        // The spring adds 55% of the 100 maximum: 20 becomes 75; at full HP it refuses, logs so
        // and the cell stays.
        play.Panel.playerBattleUseHp = hp;
        GameObject spring = Go(play, typeof(QuanShuiButton));
        Assert.Equal(after, play.Panel.playerBattleUseHp);
        Assert.Equal(kept, spring.activeSelf);
        Assert.Equal(kept, play.Log.EndsWith("泉水待会再喝吧。"));
    }

    [Theory]
    [InlineData(15, 5, 0)]
    [InlineData(10, 1, 1)]
    public void TrapTakesTenPercentAndAtTheFloorOpensTheRevivePanel(int hp, int after, int defeats)
    {
        using Play play = Start();
        // The trap takes 10 of 100 HP, so 15 becomes 5; at 10 HP the player is left at 1, a defeat
        // is counted and the revive panel opens, and the trap cell stays.
        play.Panel.playerBattleUseHp = hp;
        GameObject trap = Go(play, typeof(XianJIngButton));
        Assert.Equal(after, play.Panel.playerBattleUseHp);
        Assert.Equal(defeats, play.Model.rebornCount);
        Assert.Equal(defeats == 1, play.Shown(13));
        Assert.True(trap.activeSelf);
    }

    [Theory]
    [InlineData(6, typeof(PosionButton), 23, 1.5f)]
    [InlineData(15, typeof(FireButton), 35, 0.5f)]
    public void PoisonAndFireHurtOnArrivalAndAgainWhileStoodOnWithNoPanel(int map, Type kind, int damage, float every)
    {
        using Play play = Start(map);
        Go(play, kind);
        Assert.Equal(100 - damage, play.Panel.playerBattleUseHp);
        // One interval plus 0.1 second gives exactly one more tick: 23 every 1.5 seconds on map 6,
        // 35 every 0.5 seconds on map 15.
        play.Game.Run(every + 0.1f);
        Assert.Equal(100 - 2 * damage, play.Panel.playerBattleUseHp);
        // With the attribute panel open no tick lands over three intervals.
        play.Do("click " + P + " OnShuXingButtonDown");
        play.Game.Run(every * 3);
        Assert.Equal(100 - 2 * damage, play.Panel.playerBattleUseHp);
    }

    [Fact]
    public void ChestGivesCopperAndMaybeGoldGearAndFood()
    {
        using Play play = Start();
        // With seed 7311 the chest gives every loot kind, so each count and the full log line are
        // fixed.
        Go(play, typeof(BaoXiangButton), 7311);
        Assert.Equal(new[] { 1, 1, 1, 1, 3 }, new[] { play.Model.money, play.Model.gold, play.Model.weapens[0], play.Model.arms[1], play.Model.tools[0] });
        Assert.EndsWith("1枚铜板</color>，<color=#0000ff>1枚金币</color>，武器<color=#0000ff><木棍></color>，护具<color=#0000ff><皮甲></color>，食物<color=#0000ff><野果>X3</color>", play.Log);
    }

    [Fact]
    public void FuryOffersThreeBlessingsAndThePickRaisesItsStat()
    {
        using Play play = Start();
        Go(play, typeof(FuryButton), 0);
        Assert.True(play.Shown(11));
        Assert.Contains("Word text=\"血量上限增加：30\"", play.Look(P + "/FuryPanel/Choice1"));
        play.Do("click " + P + "/FuryPanel/Choice1 OnThisButtonDown");
        Assert.False(play.Shown(11));
        // The chosen blessing of 30 HP raises both addHp and furyHp, and the maximum becomes 100 +
        // 30 = 130.
        Assert.Equal(new[] { 30, 30, 130 }, new[] { play.Model.addHp, play.Model.furyHp, play.Panel.playerMaxHp });
    }

    [Theory]
    [InlineData(45, 0, true)]
    [InlineData(44, 44, false)]
    public void PrayerCostsTheMapSquaredTimesFiveCopper(int money, int after, bool granted)
    {
        using Play play = Start(3);
        play.Model.money = money;
        GameObject shrine = Go(play, typeof(ZhuFuButton));
        Assert.Equal(after, play.Model.money);
        Assert.Equal(granted, Blessed(play));
        Assert.Equal(!granted, shrine.activeSelf);
        Assert.Contains(granted ? "\n花费45铜币向先祖祈祷。" : "\n祈祷需要的费用45铜币", play.Log);
    }

    [Fact]
    public void BlessingLastsFiveBattlesAndEndsWithTheMap()
    {
        using Play play = Start();
        Go(play, typeof(ZhuFuButton));
        // Four battle-panel closes keep the blessing and the fifth ends it; the closes are counted
        // with no fight in between.
        play.Do(Enumerable.Repeat("click " + P + " HideBattlePanel", 4).ToArray());
        Assert.True(Blessed(play));
        play.Do("click " + P + " HideBattlePanel");
        Assert.False(Blessed(play));
        Go(play, typeof(ZhuFuButton));
        // A blessing still running is also ended by building the next map.
        play.Do("click " + P + " BuildMap");
        Assert.False(Blessed(play));
    }

    [Fact]
    public void TowerClearsTheFogUntilTheNextMap()
    {
        using Play play = Start();
        Go(play, typeof(DengTaButton));
        Assert.False(play.Panel.miWu.activeSelf);
        play.Do("click " + P + " BuildMap");
        Assert.True(play.Panel.miWu.activeSelf);
    }

    [Fact]
    public void SlotSpinCosts2GoldAndPaysASecondAfterTheMiddleReelStops()
    {
        using Play play = Start();
        play.Model.gold = 4;
        Go(play, typeof(SuiJiButton));
        DuBoJiPanel slot = play.Find(Slot).GetComponent<DuBoJiPanel>();
        slot.PlayDuBo();
        Assert.Equal(2, play.Model.gold);
        // Runs in 0.02-second steps until the middle reel's offset reaches 300 times its last
        // child index, that is, its last symbol.
        while (slot.pivots[1].localPosition.y < 300 * (slot.pivots[1].childCount - 1))
        {
            play.Game.Run(0.02f);
        }
        // The payout lands between 0.9 and 1.1 seconds after the middle reel stops.
        play.Game.Run(0.9f);
        Assert.DoesNotContain("恭喜你获得", play.Log);
        play.Game.Run(0.2f);
        Assert.Contains("恭喜你获得", play.Log);
    }

    [Fact]
    public void SlotIsRefusedWhenShortAndClosingIsFreeAndItsReelsShow777()
    {
        using Play play = Start();
        play.Model.gold = 1;
        Go(play, typeof(SuiJiButton));
        play.Do("click " + Slot + " PlayDuBo");
        Assert.EndsWith("\n金币不够！！", play.Log);
        string reels = "";
        // Each of the five visits redraws the reels, and 777 must show on at least one; closing
        // the panel charges nothing, so gold stays at 1.
        for (int i = 0; i < 5; i++)
        {
            reels += play.Look(Slot);
            play.Do("click " + Slot + " HidePanel");
            Assert.False(play.Find(Slot).activeSelf);
            Go(play, typeof(SuiJiButton));
        }
        Assert.Equal(1, play.Model.gold);
        Assert.Contains("text=\"777\"", reels);
    }

    [Fact]
    public void ShopBuysForCopperSellsWhatIsOwnedBeyondTheEquippedAndClosesClean()
    {
        using Play play = Start(1);
        Model model = play.Model;
        model.money = 100;
        model.weapens[0] = 2;
        model.myWeapon = model.weaponDefines[0];
        model.arms[1] = 1;
        model.myArm = model.armDefines[1];
        Go(play, typeof(ShopButton));
        Transform buy = play.Find(P + "/ShopPanel/Buy").transform, sell = play.Find(P + "/ShopPanel/Sell").transform;
        // Map 1's shop lists 8 items to buy but only 1 to sell: weapon 0 is owned twice with one
        // equipped, while the single armour is equipped.
        Assert.Equal(new[] { 8, 1 }, new[] { buy.childCount, sell.childCount });
        play.Do("click " + P + "/ShopPanel/Buy/0 OnThisButtonDown", "click " + P + "/ShopPanel/Buy/1 OnThisButtonDown");
        // The two buys together spend 80 of 100 copper and add one weapon 0, after which the panel
        // reports the copper as too low.
        Assert.Equal(new[] { 20, 3 }, new[] { model.money, model.weapens[0] });
        Assert.Contains("NowMoneyShow text=\"铜币不足！\"", play.Look(P + "/ShopPanel"));
        play.Do("click " + P + "/ShopPanel/Sell/0 OnThisButtonDown");
        // Selling weapon 0 pays 20, and the Money text on the game panel updates to match.
        Assert.Equal(new[] { 40, 2 }, new[] { model.money, model.weapens[0] });
        Assert.Contains("text=\"40\"", play.Look(P + "/Money"));
        play.Do("click " + P + " CloseShop");
        // Closing the shop removes every buy and sell button, so the next visit starts from an
        // empty list.
        Assert.DoesNotContain("Button", play.Look(P + "/ShopPanel/Buy") + play.Look(P + "/ShopPanel/Sell"));
        Assert.False(play.Shown(9));
    }

    [Fact]
    public void GoldShopSellsSkillsForGoldAndRefusesWhenShort()
    {
        using Play play = Start(3);
        play.Model.gold = 3;
        Go(play, typeof(GoldButton));
        // The first skill costs 2 of the 3 gold and is learned as skills[1]; the second is refused
        // with 1 left.
        play.Do("click " + P + "/GoldPanel/Skills/0 OnThisButtonDown", "click " + P + "/GoldPanel/Skills/1 OnThisButtonDown");
        Assert.Equal(1, play.Model.gold);
        Assert.Equal(new[] { true, false }, new[] { play.Model.skills[1], play.Model.skills[2] });
        Assert.EndsWith("\n金币不足，无法购买。", play.Log);
        play.Do("click " + P + " CloseGold");
        Assert.False(play.Shown(10));
    }

    [Theory]
    [InlineData(0, -1, 0, 0)]
    [InlineData(0, 0, 1, 1)]
    [InlineData(5, -1, 1, 5)]
    public void ExitOnTheFurthestMapWaitsForItsBossThenBuildsTheNext(int maxMap, int nowBoss, int map, int furthest)
    {
        using Play play = Start();
        play.Model.maxMap = maxMap;
        play.Model.nowBoss = nowBoss;
        Go(play, typeof(ExitButton));
        // maxMap 0 with no boss beaten stays on map 0 and logs a reminder; with boss 0 beaten it
        // enters map 1 and raises maxMap to 1; from below the furthest map, maxMap 5, it enters
        // map 1 even with no boss beaten and maxMap stays 5.
        Assert.Equal(new[] { map, furthest }, new[] { play.Model.nowMap, play.Model.maxMap });
        Assert.Equal(map == 0, play.Log.EndsWith("\n你还没有击败当前地图的BOSS呢，快去击败他吧。"));
        Assert.Equal(map == 1, play.Log.StartsWith("你进入了地图：<color=#0000ff>狼原"));
    }
}
