/*
 * A sellable item entry. Pressing it raises OnShopThingSellButtonDownEvent with the button itself,
 * so a handler can read whichKindThing, whichobject, count and cost.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class ShopThingSellButton : MonoBehaviour
{
    public int whichKindThing;

    public int whichobject;

    public int count = 1;   //当前数量
    public int cost;     //价格
    public Text thingNameText;
    public Text thingWordText;
    public Text thingCountText;
    public Text costText;

    public void OnThisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnShopThingSellButtonDownEvent(this));   
    }

}
