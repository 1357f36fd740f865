/*
 * Drives the main menu through the Play harness. The harness launches the game in a fresh engine
 * with its own PlayerPrefs file and takes scripted lines such as "wait", "click path method" and
 * "set path value". Each test waits three seconds for the menu, presses buttons, then checks the
 * scene text, the panel log, the Model and the saved prefs. Together they cover the sign-in gate,
 * the difficulties, the first-run guide, saving and loading across a restart, leftover listeners
 * and quitting.
 */
using MelsaTec;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SignInGateRefusesAnEmptyClientIdAndItsDialogRetriesOrQuits()
    {
        using Play play = new Play(clientID: "");
        // An empty client id fails the sign-in, so its dialog is already up before any button is
        // pressed.
        Assert.Contains("请完成防沉迷实名认证", play.Look("Canvas/Dialog"));
        play.Do("wait 3", "click Canvas/ManuPanel OnStartGameButtonDown", "click Canvas/ManuPanel OnStartHardGameButtonDown",
            "click Canvas/ManuPanel OnStartDiYuGameButtonDown", "click Canvas/ManuPanel OnLoadGameButtonDown");
        Assert.Contains("ManuPanel[", play.Look());
        // Split(...).Length - 1 counts occurrences. Each of the four refused presses adds one
        // dialog, and the menu stays underneath.
        Assert.Equal(4, play.Look("Canvas").Split("] Dialog ").Length - 1);
        play.Do("click Canvas/Dialog OnButtonDown 1");
        // The retry button, index 1, still leaves four dialogs open and the sign-in unfinished.
        Assert.Equal(4, play.Look("Canvas").Split("] Dialog ").Length - 1);
        Assert.Equal(6, play.Screen.ToString().Split("[Android] AntiAddictionUIKitInit(, ").Length - 1);
        Assert.False(InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess);
        play.Do("click Canvas/Dialog OnButtonDown 0");
        Assert.True(play.Game.Quit);
    }

    [Theory]
    [InlineData("OnStartGameButtonDown", 0.9f)]
    [InlineData("OnStartHardGameButtonDown", 1.0f)]
    [InlineData("OnStartDiYuGameButtonDown", 1.1f)]
    public void NewGameAtEachDifficulty(string button, float hard)
    {
        using Play play = new Play();
        play.Do("wait 3", "click Canvas/ManuPanel " + button);
        // The start buttons store the difficulty as 0.9, 1.0 and 1.1.
        Assert.Equal(hard, PlayerPrefs.GetFloat("IsHard"));
        // A new run starts at level 1 with full HP on map 0, and it is saved at once.
        Assert.Equal(1, play.Model.playerlevel);
        Assert.Equal(play.Panel.playerMaxHp, play.Panel.playerBattleUseHp);
        Assert.Equal(0, play.Model.nowMap);
        Assert.Contains("丛林腹地", play.Log);
        Assert.True(PlayerPrefs.HasKey("Data"));
    }

    [Fact]
    public void FirstPlayGuideNameAndStartingTalent()
    {
        using Play play = new Play();
        play.Do("wait 3", "click Canvas/ManuPanel OnStartGameButtonDown");
        // The first-play guide, panel 17, shows on the first start only; after returning to the
        // menu it stays hidden.
        Assert.True(play.Shown(17));
        play.Do("click Canvas/GamePanel HideFirstPlay");
        Assert.DoesNotContain("GuidePanel", play.Look("Canvas/GamePanel"));
        // Closing with the name field still empty keeps the name panel (15) open and the talent
        // panel (12) shut.
        play.Do("click Canvas/GamePanel CloseNewPlayerPanel");
        Assert.True(play.Shown(15));
        Assert.False(play.Shown(12));
        play.Do("set Canvas/GamePanel/NamePanel/NameField 阿飞", "click Canvas/GamePanel CloseNewPlayerPanel");
        Assert.False(play.Shown(15));
        Assert.Equal("阿飞", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("阿飞", play.Panel.mapPlayerNameText.text);
        Assert.Equal("阿飞", play.Panel.battlePlayerNameText.text);
        Assert.Equal("阿飞", play.Panel.bossBattlePlayerNameText.text);
        Assert.True(play.Shown(12));
        // Choice1 is the second offered talent, 34, which becomes both owned and equipped.
        Assert.Equal(new[] { 33, 34, 35 }, System.Array.ConvertAll(play.Panel.telentButtons, b => b.whichTelent));
        play.Do("click Canvas/GamePanel/TalentPanel/Choice1 OnThisButtonDown");
        Assert.True(play.Model.skills[34]);
        Assert.Equal(34, play.Model.mySkill._id);
        Assert.False(play.Shown(12));
        play.Do("click Canvas/GamePanel BackToManuButtonDown", "click Canvas/ManuPanel OnStartGameButtonDown");
        Assert.False(play.Shown(17));
    }

    [Fact]
    public void ContinueRebuildsTheSavedRunAfterARestart()
    {
        using Play play = new Play();
        play.Do("wait 3", "click Canvas/ManuPanel OnLoadGameButtonDown");
        Assert.Contains("ManuPanel[", play.Look());
        play.NewGame(name: "阿飞");
        Model model = play.Model;
        model.nowMap = model.maxMap = 2;
        model.money = 321;
        model.gold = 12;
        model.setp = 40;
        model.totalMonsterKillnum = 17;
        model.playerlevel = 6;
        model.weapens[3] = 2;
        model.myWeapon = model.weaponDefines[3];
        model.tools[1] = 4;
        play.Panel.playerBattleUseHp = 77;
        // Leaving saves before quitting. Restart reuses the same PlayerPrefs file, so the loaded
        // run must match every value set above.
        play.Do("click Canvas/GamePanel LeaveGameButtonDown");
        Assert.True(play.Game.Quit);

        using Play again = play.Restart();
        again.Do("wait 3", "click Canvas/ManuPanel OnLoadGameButtonDown");
        Model loaded = again.Model;
        Assert.Equal(new[] { 2, 2, 321, 12, 40, 17, 6, 77, 2, 4 }, new[] { loaded.nowMap, loaded.maxMap, loaded.money, loaded.gold,
            loaded.setp, loaded.totalMonsterKillnum, loaded.playerlevel, again.Panel.playerBattleUseHp, loaded.weapens[3], loaded.tools[1] });
        Assert.Equal(3, loaded.myWeapon._id);
        // Skill 33 comes from NewGame's default Choice0, the first offered talent.
        Assert.Equal(33, loaded.mySkill._id);
        Assert.Contains("死亡峡谷", again.Log);
        Assert.Equal("321", again.Panel.moneyText.text);
        Assert.Equal("阿飞", again.Panel.mapPlayerNameText.text);
    }

    [Fact]
    public void BackToMenuSavesAndLeavesNoListenerBehind()
    {
        using Play play = new Play();
        play.NewGame();
        play.Model.money = 55;
        play.Do("click Canvas/GamePanel BackToManuButtonDown");
        Assert.Contains("ManuPanel[", play.Look());
        Assert.Contains("\"money\":55", PlayerPrefs.GetString("Data"));
        int map = play.Model.nowMap;
        // After the game panel has closed, the exit and IntoQuanShui events must no longer reach
        // it, so nowMap stays unchanged.
        EventDispatcher.Instance.Raise(new OnExitEvent());
        EventDispatcher.Instance.Raise(new IntoQuanShui());
        Assert.Equal(map, play.Model.nowMap);
    }

    [Fact]
    public void ExitQuitsAndLogsOutOfTheSignIn()
    {
        using Play play = new Play();
        play.Do("wait 3", "click Canvas/ManuPanel OnExitButtonDown");
        Assert.True(play.Game.Quit);
        // Exiting also logs out of the anti-addiction sign-in kit.
        Assert.Contains("[Android] AntiAddictionUIKitlogout", play.Screen.ToString());
    }
}
