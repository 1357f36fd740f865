/*
 * Pressing this button raises OnWeaponButtonDownEvent with the button itself, so handlers can read
 * weapenId and its four Text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class WeaponButton : MonoBehaviour
{
    public int weapenId;

    public Text weapenNameText;
    public Text mainText;
    public Text weaponShowText;
    public Text countText;

    public void OnthisButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnWeaponButtonDownEvent(this));
    }

}
