/*
 * A damage event raised by FireButton and PosionButton. The constructor takes the added damage,
 * then the base damage, then the text to show.
 */
using UnityEngine;
using MelsaTec;

public class OnPosionEvent : Event
{
    public int _addDamage;
    public int _baseDamage;
    public string _showWord;

    public OnPosionEvent(int adddamage, int basedamage, string showWord)
    {
        _addDamage = adddamage;
        _baseDamage = basedamage;
        _showWord = showWord;
    }
}
