/*
 * A map place that raises OnMeetFuryEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class FuryButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnMeetFuryEvent());
    }
}
