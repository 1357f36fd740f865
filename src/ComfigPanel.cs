/* 此文件是确认UI面板脚本所在位置，作用是确认添加面板
 */
using UnityEngine;
using UnityEngine.UI;

public class ComfigPanel: BasePanel
{
    protected override void Awake()
    {
        base.Awake();
        // InitPanel runs right after base.Awake, so the panel starts at x -1920 until EnterPanel
        // moves it to zero.
        InitPanel();
    }
    public override void InitPanel()
    {
        //初始坐标，原本为初始坐标，现在UI面板转移至场景中看。
        transform.localPosition = new Vector3 (-1920, 0, 0);
        transform.SetSiblingIndex(2); //一个应用于修改同级层次面板的函数，旨在当一个在当前层级下的物体（也就是脚本组件对象）的UI元素是设置为最前方，以免UI元素被遮挡
    }

    public override void EnterPanel()
    {
        transform.localPosition = Vector3.zero;
        transform.SetSiblingIndex(2);
    }

    public override void ExitPanel()
    {
        // ExitPanel only moves the panel back to -1920 and leaves its sibling index as EnterPanel
        // set it.
        transform.localPosition = new Vector3(-1920, 0, 0);
    }
}
