/*
 * Carries the pressed ChengJiuButton's index and whether that entry was flagged as a boss entry.
 */
using UnityEngine;
using MelsaTec;

public class OnTaskButtonDownEvent : Event
{
    public int whichTask;
    public bool isBoss;
    public OnTaskButtonDownEvent(int whichTask, bool isBoss)
    {
        this.whichTask = whichTask;
        this.isBoss = isBoss;
    }
}
