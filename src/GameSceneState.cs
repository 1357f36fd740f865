/*
 * Enters the game scene: it always replaces the Model with a fresh one and overwrites it from the
 * save when the IsRoad pref is 1. It then takes GamePanel from the UI pool under Canvas and runs
 * InitPanel and SetUp before restoring the player's name or opening the new-player panel; exit
 * destroys the panel instead of pooling it.
 */
using UnityEngine;

namespace CanvasBasedScripts.GameScene
{
    /// <summary>
    /// 游戏场景状态：IsRoad为1时读取存档，否则开始新游戏。
    /// </summary>
    public class GameSceneState : SceneState
    {
        private GamePanel gamePanel;

        public GameSceneState(UIManager uiManager) : base(uiManager)
        {
        }

        public override void EnterScene()
        {
            bool isLoad = PlayerPrefs.GetInt("IsRoad") == 1;
            Commond.Instance.model = new Model();
            if (isLoad)
            {
                Commond.Instance.model.LoadData();
            }
            gamePanel = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "GamePanel", GameObject.Find("Canvas").transform).GetComponent<GamePanel>();
            gamePanel.InitPanel();
            gamePanel.SetUp();
            if (isLoad)
            {
                gamePanel.SetPlayerNameLoading();
            }
            else
            {
                gamePanel.OpenNewPlayerPanel();
            }
        }

        public override void ExitScene()
        {
            gamePanel.DestroyPanel();
        }
    }
}
