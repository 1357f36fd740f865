using UnityEngine;
using MelsaTec;

/// <summary>
/// Passes the pressed button, so handlers read cost and whichSkill.
/// </summary>
public class OnGoldThingButtonDownEvent : Event
{
    public GoldThingButton _shopThingButton;

    public OnGoldThingButtonDownEvent(GoldThingButton stb)
    {
        _shopThingButton = stb;
    }
}
