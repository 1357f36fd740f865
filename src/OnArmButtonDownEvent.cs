/*
 * Carries the pressed ArmButton itself, so handlers can read its id and texts.
 */
using UnityEngine;
using MelsaTec;


public class OnArmButtonDownEvent : Event
{
    public ArmButton _whichArm;

    public OnArmButtonDownEvent(ArmButton whichArm)
    {
        _whichArm = whichArm;
    }
}
