/*
 * Carries the pressed WeaponButton itself, so handlers can read weapenId and its texts.
 */
using UnityEngine;
using MelsaTec;


public class OnWeaponButtonDownEvent : Event
{
    public WeaponButton _weaponButton;

    public OnWeaponButtonDownEvent(WeaponButton weaponButton)
    {
        _weaponButton = weaponButton;
    }
}
