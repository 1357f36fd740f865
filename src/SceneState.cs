/*
 * Base for scene states: each keeps the UIManager it was built with and must implement entering
 * and leaving its scene.
 */
namespace CanvasBasedScripts.GameScene
{
    /// <summary>
    /// 场景状态基类
    /// </summary>
    public abstract class SceneState
    {
        protected UIManager mUIManager;

        public SceneState(UIManager uiManager)
        {
            mUIManager = uiManager;
        }

        public abstract void EnterScene();

        public abstract void ExitScene();
    }
}
