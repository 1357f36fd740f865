/*
 * An item button. Pressing it raises OnGoldThingButtonDownEvent with the button itself, so a
 * listener can read whichSkill, cost and the texts.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;
public class GoldThingButton : MonoBehaviour
{
    public int whichSkill;

    public int cost;     //价格
    public Text thingNameText;
    public Text thingWordText;
    public Text costText;
    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnGoldThingButtonDownEvent(this));
    }

}
