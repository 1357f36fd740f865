/*
 * Pressing this button raises OnSkillButtonDownEvent with the button itself, exposing skillId and
 * its two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class SkillButton : MonoBehaviour
{
    public int skillId;

    public Text armNameText;
    public Text armShowText;

    public void OnthisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnSkillButtonDownEvent(this));
    }

}
