/*
 * Pressing this arm button raises an OnArmButtonDownEvent that carries the button itself, so a
 * listener can read armId and its four Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class ArmButton : MonoBehaviour
{
    public int armId;
    public Text armNameText;
    public Text mainText;
    public Text armShowText;
    public Text countText;

    public void OnthisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnArmButtonDownEvent(this));
    }

}
