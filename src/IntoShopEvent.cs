/*
 * An event with no payload, raised by ShopButton from its OnMoveEnd.
 */
using UnityEngine;
using MelsaTec;

public class IntoShopEvent : Event
{
    public IntoShopEvent()
    {

    }
}
