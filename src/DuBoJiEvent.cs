/*
 * Carries the result code that DuBoJiPanel raises: the shared card id, or the sum of the three
 * ids.
 */
using UnityEngine;
using MelsaTec;

public class DuBoJiEvent : Event
{
    public int whichJiangLi;

    public DuBoJiEvent(int jiangli)
    {
        whichJiangLi = jiangli;
    }
}
