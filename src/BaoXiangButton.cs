/*
 * A map place that raises OnMeetBaoXiangEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class BaoXiangButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnMeetBaoXiangEvent());
    }
}
