/*
 * Base for UI panels: Awake takes the UIManager from the Commond singleton, entering and exiting
 * only toggle the object's active state, and destroying removes the object.
 */
using UnityEngine;

/// <summary>
/// UI面板基类，Awake时取得全局的UIManager。
/// </summary>
public class BasePanel : MonoBehaviour
{
    protected UIManager mUIManager;

    protected virtual void Awake()
    {
        mUIManager = Commond.Instance.uiManager;
    }

    public virtual void InitPanel()
    {
    }

    public virtual void EnterPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void ExitPanel()
    {
        gameObject.SetActive(false);
    }

    public virtual void DestroyPanel()
    {
        Destroy(gameObject);
    }
}
