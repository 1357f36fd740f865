/*
 * A map place that raises OnXianJing when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class XianJIngButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnXianJing());
    }
}
