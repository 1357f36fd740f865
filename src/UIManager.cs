/*
 * Switches scene states in a fixed order: exit the old state, load the scene by index, enter the
 * new state, then call the show-mask and hide-mask callbacks back to back.
 */
using System;
using UnityEngine.SceneManagement;
using CanvasBasedScripts.GameScene;

/// <summary>
/// 场景状态管理：退出当前状态，加载场景，进入新状态。
/// </summary>
public class UIManager
{
    private SceneState mSceneState;

    public void ChangeSceneState(SceneState sceneState, int sceneIndex, Action onShowMask = null, Action onHideMask = null)
    {
        if (mSceneState != null)
        {
            mSceneState.ExitScene();
        }
        mSceneState = sceneState;
        SceneManager.LoadScene(sceneIndex);
        mSceneState.EnterScene();
        onShowMask?.Invoke();
        onHideMask?.Invoke();
    }
}
