/*
 * An event with no payload, raised by DengTaButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnDengTaButtonEvent : Event
{
    public OnDengTaButtonEvent()
    {

    }
}
