/*
 * An event with no payload, raised by ZhuFuButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class IntoZhuFuEvent : Event
{
    public IntoZhuFuEvent()
    {

    }
}
