/* 此文件创建于 BuildPlayerPanel.cs文件中，作用是选择生成建筑时，UI面板上的脚本。
*/ 
using UnityEngine;
using UnityEngine.UI;
using CanvasBasedScripts.GameScene;

public class BuildPlayerPanel : BasePanel
{
    private void Update()
    {
        // Pressing U makes the same state change as IntoGameScene with the same argument 3, but it
        // passes null for both trailing arguments.
        if (Input.GetKeyDown(KeyCode.U)) {
            mUIManager.ChangeSceneState(new GameSceneState(mUIManager),3, null, null);
        }
    }
    public void IntoGameScene()
    {
        Debug.Log("已经按下切换场景按钮");
        // The fourth argument wraps GameManager.instance.OnAfterHideMask in a lambda, where the U
        // key path passes null.
        mUIManager.ChangeSceneState(new GameSceneState(mUIManager),3,
            null,() => { GameManager.instance.OnAfterHideMask(); }
            );
    }
}
