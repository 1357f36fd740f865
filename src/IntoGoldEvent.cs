/*
 * An event with no payload, raised by GoldButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class IntoGoldEvent : Event
{
    public IntoGoldEvent()
    {

    }
}
