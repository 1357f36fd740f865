/*
 * Carries the pressed GoldThingButton, so handlers can read its whichSkill, cost and texts.
 */
using UnityEngine;
using MelsaTec;

public class OnGoldThingButtonDownEvent : Event
{
    public GoldThingButton _goldThingButton;

    public OnGoldThingButtonDownEvent(GoldThingButton button)
    {
        _goldThingButton = button;
    }
}
