/*
 * Menu scene state: on entry it takes ManuPanel from the UI pool, parents it to the object named
 * Canvas, initialises it and shows it; on exit the panel is destroyed instead of going back to the
 * pool.
 */
using UnityEngine;

namespace CanvasBasedScripts.GameScene
{
    /// <summary>
    /// 主菜单场景状态
    /// </summary>
    public class ManuSceneState : SceneState
    {
        private ManuPanel manuPanel;

        public ManuSceneState(UIManager uiManager) : base(uiManager)
        {
        }

        public override void EnterScene()
        {
            manuPanel = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ManuPanel", GameObject.Find("Canvas").transform).GetComponent<ManuPanel>();
            manuPanel.InitPanel();
            manuPanel.EnterPanel();
        }

        public override void ExitScene()
        {
            manuPanel.DestroyPanel();
        }
    }
}
