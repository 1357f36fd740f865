/*
 * A map place that raises OnDengTaButtonEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class DengTaButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnDengTaButtonEvent());
    }
}
