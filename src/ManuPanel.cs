/*
 * The main menu panel. Each start or load button first checks that anti-addiction initialisation
 * has succeeded; if not, it starts that initialisation and the press does nothing more. Otherwise
 * it writes IsRoad, and for new games IsHard, to PlayerPrefs, then switches to the game scene
 * state. Normal, hard and DiYu games differ only in IsHard: 0.9, 1.0 and 1.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManuPanel : BasePanel
{
    public override void EnterPanel()
    {
        
    }

    protected override void Awake()
    {
        base.Awake();
        transform.SetSiblingIndex(8);

    }

    public override void InitPanel()
    {
        transform.SetSiblingIndex(8);
        // Restarts the menu music every time the panel is initialised, before the base class setup
        // runs.
        Commond.Instance.audioSourceMagager.PlayBGMusic("BGM");
        base.InitPanel();
    }

    public void OnStartGameButtonDown()
    {
        if (!InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess)
        {
            InterfaceManager.interfaceManagerInsta.DoAntiAddictionUIKitInit();
            return;
        }
        PlayerPrefs.SetInt("IsRoad", 0);
        PlayerPrefs.SetFloat("IsHard", 0.9f);
        // Every start path changes to the same game scene state, so the values just written to
        // PlayerPrefs are the only difference between modes.
        mUIManager.ChangeSceneState(new CanvasBasedScripts.GameScene.GameSceneState(mUIManager), 2, null, null);
    }

    public void OnStartHardGameButtonDown()
    {
        if (!InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess)
        {
            InterfaceManager.interfaceManagerInsta.DoAntiAddictionUIKitInit();
            return;
        }
        PlayerPrefs.SetInt("IsRoad", 0);
        PlayerPrefs.SetFloat("IsHard", 1.0f);
        mUIManager.ChangeSceneState(new CanvasBasedScripts.GameScene.GameSceneState(mUIManager), 2, null, null);
    }
    public void OnStartDiYuGameButtonDown()
    {
        if (!InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess)
        {
            InterfaceManager.interfaceManagerInsta.DoAntiAddictionUIKitInit();
            return;
        }
        PlayerPrefs.SetInt("IsRoad", 0);
        PlayerPrefs.SetFloat("IsHard", 1.1f);
        mUIManager.ChangeSceneState(new CanvasBasedScripts.GameScene.GameSceneState(mUIManager), 2, null, null);
    }

    public void OnLoadGameButtonDown()
    {
        if (!InterfaceManager.interfaceManagerInsta.isAntiAddictionUIKitSuccess)
        {
            InterfaceManager.interfaceManagerInsta.DoAntiAddictionUIKitInit();
            return;
        }
        // Without a saved "Data" key the button does nothing. When loading, IsHard keeps whatever
        // value was stored last.
        if (PlayerPrefs.HasKey("Data"))
        {
            PlayerPrefs.SetInt("IsRoad", 1);
            mUIManager.ChangeSceneState(new CanvasBasedScripts.GameScene.GameSceneState(mUIManager), 2, null, null);
        }
    }

    public void OnExitButtonDown()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

}
