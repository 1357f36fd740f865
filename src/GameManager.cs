/*
 * Singleton whose after-mask callback only writes a log line.
 */
using UnityEngine;

/// <summary>
/// 游戏场景显示后的回调
/// </summary>
public class GameManager
{
    public static GameManager instance = new GameManager();

    public void OnAfterHideMask()
    {
        Debug.Log("游戏场景已显示");
    }
}
