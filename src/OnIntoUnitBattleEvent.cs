/*
 * Carries the UnitDefine of the EnemyButton that the player reached.
 */
using UnityEngine;
using MelsaTec;

public class OnIntoUnitBattleEvent : Event
{
    public UnitDefine _unitDefine;

    public OnIntoUnitBattleEvent(UnitDefine unitDefine)
    {
        _unitDefine = unitDefine;
    }
}
