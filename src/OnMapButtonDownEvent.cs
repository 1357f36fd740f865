/*
 * Carries the whichPlace index of the MapButton that was pressed.
 */
using UnityEngine;
using MelsaTec;

public class OnMapButtonDownEvent : Event
{
    public int whichMap;

    public OnMapButtonDownEvent(int map)
    {
        whichMap = map;
    }
}
