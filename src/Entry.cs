/*
 * MonoBehaviour with an empty OnGUI hook, so it draws nothing.
 */
using UnityEngine;

public class Entry : MonoBehaviour
{
    private void OnGUI()
    {
    }
}
