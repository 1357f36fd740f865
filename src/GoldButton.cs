/*
 * A map place that raises IntoGoldEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class GoldButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new IntoGoldEvent());
    }
}
