/*
 * Carries the pressed ShopThingSellButton, so handlers can read its kind, object index, count and
 * cost.
 */
using UnityEngine;
using MelsaTec;

public class OnShopThingSellButtonDownEvent : Event
{
    public ShopThingSellButton _shopSellThingButton;

    public OnShopThingSellButtonDownEvent(ShopThingSellButton button)
    {
        _shopSellThingButton = button;
    }
}
