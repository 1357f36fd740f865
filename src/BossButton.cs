/*
 * A boss place on the map. SetUp fills its name and power labels from _unitDefine, and OnMoveEnd
 * raises OnIntoBossBattleEvent with that same UnitDefine.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class BossButton : PlaceButton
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
        EventDispatcher.Instance.Raise(new OnIntoBossBattleEvent(_unitDefine));
    }
}
