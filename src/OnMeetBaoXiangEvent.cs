/*
 * An event with no payload, raised by BaoXiangButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnMeetBaoXiangEvent : Event
{
    public OnMeetBaoXiangEvent()
    {

    }
}
