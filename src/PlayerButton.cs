/*
 * Pressing this button raises an OnPlayerButtonDownEvent that carries no payload.
 */
using UnityEngine;
using MelsaTec;

public class PlayerButton : MonoBehaviour
{
    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnPlayerButtonDownEvent());
    }
}
