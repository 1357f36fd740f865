/*
 * An ordinary enemy place on the map. SetUp shows _unitDefine's name and its Tool.GetUnitPower
 * value, and OnMoveEnd raises OnIntoUnitBattleEvent with that UnitDefine.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class EnemyButton : PlaceButton
{
    public UnitDefine _unitDefine = new UnitDefine();
    public Text enemyNameText;
    public Text enemyPowerText;

    /// <summary>
    /// Call this after _unitDefine is filled in, because the labels are not refreshed any other
    /// way.
    /// </summary>
    public void SetUp()
    {
        enemyNameText.text = _unitDefine.unitName;
        int power = Tool.GetUnitPower(_unitDefine);
        enemyPowerText.text = power.ToString();
    }

    public override void OnMoveEnd()
    {
        EventDispatcher.Instance.Raise(new OnIntoUnitBattleEvent(_unitDefine));
    }
}
