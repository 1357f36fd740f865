/*
 * An event with no payload, raised when the PlayerButton is pressed.
 */
using UnityEngine;
using MelsaTec;

public class OnPlayerButtonDownEvent : Event
{
    public OnPlayerButtonDownEvent()
    {

    }
}
