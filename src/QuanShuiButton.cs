/*
 * A map place that raises IntoQuanShui when OnMoveEnd is called for it.
 */
using UnityEngine;
using MelsaTec;

public class QuanShuiButton : PlaceButton
{
    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new IntoQuanShui());
    }
}
