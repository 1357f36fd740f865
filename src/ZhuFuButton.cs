/*
 * A map place that raises IntoZhuFuEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class ZhuFuButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new IntoZhuFuEvent());
    }
}
