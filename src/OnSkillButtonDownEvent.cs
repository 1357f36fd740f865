/*
 * Carries the pressed SkillButton itself, including its skillId.
 */
using UnityEngine;
using MelsaTec;

public class OnSkillButtonDownEvent : Event
{
    public SkillButton _skillButton;

    public OnSkillButtonDownEvent(SkillButton skillButton)
    {
        _skillButton = skillButton;
    }
}
