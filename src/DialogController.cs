/*
 * Shows a two-button dialog taken from the UI pool under the object named Canvas, fills its three
 * texts and stores the callback. A button press first returns the dialog to the pool, detached
 * from Canvas, and only then calls the callback with the button index. Because it was just pushed,
 * a callback that opens another dialog gets this same object back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用对话框：内容与两个按钮，按下按钮i回调i并关闭。
/// </summary>
public class DialogController : MonoBehaviour
{
    public Text contentText;
    public Text button0Text;
    public Text button1Text;
    private Action<int> onButtonDown;

    public static void ShowDialog(string content, string button0, string button1, Action<int> onButtonDown)
    {
        GameObject dialog = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "Dialog", GameObject.Find("Canvas").transform);
        DialogController controller = dialog.GetComponent<DialogController>();
        controller.contentText.text = content;
        controller.button0Text.text = button0;
        controller.button1Text.text = button1;
        controller.onButtonDown = onButtonDown;
    }

    public void OnButtonDown(int index)
    {
        Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, gameObject, true);
        onButtonDown?.Invoke(index);
    }
}
