/*
 * A splash panel that switches to the menu scene state two seconds after Awake. InitPanel puts it
 * first among its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartLoadPanel : BasePanel
{
    protected override void Awake()
    {
        base.Awake();
        // Invoke finds the method by its string name, so renaming LoadNextScene would silently
        // stop the switch.
        Invoke("LoadNextScene", 2);
        
    }

    void LoadNextScene()
	{
        mUIManager.ChangeSceneState(new CanvasBasedScripts.GameScene.ManuSceneState(mUIManager), 1, null, null);


    }

    public override void InitPanel()
    {
        base.InitPanel();
        transform.SetSiblingIndex(0);
    }


}
