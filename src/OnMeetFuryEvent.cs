/*
 * An event with no payload, raised by FuryButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnMeetFuryEvent : Event
{
    public OnMeetFuryEvent()
    {

    }
}
