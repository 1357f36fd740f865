/*
 * Pressing this button raises OnMapButtonDownEvent with its whichPlace index.
 */
using UnityEngine;
using MelsaTec;

public class MapButton : MonoBehaviour
{
    public int whichPlace;

    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnMapButtonDownEvent(whichPlace));
    }
}
