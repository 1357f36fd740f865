/*
 * An event with no payload, raised by ExitButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnExitEvent : Event
{
    public OnExitEvent()
    {

    }
}
