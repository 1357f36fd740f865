/*
 * A map place that raises OnExitEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class ExitButton : PlaceButton
{

    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnExitEvent());
    }

}
