/*
 * Exercises the in-game panel through the Play harness. Most tests start a run with Game(), set
 * Model fields directly to stage inventory, gear or progress, then send click and set lines and
 * check the log, the Model and the rendered scene text. Shown(n) tells whether sub-panel n sits on
 * screen: 0 is attributes, 1 to 4 are the weapon, arm, skill and tool lists, 7 is settings and 16
 * is the jump preview. The later tests build standalone pieces on a bare Play (ads, sign-in
 * switching, localized labels, chests, a sliding panel, the build-player panel) and check their
 * effects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 7: the player's panels, settings, speed, and the parts no scene shows.</summary>
public class PanelTests
{
    const string G = "Canvas/GamePanel";

    static Play Game()
    {
        Play play = new Play();
        play.NewGame();
        return play;
    }

    [Fact]
    public void HealEatsTheSelectedFoodUpToTheMaximum()
    {
        using Play play = Game();
        play.Model.tools[0] = 1;
        play.Model.tools[3] = 2;
        // Picking button 3 in the tool list selects tool 3, so the tap on the player button below
        // eats it rather than tool 0.
        play.Do("click " + G + " OnToolButtonDown", "click " + G + "/ToolPanel/Buttons/3 OnthisButtonDown", "click " + G + " HideToolPanel");
        play.Panel.playerBattleUseHp = 10;
        play.Do("click " + G + "/Map/LayOut/Player OnThisButtonDown");
        // Food n heals 50 + 50n HP, so tool 3 gives 200. From 10 HP that overshoots and is capped
        // at the maximum, 100 here.
        Assert.EndsWith("你享用了一份沼泽蘑菇，回复200点HP。", play.Log);
        Assert.Equal(new[] { 1, 1 }, new[] { play.Model.tools[0], play.Model.tools[3] });
        Assert.Equal(100, play.Panel.playerBattleUseHp);
        // The blood bar is 250 wide at full HP, scaled by current HP over maximum HP.
        Assert.Equal(250, play.Panel.playerButtonBloodBar.sizeDelta.x);
    }

    // None selected, a non-food selected, the selected food used up: a food in stock is eaten.
    [Theory]
    [InlineData(-1, 5)]
    [InlineData(29, 2)]
    [InlineData(3, 1)]
    [InlineData(-1, -1)]
    public void HealFallsBackToFoodInStockElseSaysThereIsNone(int selected, int food)
    {
        using Play play = Game();
        // -1 clears the selection. Tool 29 is a non-food tool and is stocked below in every case,
        // so it must never be eaten.
        play.Model.myTool = selected < 0 ? null : play.Model.toolDefines[selected];
        play.Model.tools[29] = 1;
        if (food >= 0)
        {
            // In the (3, 1) case tool 3 is selected but only tool 1 is stocked, so the fallback
            // eats tool 1. For the (-1, 5) case, food 5 heals 50 + 5 × 50 = 300.
            play.Model.tools[food] = 1;
        }
        play.Do("click " + G + "/Map/LayOut/Player OnThisButtonDown");
        Assert.EndsWith(food < 0 ? "你已经没有可以食用的道具了。" : "你享用了一份" + play.Model.toolDefines[food]._name + "，回复" + (50 + food * 50) + "点HP。", play.Log);
        Assert.Equal(new[] { 0, 1 }, new[] { food < 0 ? 0 : play.Model.tools[food], play.Model.tools[29] });
    }

    // Each list shows what is owned with its count, marks the equipped item, equips a pick, closes.
    [Theory]
    [InlineData(1, "Weapon")]
    [InlineData(2, "Arm")]
    [InlineData(3, "Skill")]
    [InlineData(4, "Tool")]
    public void ListOpensMarksEquipsAPickAndCloses(int panel, string kind)
    {
        using Play play = Game();
        Model m = play.Model;
        m.weapens[0] = m.arms[0] = m.tools[0] = 1;
        m.weapens[3] = m.arms[3] = m.tools[3] = 2;
        // A fresh 51-slot array leaves only skills 0 and 3 owned, so each list has the same two
        // owned entries.
        m.skills = new bool[51];
        m.skills[0] = m.skills[3] = true;
        switch (panel)
        {
            case 1: m.myWeapon = m.weaponDefines[0]; break;
            case 2: m.myArm = m.armDefines[0]; break;
            case 3: m.mySkill = m.skillDefines[0]; break;
            default: m.myTool = m.toolDefines[0]; break;
        }
        string p = G + "/" + kind + "Panel";
        play.Do("click " + G + " On" + kind + "ButtonDown");
        Transform buttons = play.Find(p + "/Buttons").transform;
        // gouZi holds one check mark per list, indexed panel - 1. Its parent is the button of the
        // equipped item.
        Transform mark = play.Panel.gouZi[panel - 1];
        Assert.True(play.Shown(panel));
        int built = buttons.childCount;
        // Buttons are built for every item, but only owned ones are active: indexes 0 and 3 here.
        Assert.Equal(new[] { 0, 3 }, Enumerable.Range(0, built).Where(i => buttons.GetChild(i).gameObject.activeSelf));
        Assert.Equal(buttons.GetChild(0), mark.parent);
        // Counts read "X" plus the number owned, so item 3 with two in stock shows X2. Skills are
        // only owned or not, so they show no count.
        Assert.Equal(panel != 3, play.Look(p).Contains("Count text=\"X2\""));
        play.Do("click " + p + "/Buttons/3 OnthisButtonDown");
        object[] equipped = { m.myWeapon, m.myArm, m.mySkill, m.myTool };
        Assert.Equal(new object[] { m.weaponDefines[3], m.armDefines[3], m.skillDefines[3], m.toolDefines[3] }[panel - 1], equipped[panel - 1]);
        Assert.Equal(buttons.GetChild(3), mark.parent);
        UnitDefine whole = play.Panel.GetWholeDefine();
        // Equipping recomputes the player button from GetWholeDefine: its power text, and the
        // blood bar width, 250 × battle HP / total HP, checked within three decimals.
        Assert.Equal(Tool.GetUnitPower(whole).ToString(), play.Panel.playerButtonPowerText.text);
        Assert.Equal(250f * play.Panel.playerBattleUseHp / whole.Hp, play.Panel.playerButtonBloodBar.sizeDelta.x, 3);
        play.Do("click " + G + " Hide" + kind + "Panel");
        Assert.False(play.Shown(panel));
        play.Do("click " + G + " On" + kind + "ButtonDown");
        Assert.Equal(built, buttons.childCount);
    }

    [Fact]
    public void UseToolEatsAndAToolUsedUpHidesItsButtonAndMovesTheSelection()
    {
        using Play play = Game();
        play.Model.tools[0] = 1;
        play.Model.tools[3] = 1;
        play.Panel.playerBattleUseHp = 10;
        play.Do("click " + G + " OnToolButtonDown", "click " + G + "/ToolPanel/Buttons/3 OnthisButtonDown", "click " + G + " Use_Tool");
        Assert.EndsWith("你享用了一份沼泽蘑菇，回复200点HP。", play.Log);
        Assert.Equal(100, play.Panel.playerBattleUseHp);
        // The last tool 3 is eaten, so its button is hidden, and the selection and check mark fall
        // back to tool 0, which is still in stock.
        Assert.False(play.Find(G + "/ToolPanel/Buttons/3").activeSelf);
        Assert.Equal(0, play.Model.myTool._id);
        Assert.Contains("Check", play.Look(G + "/ToolPanel/Buttons/0"));
    }

    // The strange map rebuilds the map; a book starts its guardian's challenge.
    [Theory]
    [InlineData(29)]
    [InlineData(30)]
    public void UseToolMapRebuildsTheMapAndBookChallengesItsGuardian(int tool)
    {
        using Play play = Game();
        play.Model.tools[tool] = 2;
        play.Do("click " + G + " OnToolButtonDown", "click " + G + "/ToolPanel/Buttons/" + tool + " OnthisButtonDown", "click " + G + " Use_Tool");
        // Either tool is spent one at a time, and its count label drops from X2 to X1.
        Assert.Equal(1, play.Model.tools[tool]);
        Assert.Contains("Count text=\"X1\"", play.Look(G + "/ToolPanel/Buttons/" + tool));
        if (tool == 29)
        {
            // Tool 29 rebuilds the map. The log starts over with the map entry, and the starting
            // skill's name, shown in the attributes test, is gone.
            Assert.StartsWith("你进入了地图：<color=#0000ff>丛林腹地</color>", play.Log);
            Assert.DoesNotContain("蛮力", play.Log);
        }
        else
        {
            // The book calls up the boss at its index minus 2: tool 30 gives bossDefines[28].
            Assert.Equal(play.Model.bossDefines[tool - 2].unitName, play.Panel.enemyNameText_battleBossPanel.text);
        }
    }

    [Fact]
    public void AttributesShowStatsCapsBlessingsLevelAndGear()
    {
        using Play play = Game();
        Model m = play.Model;
        // addDef 0.8 exceeds the shown cap, so the damage reduction reads 75% with a note that the
        // cap is reached.
        m.addDef = 0.8f;
        m.furyHp = 20;
        m.furyAtk = 3;
        m.playerExp = 5;
        m.myWeapon = m.weaponDefines[0];
        play.Do("click " + G + " OnShuXingButtonDown");
        string shown = play.Look(G + "/AttrPanel");
        Assert.True(play.Shown(0));
        Assert.Contains("免伤系数:75%(已达上限)", shown);
        Assert.Contains("闪避几率:10%\"", shown);
        Assert.Contains("攻击力:16", shown);
        // furyHp and furyAtk appear on the blessings line as max HP 20 and attack 3.
        Assert.Contains("最大血量20 攻击力3 ", shown);
        // Level 1 with 5 experience shows 5 of the 11 needed.
        Assert.Contains("当前等级(Lv1)   (5/11)", shown);
        // Weapon 0 is named, no arm is equipped so a placeholder shows, and the skill is the
        // starting talent's.
        Assert.Contains("Weapon text=\"木棍\"", shown);
        Assert.Contains("Arm text=\"—无—\"", shown);
        Assert.Contains("Skill text=\"蛮力\"", shown);
        play.Do("click " + G + " HideShuXingPanel");
        Assert.False(play.Shown(0));
    }

    [Fact]
    public void WorldMapPlacePreviewsAndJumpSpendsAStrangeMap()
    {
        using Play play = Game();
        play.Model.maxMap = 2;
        play.Model.tools[29] = 1;
        // Place1 is within maxMap 2, so its preview lists that map's rewards, weapon 2 and skill
        // 2, and the one strange map held.
        play.Do("click " + G + "/WorldMap/Place1 OnThisButtonDown");
        string preview = play.Look(G + "/JumpPanel");
        Assert.Contains("传送至-<狼原>", preview);
        Assert.Contains("Weapon1 text=\"" + play.Model.weaponDefines[2]._name, preview);
        Assert.Contains("Skill text=\"" + play.Model.skillDefines[2]._name, preview);
        Assert.Contains("当前'奇怪的地图'X1", preview);
        play.Do("click " + G + " jumpMapButtonDown");
        // The jump moves to map 1 and spends the only strange map, 1 → 0, then marks Place1 green
        // and closes the preview.
        Assert.Equal(new[] { 1, 0 }, new[] { play.Model.nowMap, play.Model.tools[29] });
        Assert.Contains("Place1 image=(0,1,0)", play.Look(G + "/WorldMap"));
        Assert.False(play.Shown(16));
    }

    // Refused without a strange map, and past the furthest map (its jump button hidden); closing hides.
    [Theory]
    [InlineData(1, 0, "\n没有道具'奇怪的地图',无法传送。")]
    [InlineData(3, 1, "\n地图等级过高，无法传送至该地图。")]
    public void JumpIsRefusedWithoutAMapOrPastTheFurthest(int place, int maps, string refusal)
    {
        using Play play = Game();
        play.Model.maxMap = 2;
        play.Model.tools[29] = maps;
        play.Do("click " + G + "/WorldMap/Place" + place + " OnThisButtonDown");
        // Places above maxMap 2 hide the Go button. The handler is still called directly to check
        // its own refusal.
        Assert.Equal(place <= 2, play.Find(G + "/JumpPanel/Go").activeSelf);
        play.Do("click " + G + " jumpMapButtonDown");
        Assert.EndsWith(refusal, play.Log);
        // A refused jump leaves the map at 0 and the strange-map count as it was.
        Assert.Equal(new[] { 0, maps }, new[] { play.Model.nowMap, play.Model.tools[29] });
        play.Do("click " + G + " HideMapPanelButtonDown");
        Assert.False(play.Shown(16));
    }

    [Fact]
    public void SettingsSlidersSetTheVolumes()
    {
        using Play play = Game();
        play.Do("click " + G + " OpenConfigPanel");
        Assert.True(play.Shown(7));
        // Setting a slider alone changes nothing; each value takes effect when its change handler
        // is clicked. Audio source 1 carries the click sounds.
        play.Do("set " + G + "/ConfigPanel/BgmSlider 0.3", "click " + G + " ChangeBGMVoice",
            "set " + G + "/ConfigPanel/ClickSoundSlider 0.6", "click " + G + " ChangeClickSoundVoice");
        Assert.Contains("audio=(BGM, volume 0.3, playing)", play.Look("AudioSourceMagager"));
        Assert.Equal(0.6f, AudioSourceMagager.Instance.audioSources[1].volume);
        play.Do("click " + G + " CloseConfigPanel");
        Assert.False(play.Shown(7));
    }

    [Fact]
    public void SpeedButtonTogglesDoubleSpeed()
    {
        using Play play = Game();
        play.Do("click " + G + " addSpeedButtonDown");
        Assert.Equal(2, Time.timeScale);
        Assert.Contains("已加速", play.Look(G + "/JiaSu"));
        play.Do("click " + G + " addSpeedButtonDown");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("点此加速", play.Look(G + "/JiaSu"));
    }

    [Fact]
    public void AdsShowAndStopTheBanner()
    {
        using Play play = new Play();
        AdController ads = AdController.adControllerInsta;
        ads.InitSDK("5000002");
        ads.InitAd(enSDKType.GroMore, enAdType.BannerAd, "", "banner1");
        ads.ShowInterstitialAd();
        ads.ShowFullScreenAd();
        ads.StopBanner();
        play.Do("wait 0.1");
        string screen = play.Screen.ToString();
        Assert.All(new[] { "InitSDK(5000002)", "InitAd(banner1)", "ShowInteractionAd()", "ShowFullScreenVideoAd()", "StopBanner()" },
            call => Assert.Contains("[Android] " + call, screen));
        Assert.Equal(2, screen.Split("初始化广告SDK成功回调").Length - 1);
    }

    [Fact]
    public void AdSetUpRefusesADuplicateAndASecondBanner()
    {
        using Play play = new Play();
        AdController ads = AdController.adControllerInsta;
        // A Rewarded ad is already set up before this call, so it is refused as a duplicate. The
        // second banner is refused because only one banner may exist.
        ads.InitAd(enSDKType.GroMore, enAdType.Rewarded, "", "again");
        ads.InitAd(enSDKType.GroMore, enAdType.BannerAd, "", "banner1");
        ads.InitAd(enSDKType.GroMore, enAdType.BannerAd, "", "banner2");
        string screen = play.Screen.ToString();
        Assert.Contains("ERROR: 重复初始化，sdkType=GroMore,adType=Rewarded", screen);
        Assert.Contains("ERROR: Banner被重复初始化，只能选择一种Banner", screen);
        Assert.DoesNotContain("InitAd(again)", screen);
        Assert.DoesNotContain("InitAd(banner2)", screen);
    }

    // The ad SDK answers: reward verified, not rewarded (the player skipped), no ad to show.
    [Theory]
    [InlineData("900000001", null, 0, "WanChengGuanKan")]
    [InlineData("900000001", "DoNotRewardVerify", 1, null)]
    [InlineData("", null, 2, "WuGuangGao")]
    public void RewardedAdCallsBackItsOutcomeWithItsEvent(string adUnit, string answer, int outcome, string analytics)
    {
        using Play play = new Play();
        AndroidAdController.GetAdController().InitAd(adUnit);
        // One counter per callback: completed, not rewarded, no ad. Only the outcome's slot may
        // reach 1.
        int[] calls = new int[3];
        AdController.adControllerInsta.ShowRewardBasedVideoAd(() => calls[0]++, () => calls[1]++, () => calls[2]++);
        if (answer != null)
        {
            // With an answer given, it is delivered as a message to the CSJAdController object.
            // Otherwise the wait lets the SDK answer by itself, which for an empty ad unit means
            // no ad.
            play.Find("CSJAdController").SendMessage(answer);
        }
        else
        {
            play.Do("wait 0.1");
        }
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == outcome ? 1 : 0), calls);
        // Analytics records one event for a completed view or for no ad, and none when the reward
        // is refused.
        Assert.Equal(analytics == null ? new string[0] : new[] { analytics }, Umeng.Analytics.Events);
    }

    [Fact]
    public void SwitchAccountLogsInAgainAndStartUpTimeIsInSeconds()
    {
        long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        using Play play = new Play();
        play.Do("wait 3");
        // Clearing the flag first shows that SwitchAccount's re-login is what sets it again.
        InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess = false;
        AndroidAdController.GetAdController().SwitchAccount();
        play.Do("wait 0.1");
        Assert.True(InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess);
        // The sign-in uses a stored user id distinct from the device id. The init log carries the
        // default client id and that stored id.
        Assert.NotEqual(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("userIdentifierKey"));
        Assert.Contains("AntiAddictionUIKitInit(" + Example.Game.DefaultClientID + ", " + PlayerPrefs.GetString("userIdentifierKey") + ")", play.Screen.ToString());
        // Bounding the start-up time by Unix seconds taken before and after launch shows it is
        // counted in seconds.
        Assert.InRange(AndroidAdController.GetAdController().GetStartUpDateTime(), before, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    [Fact]
    public void LocalizationTextFillsItsText()
    {
        using Play play = new Play();
        play.Do("wait 3");
        GameObject label = new GameObject("Label");
        label.transform.SetParent(play.Find("Canvas").transform);
        label.AddComponent<UnityEngine.UI.Text>();
        label.AddComponent<LocalizationText>().stringEnum = enStringEnum.confirmBtnText;
        // The label is filled on a later frame, so the wait is needed before looking.
        play.Do("wait 0.1");
        Assert.Contains("Label text=\"确  定\"", play.Look("Canvas/Label"));
    }

    [Fact]
    public void ChestsComeInFourFormsAndATapPoolsOne()
    {
        using Play play = new Play();
        // With no arguments the overloads make a NORMAL, UNLOCK chest at the origin. Level, state
        // and position can be given separately or together.
        Chest.CreateAChest();
        Chest.CreateAChest(new Vector2(5, 6));
        Chest.CreateAChest(Chest.ChestLevel.BEST, Chest.ChestState.LOCK);
        Chest.CreateAChest(Chest.ChestLevel.GOOD, Chest.ChestState.UNDERRIDDLE, new Vector2(7, 8));
        Chest[] chests = Host.Roots.Select(g => g.GetComponent<Chest>()).Where(c => c != null).ToArray();
        Assert.Equal(new[] { "NORMAL UNLOCK (0, 0, 0)", "NORMAL UNLOCK (5, 6, 0)", "BEST LOCK (0, 0, 0)", "GOOD UNDERRIDDLE (7, 8, 0)" },
            chests.Select(c => c.GetChestLevel + " " + c.GetChestState + " " + c.transform.position));
        // Tapping a chest deactivates it instead of destroying it. The next CreateAChest reuses
        // it, reset to NORMAL, so four chests exist, not five.
        chests[2].gameObject.SendMessage("OnMouseDown");
        Assert.False(chests[2].gameObject.activeSelf);
        Chest.CreateAChest();
        Assert.True(chests[2].gameObject.activeSelf);
        Assert.Equal(Chest.ChestLevel.NORMAL, chests[2].GetChestLevel);
        Assert.Equal(4, Host.Roots.Count(g => g.GetComponent<Chest>() != null));
    }

    [Fact]
    public void ComfigPanelIsParkedOffScreenEntersAndLeaves()
    {
        using Play play = new Play();
        play.Do("wait 3");
        Transform canvas = play.Find("Canvas").transform;
        GameObject panel = new GameObject("ComfigPanel");
        panel.transform.SetParent(canvas);
        ComfigPanel comfig = panel.AddComponent<ComfigPanel>();
        Assert.Equal(-1920, panel.transform.localPosition.x);
        new GameObject("A").transform.SetParent(canvas);
        new GameObject("B").transform.SetParent(canvas);
        // EnterPanel slides the panel from x -1920 to x 0 and leaves it at sibling index 2 after A
        // and B were added; ExitPanel parks it again.
        comfig.EnterPanel();
        Assert.Equal(0, panel.transform.localPosition.x);
        Assert.Equal(panel.transform, canvas.GetChild(2));
        comfig.ExitPanel();
        Assert.Equal(-1920, panel.transform.localPosition.x);
    }

    // The button also calls GameManager's hook; the U key does not.
    [Theory]
    [InlineData("click Canvas/BuildPlayerPanel IntoGameScene", true)]
    [InlineData("key U", false)]
    public void BuildPlayerPanelEntersTheGameScene(string press, bool hook)
    {
        using Play play = new Play();
        play.Do("wait 3");
        new GameObject("BuildPlayerPanel").transform.SetParent(play.Find("Canvas").transform);
        play.Find("Canvas/BuildPlayerPanel").AddComponent<BuildPlayerPanel>();
        play.Do(press);
        Assert.NotNull(play.Find("Canvas/GamePanel"));
        Assert.True(play.Shown(15));
        // Entering the game scene replaces the menu: the game panel and its name panel are
        // present, while finding ManuPanel throws. Only the button path logs GameManager's hook
        // message.
        Assert.Throws<ArgumentException>(() => play.Find("Canvas/ManuPanel"));
        Assert.Equal(hook, play.Screen.ToString().Contains("游戏场景已显示"));
    }
}
