/*
 * A hazard place. It raises OnPosionEvent on arrival, and again every time a Player-tagged
 * collider has stayed inside its trigger for more than 0.5 seconds.
 */
using UnityEngine;
using MelsaTec;

public class FireButton : PlaceButton
{
    private float _time;
    private void Start()
    {
        _time = 0;
    }
    public override void OnMoveEnd()
    {
        DoPosion();
        _time = 0;
    }

    /// <summary>
    /// The timer is reset on arrival and after it fires.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _time += Time.deltaTime;
            if (_time > 0.5f)
            {
                DoPosion();
                _time = 0;
            }
        }
    }

    public void DoPosion()
    {
        // The arguments fill _addDamage with 2 and _baseDamage with 5, in that order, followed by
        // the text to show.
        EventDispatcher.Instance.Raise(new OnPosionEvent(2, 5, "火焰"));
    }
}
