/*
 * Sets this GameObject's Text once, at Start, to the localized string for stringEnum.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    public enStringEnum stringEnum;

    void Start()
    {
        gameObject.GetComponent<Text>().text = LocalizationManager.GetGameString(stringEnum);
    }
}
