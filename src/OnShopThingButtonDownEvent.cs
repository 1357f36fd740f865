/*
 * Carries the pressed ShopThingButton, with its kind, object index, count and cost.
 */
using UnityEngine;
using MelsaTec;

public class OnShopThingButtonDownEvent : Event
{
    public ShopThingButton _shopThingButton;

    public OnShopThingButtonDownEvent(ShopThingButton button)
    {
        _shopThingButton = button;
    }
}
