/*
 * Carries the whichZhuFu index of the FuryClickButton that was pressed.
 */
using UnityEngine;
using MelsaTec;

public class OnFuryClickButtonDownEvent : Event
{
    public int whichZhufu;

    public OnFuryClickButtonDownEvent(int zhufu)
    {
        whichZhufu = zhufu;
    }
}
