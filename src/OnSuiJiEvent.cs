/*
 * An event with no payload, raised by SuiJiButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnSuiJiEvent : Event
{
    public OnSuiJiEvent()
    {

    }
}
