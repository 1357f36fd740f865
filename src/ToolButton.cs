/*
 * Pressing this button raises OnToolButtonDownEvent with the button itself, so handlers can read
 * toolId and the count text.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class ToolButton : MonoBehaviour
{
    public int toolId;
    public Text armNameText;
    public Text armShowText;
    public Text countText;

    public void OnthisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnToolButtonDownEvent(this));
    }

}
