/*
 * An event with no payload, raised by QuanShuiButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class IntoQuanShui : Event
{
    public IntoQuanShui()
    {

    }
}
