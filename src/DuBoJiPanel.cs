/*
 * A three-reel slot panel. Each time it is enabled, BuildDuBo stacks pooled "duboka" cards with
 * random symbols under each of the three pivots and records each reel's last card. PlayDuBo
 * charges 2 gold and tweens every pivot upward until that last card sits where the first card
 * started. When the middle reel's tween completes, AddJiangLi raises a DuBoJiEvent and returns the
 * cards and the panel to the UI factory. isChou blocks a second spin until OnEnable runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MelsaTec;

public class DuBoJiPanel : MonoBehaviour
{
    /// <summary>
    /// These are the reel columns. They are indexed alongside the two size-3 arrays below, and
    /// PlayDuBo reads indexes 0 to 2.
    /// </summary>
    public Transform[] pivots;
    /// <summary>
    /// Holds, per reel, the index of its last card (count - 1), which is the number of 300-unit
    /// rows that pivot must travel.
    /// </summary>
    private int[] _kaCount;
    /// <summary>
    /// Holds, per reel, the symbol id (0 to 6) of its last card, which is the card left in view
    /// after the spin.
    /// </summary>
    private int[] _lastList;
    public bool isChou;    //正在抽

    /// <summary>
    /// Shown on enable and hidden once a paid spin starts, so the panel cannot be closed mid-spin
    /// through it.
    /// </summary>
    public GameObject hideButtonObj;

    /// <summary>
    /// Runs each time the pooled panel is reactivated, so every showing gets fresh reels and an
    /// unlocked spin.
    /// </summary>
    void OnEnable()
    {
        BuildDuBo();

        isChou = false;
        hideButtonObj.SetActive(true);
    }

    void BuildDuBo()
    {
        _kaCount = new int[3];
        _lastList = new int[3];
        for (int i = 0; i < pivots.Length; i++)
        {
            // Reels sit at x = -300, 0 and 300 for i = 0, 1, 2, and each starts at y = 0.
            pivots[i].localPosition = new Vector2(300f * i - 300, 0);
            // Unity's integer Random.Range excludes its maximum, so a reel gets 10 to 19 cards.
            int count = Random.Range(10, 20);   //随机数量
            for (int j = 0; j < count; j++)
            {
                GameObject item = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "duboka", pivots[i]);
                // Cards stack downward 300 units apart, so card j sits at y = -300j.
                item.transform.localPosition = new Vector2(0, j * -300);
                Text t = item.GetComponentInChildren<Text>();   //文本
                if (t != null)
                {
                    // Odds out of 100: id 0 ("777") 5%, 6 25%, 5 22%, 4 18%, 3 12%, 2 10%, 1
                    // 8%.
                    int rand = Random.Range(0, 100);
                    int cardId;
                    if (rand < 5)
                    {
                        cardId = 0;
                    }
                    else if (rand < 30)
                    {
                        cardId = 6;
                    }
                    else if (rand < 52)
                    {
                        cardId = 5;
                    }
                    else if (rand < 70)
                    {
                        cardId = 4;
                    }
                    else if (rand < 82)
                    {
                        cardId = 3;
                    }
                    else if (rand < 92)
                    {
                        cardId = 2;
                    }
                    else
                    {
                        cardId = 1;
                    }
                    switch (cardId)
                    {
                        case 0:
                            t.text = "777";
                            break;
                        case 1:
                            t.text = "★";
                            break;
                        case 2:
                            t.text = "★★";
                            break;
                        case 3:
                            t.text = "★★★";
                            break;
                        case 4:
                            t.text = "＄";
                            break;
                        case 5:
                            t.text = "⊙";
                            break;
                        case 6:
                            t.text = "※";
                            break;
                    }

                    // Only the last card's symbol is kept, because that card is the one shown when
                    // the reel stops.
                    if (j == count - 1)
                    {
                        _lastList[i] = cardId;
                    }
                }
            }
            // A reel with 15 cards stores 14 here, so its pivot later moves up 4200 units.
            _kaCount[i] = count - 1;
        }
    }

    public void PlayDuBo()   
    {
        // The flag is set before the gold check and cleared again when gold is short.
        if (isChou)
        {
            //正在抽时不能再抽
            return;
        }
        isChou = true;
        // A spin needs at least 2 gold. The shortage message is appended to the game panel's text
        // instead of replacing it.
        if (Commond.Instance.model.gold < 2)
        {
            GamePanel.instance.showWordText.text += "\n金币不够！！";
            isChou = false;
            return;
        }
        Commond.Instance.model.gold -= 2;
        hideButtonObj.SetActive(false);

        // The duration is half the largest last-card index, but never below 5 seconds. With
        // indexes 14, 18 and 11, maxTime becomes 18 and the middle reel takes 9 seconds.
        int maxTime = 10;   //最大时间
        for (int i = 0; i < _kaCount.Length; i++)
        {
            if (maxTime < _kaCount[i])
            {
                maxTime = _kaCount[i];
            }
        }
        float normalTime = maxTime * 0.5f;
        // The outer reels take 0.7 to 1.0 of the middle reel's time, so they never stop after it.
        float leftTime = normalTime * Random.Range(0.7f, 1f);
        float rightTime = normalTime * Random.Range(0.7f, 1f);

        pivots[0].DOLocalMoveY(300 * _kaCount[0], leftTime);
        // Only the middle reel's completion triggers the payout, which is safe because it is the
        // last reel to stop.
        pivots[1].DOLocalMoveY(300 * _kaCount[1], normalTime).OnComplete(delegate ()
        {
            StartCoroutine(AddJiangLi());
        });
        pivots[2].DOLocalMoveY(300 * _kaCount[2], rightTime);
    }

    /// <summary>
    /// Waits one second, then raises DuBoJiEvent. If all three ids match, it sends that id;
    /// otherwise it sends their sum, so ids 6, 5 and 1 give 12. It then returns every card and, 0.1
    /// s later, the panel itself to the pool.
    /// </summary>
    public IEnumerator AddJiangLi()
    {
        yield return new WaitForSeconds(1);  //1秒后给出结果
        if (_lastList[0] == _lastList[1] &&
            _lastList[0] == _lastList[2])
        {
            //三个类型一样算给的奖励
            if (_lastList[0] >= 0 &&
                _lastList[0] < 7)
            {
                EventDispatcher.Instance.Raise(new DuBoJiEvent(_lastList[0]));
            }
        }
        else
        {
            //三个类型不一样，
            int sum = _lastList[0] + _lastList[1] + _lastList[2];
            EventDispatcher.Instance.Raise(new DuBoJiEvent(sum));
        }

        HideAll();
        yield return new WaitForSeconds(0.1f);
        Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, gameObject, false);   //删除
    }

    /// <summary>
    /// Walks each pivot's children from last to first, so the remaining indexes stay valid if
    /// returning a child detaches it from the pivot.
    /// </summary>
    private void HideAll()
    {
        for (int i = 0; i < pivots.Length; i++)
        {
            if (pivots[i].childCount > 0)
            {
                for (int j = pivots[i].childCount - 1; j >= 0; j--)
                {
                    Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, pivots[i].GetChild(j).gameObject, false);
                }
            }
        }
    }
    /// <summary>
    /// Closes the panel without spinning. No gold is charged and no DuBoJiEvent is raised.
    /// </summary>
    public void HidePanel()
    {
        HideAll();

        Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, gameObject, false);

    }


}
