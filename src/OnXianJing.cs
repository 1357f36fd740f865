/*
 * An event with no payload, raised by XianJIngButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class OnXianJing : Event
{
    public OnXianJing()
    {

    }
}
