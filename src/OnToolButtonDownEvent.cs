/*
 * Carries the pressed ToolButton itself, including its toolId.
 */
using UnityEngine;
using MelsaTec;

public class OnToolButtonDownEvent : Event
{
    public ToolButton _toolButton;

    public OnToolButtonDownEvent(ToolButton toolButton)
    {
        _toolButton = toolButton;
    }
}
