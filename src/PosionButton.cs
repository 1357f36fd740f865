/*
 * A poison place. It raises OnPosionEvent(3, 5, ...) on arrival, and again each time a
 * Player-tagged collider has stayed in its trigger for more than 1.5 seconds. Arrival and every
 * firing both reset the timer to zero.
 */
using UnityEngine;
using MelsaTec;

public class PosionButton : PlaceButton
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

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            _time += Time.deltaTime;
            if (_time > 1.5f)
            {
                DoPosion();
                _time = 0;
            }
        }
    }

    public void DoPosion()
    {
        EventDispatcher.Instance.Raise(new OnPosionEvent(3, 5, "剧毒"));
    }
}
