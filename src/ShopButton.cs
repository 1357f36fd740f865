/*
 * A map place that raises IntoShopEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class ShopButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new IntoShopEvent());
    }
}
