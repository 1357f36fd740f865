/*
 * A task list entry. Pressing it raises OnTaskButtonDownEvent with whichChengJiu and isBoss, then
 * greys the entry out. ShowUp and ShowUpBoss tint the entry and show its button. ShowUp moves the
 * entry to sibling index 0 and HideBack moves it to index 200, which reorders it within its
 * parent.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaTec;

public class ChengJiuButton : MonoBehaviour
{
    public int whichChengJiu;
    public Text _taskNameText;
    public Text _taskCountText;
    public Text _taskGetText;
    public Image _taskImage;
    public GameObject _TaskButton;
    public bool isBoss;

    public void OnChengJiuButtonDown()
    {
        EventDispatcher.Instance.Raise(new OnTaskButtonDownEvent(whichChengJiu, isBoss));
        // The entry greys itself out straight after the event is raised, so a listener that wants
        // it shown again must call ShowUp or ShowUpBoss.
        HideBack();
    }

    public void ShowUp()
    {
        _taskImage.color = new Color(0.55f, 1f, 0.73f);
        _TaskButton.SetActive(true);
        transform.SetSiblingIndex(0);
    }
    public void ShowUpBoss()
    {
        _taskImage.color = new Color(0.7f, 0.87f, 1f);
        _TaskButton.SetActive(true);
    }

    public void HideBack()
    {
        _taskImage.color = Color.gray;
        _TaskButton.SetActive(false);
        transform.SetSiblingIndex(200);
    }
}
