/*
 * Pressing this choice button raises OnFuryClickButtonDownEvent with its whichZhuFu index. Its
 * Text fields are not part of the event.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class FuryClickButton : MonoBehaviour
{
    public int whichZhuFu;

    public Text furyNameText;

    public Text furyShowWrodText;

    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnFuryClickButtonDownEvent(whichZhuFu));
    }

}
