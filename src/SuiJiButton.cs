/*
 * A map place that raises OnSuiJiEvent when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class SuiJiButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnSuiJiEvent());
    }
}
