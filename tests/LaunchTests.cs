/*
 * Follows a fresh Play from the loading screen: the anti-addiction sign-in must succeed and the
 * screen log must show the Android SDK, ad and Umeng start lines. After waiting 3 seconds the menu
 * replaces the loading panel with BGM playing, and starting a game builds 36 map cells and shows
 * the guide and the name field, with no ERROR printed on screen anywhere along the way.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void StartScreenSignsInStartsTheSdksThenMenuWithMusicThenGameScene()
    {
        using Play play = new Play();
        Assert.Contains("加载中", play.Look());
        Assert.True(InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess);
        Assert.Contains("[Android] InitSDK(5000001)", play.Screen.ToString());
        Assert.Contains("[Android] InitAd(900000001)", play.Screen.ToString());
        Assert.Contains("[Umeng] start program-umeng", play.Screen.ToString());
        play.Do("wait 3");
        string menu = play.Look();
        Assert.DoesNotContain("StartLoadPanel", menu);
        Assert.Contains("ManuPanel[", menu);
        Assert.Contains("OnStartGameButtonDown", menu);
        Assert.Contains("audio=(BGM, volume 1, playing)", menu);
        play.Do("click Canvas/ManuPanel OnStartGameButtonDown");
        Assert.Equal(36, play.Find("Canvas/GamePanel/Map/LayOut/Buttons").transform.childCount);
        string game = play.Look("Canvas/GamePanel");
        Assert.Contains("GuidePanel", game);
        Assert.Contains("NameField", game);
        Assert.DoesNotContain("ERROR", play.Screen.ToString());
    }
}
