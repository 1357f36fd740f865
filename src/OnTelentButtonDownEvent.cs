/*
 * Carries the whichTelent index of the TelentButton that was pressed.
 */
using UnityEngine;
using MelsaTec;

public class OnTelentButtonDownEvent : Event
{
    public int whichTelent;
    public OnTelentButtonDownEvent(int whichTelent)
    {
        this.whichTelent = whichTelent;
    }
}
