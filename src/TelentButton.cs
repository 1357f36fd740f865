/*
 * Pressing this button raises OnTelentButtonDownEvent with its whichTelent index. Its two Text
 * fields are not part of the event.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class TelentButton : MonoBehaviour
{
    public int whichTelent;

    public Text telentNameText;
    public Text telentShowWordText;

    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnTelentButtonDownEvent(whichTelent));
    }
}
