/*
 * Keeps PlaceButton's behaviour: pressing it raises OnPlaceButtonDownEvent, and OnMoveEnd does
 * nothing.
 */
using UnityEngine;
using MelsaTec;

public class EnptyButton :PlaceButton
{
    public EnptyButton() { }

}
