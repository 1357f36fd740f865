/*
 * Carries the pressed PlaceButton, which may be an instance of any subclass.
 */
using UnityEngine;
using MelsaTec;

public class OnPlaceButtonDownEvent : Event
{
    public PlaceButton _placeButton;

    public OnPlaceButtonDownEvent(PlaceButton placeButton)
    {
        _placeButton = placeButton;
    }
}
