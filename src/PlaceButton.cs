/*
 * The base class for map places. Pressing one raises OnPlaceButtonDownEvent with this instance,
 * and subclasses override OnMoveEnd to react when the player arrives.
 */
using UnityEngine;
using MelsaTec;
public class PlaceButton : MonoBehaviour 
{
    public virtual void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnPlaceButtonDownEvent(this));
    }

    public virtual void OnMoveEnd()
    { 

    }

}
