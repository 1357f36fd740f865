/*
 * Holds two Text references, and its Start method does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeMonkeyTest : MonoBehaviour
{

    public Text TextUpdaterText;
    public Text TextUpdaterUIText;

    void Start()
    {
    }

}
