/*
 * Runs the game screen of a grid-map adventure. It lays out a random grid of cell buttons for the
 * current map, slides the grid so the tapped cell comes to the centre, and answers the events that
 * cells and menus raise through a global event dispatcher. Encounters become battles run by
 * chained coroutines: each swing starts the next until one side's Hp reaches zero, and then
 * carried HP, loot, experience and kill counts are written back. Lasting state lives in
 * Commond.Instance.model, while the panel keeps per-battle stat copies and the carried HP in
 * playerBattleUseHp. Overlays in panels[] are shown by moving them onto this panel's position and
 * hidden by moving them to (-3000, -3000), and isMap and canmove record whether the map is free.
 * InitPanel must run first, because it subscribes the handlers and fills mapNames, which the
 * BuildMap call at the end of SetUp reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using CanvasBasedScripts.GameScene;

public class GamePanel : BasePanel
{
    /// <summary>
    /// Movement gate. OnPlaceButtonDown only starts a slide while this is true. It is cleared for
    /// each slide and for every battle, and set again at the end of the slide's completion callback
    /// and in HideBattlePanel or HideBossBattlePanel.
    /// </summary>
    public bool canmove = true;
    /// <summary>
    /// True while no overlay is open. Every panel opener clears it and every closer sets it again.
    /// DoDamagePosion ignores hazard damage while it is false, so poison and fire cannot hit the
    /// player behind a menu or battle.
    /// </summary>
    public bool isMap = true;
    /// <summary>
    /// Map index picked in GoToMap and read later by jumpMapButtonDown, so the preview the player
    /// saw and the jump that follows refer to the same map.
    /// </summary>
    public int jumpMap;
    /// <summary>
    /// Preview labels that GoToMap fills at indices 0 to 15, so the array needs at least sixteen
    /// entries.
    /// </summary>
    public Text[] jumpTexts;
    public GameObject jumpButtonOnject;
    public Text jiasuText;
    public Image taskButtonImage;
    public Transform playerTrans;
    /// <summary>
    /// Display names indexed by nowMap. InitPanel fills 28 of them, which matches the 0 to 27 clamp
    /// applied to nowMap in FlashMapButton, ExitButton and SetUp.
    /// </summary>
    string[] mapNames;
    /// <summary>
    /// Overlay object that every BuildMap enables and IntoDengTa disables, so its removal lasts
    /// only until the next map is built.
    /// </summary>
    public GameObject miWu;
    /// <summary>
    /// Overlays addressed by fixed index: 0 attributes, 1 to 4 the weapon, armour, skill and tool
    /// lists, 5 tasks, 6 IntoBattleIE, 7 settings, 8 boss fights, 9 IntoShop, 10 IntoGold, 11
    /// MeetFury, 12 OpenTelentPanel, 13 the revive choice, 14 the win screen, 15
    /// OpenNewPlayerPanel, 16 GoToMap, 17 the first-play panel. At least eighteen entries are
    /// needed.
    /// </summary>
    public RectTransform[] panels;
    /// <summary>
    /// Container of the map's cell buttons. BuildMap and OnPlaceButtonDown move it to the negative
    /// of a cell's local position, which brings that cell to the container parent's origin.
    /// </summary>
    public Transform buttonsMon;
    public Transform mapLayOutMon;
    public Text playerButtonPowerText;
    public Text stepText;
    public Text killText;
    public Text moneyText;
    public Text goldText;
    public Text showWordText;
    /// <summary>
    /// One marker image per map index 0 to 27. The current map's marker is tinted green, and the
    /// one left behind goes back to white.
    /// </summary>
    public Image[] placeImg;
    public Text[] shuxingSkillText;

    /// <summary>
    /// Set when the next player swing is a follow-up, which multiplies its damage by lianJiRate
    /// (0.7 unless a skill changes it). Each battle setup clears it, so an opening swing always
    /// deals full damage.
    /// </summary>
    public bool isPlayerLianJi = false;
    /// <summary>
    /// Enemy counterpart of isPlayerLianJi, set by enemyAttack and enemyBossAttack when they chain
    /// into another enemy swing and cleared when the turn passes to the player.
    /// </summary>
    public bool isEnemyLianJi = false;
    public Transform battlePlayerTrans;
    public Transform battleEnemyTrans;
    public Text nameText_battlePanel;
    public Text enemyNameText_battlePanel;
    public RectTransform playerBloodBar;
    public RectTransform EnemeyBloodBar;
    Vector2 battlePlayer_OrgPlace;
    Vector2 battleEnemy_OrgPlace;
    /// <summary>
    /// Live stats of the current opponent. Its Hp is reduced in place during the fight, and the
    /// enemy skill receives this object as its user and the player skill as its enemy.
    /// </summary>
    public UnitDefine enemyUnitDefine;
    /// <summary>
    /// Opponent Hp at battle start, after any OnStartBattle change. It is the denominator for the
    /// opponent's bar width and the cap in the enemy OnHit callbacks.
    /// </summary>
    public int enemyMaxHp;
    /// <summary>
    /// HP the player carries on the map between fights. Battles start from it, and traps, hazards,
    /// springs and food change it. HideBattlePanel and HideBossBattlePanel write the battle result
    /// back into it, and the save and quit buttons store it as the model's playerUseHp.
    /// </summary>
    public int playerBattleUseHp;
    /// <summary>
    /// Fresh result of GetWholeDefine for each battle, with its Hp lowered to the carried HP.
    /// Battle damage and the skill hooks act on this copy, never on the model.
    /// </summary>
    public UnitDefine playerBattleDefine;
    /// <summary>
    /// Full maximum HP from GetWholeDefine. It is the denominator for every player bar and the cap
    /// in the player heal callbacks, so a fight begun at partial HP still shows the true fraction.
    /// </summary>
    public int playerMaxHp;
    /// <summary>
    /// Skill objects built for each battle by SkillFactory from the name "Skill" plus a skill id.
    /// They are null when there is no skill or no match, so every hook call below is guarded.
    /// </summary>
    public SkillBase playerSkill;
    public SkillBase enemySkill;

    public Transform battleBossPlayerTrans;
    public Transform battleBossEnemyTrans;
    public Text nameText_battleBossPanel;
    public Text enemyNameText_battleBossPanel;
    public RectTransform playerBossBloodBar;
    public RectTransform EnemeyBossBloodBar;
    Vector2 battleBossPlayer_OrgPlace;
    Vector2 battleBossEnemy_OrgPlace;

    /// <summary>
    /// Map-side HP bar. Its width is 250 times carried HP over max, and its height stays at 250.
    /// </summary>
    public RectTransform playerButtonBloodBar;

    public Text[] shuxingText;

    public Transform weaponButtonMon;
    public Transform armButtonMon;
    public Transform skillButtonMon;
    public Transform toolButtonMon;
    /// <summary>
    /// Selection markers: 0 weapon, 1 armour, 2 skill, 3 tool. Each is reparented onto the chosen
    /// button's transform and offset 100 scaled units to its right, or parked off screen when
    /// nothing is chosen or owned.
    /// </summary>
    public Transform[] gouZi;
    /// <summary>
    /// Created empty in InitPanel. OnWeaponButtonDown adds each weapon button it creates.
    /// </summary>
    public List<WeaponButton> weaponButtons;
    public List<ArmButton> armButtons;
    public List<SkillButton> skillButtons;
    public List<ToolButton> toolButtons;

    /// <summary>
    /// Shop containers for buy offers, the player's sellable items and gold-shop offers. Their
    /// children are created on every visit and returned to the pool on close.
    /// </summary>
    public Transform shopBuyMon;
    public Transform shopSellMon;
    public Transform skillSellMon;

    /// <summary>
    /// Label pairs for the three MeetFury choices. FuryTexts[2i] holds the title and FuryTexts[2i +
    /// 1] the effect of choice i, so six entries are needed.
    /// </summary>
    public Text[] FuryTexts;
    /// <summary>
    /// Three choice buttons. MeetFury stores each rolled effect index in a button's whichZhuFu, and
    /// FuryClick later receives it through the event.
    /// </summary>
    public FuryClickButton[] furyClickButtons;

    /// <summary>
    /// Three option buttons that OpenTelentPanel fills with three consecutive skill indices.
    /// </summary>
    public TelentButton[] telentButtons;
    public Text telentText;

    public Transform taskMon;

    public Text rebornCountText;

    public Text winTatalText;
    public Text winText;
    public Text winStepText;
    public Text winPingJiaText;

    public InputField namefield;
    public Text mapPlayerNameText;
    public Text battlePlayerNameText;
    public Text bossBattlePlayerNameText;

    /// <summary>
    /// Static handle set in Start. It holds the last GamePanel whose Start ran.
    /// </summary>
    public static GamePanel instance;

    /// <summary>
    /// Volume sliders. InitPanel sets them from audio sources 0 and 1, and ChangeBGMVoice and
    /// ChangeClickSoundVoice pass their values back to the audio manager.
    /// </summary>
    public Slider bgmSlider;
    public Slider clickSoundSlider;

    void OnEnable()
    {
    }

    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Every AddListener here has a matching RemoveListener in DestroyPanel. Keep the two lists in
    /// step, or the dispatcher keeps calling handlers on a destroyed panel.
    /// </summary>
    public override void InitPanel()
    {
        // The screen starts on the map with every overlay parked at (-3000, -3000). Panels are
        // hidden by position rather than deactivated, and later shown by moving them to this
        // panel's position.
        isMap = true;
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].position = new Vector2(-3000, -3000);
        }
        MelsaTec.EventDispatcher.Instance.AddListener<OnPlaceButtonDownEvent>(OnPlaceButtonDown);
        MelsaTec.EventDispatcher.Instance.AddListener<OnIntoUnitBattleEvent>(IntoUnitBattle);
        MelsaTec.EventDispatcher.Instance.AddListener<OnPlayerButtonDownEvent>(HealPlayer);
        MelsaTec.EventDispatcher.Instance.AddListener<OnMeetFuryEvent>(MeetFury);
        MelsaTec.EventDispatcher.Instance.AddListener<OnMeetBaoXiangEvent>(MeetBaoXiang);
        MelsaTec.EventDispatcher.Instance.AddListener<OnExitEvent>(ExitButton);

        MelsaTec.EventDispatcher.Instance.AddListener<OnWeaponButtonDownEvent>(ChoseWeapon);
        MelsaTec.EventDispatcher.Instance.AddListener<OnArmButtonDownEvent>(ChoseArm);
        MelsaTec.EventDispatcher.Instance.AddListener<OnSkillButtonDownEvent>(ChoseSkill);
        MelsaTec.EventDispatcher.Instance.AddListener<OnToolButtonDownEvent>(ChoseTool);

        MelsaTec.EventDispatcher.Instance.AddListener<OnMapButtonDownEvent>(GoToMap);

        //商店
        MelsaTec.EventDispatcher.Instance.AddListener<IntoShopEvent>(IntoShop);
        MelsaTec.EventDispatcher.Instance.AddListener<IntoGoldEvent>(IntoGold);

        MelsaTec.EventDispatcher.Instance.AddListener<OnShopThingButtonDownEvent>(ShopThingButtonDown);
        // Gold-shop purchases arrive as OnGoldThingButtonDownEvent and go to SkillThingButtonDown,
        // which unlocks a skill rather than an item.
        MelsaTec.EventDispatcher.Instance.AddListener<OnGoldThingButtonDownEvent>(SkillThingButtonDown);

        MelsaTec.EventDispatcher.Instance.AddListener<OnShopThingSellButtonDownEvent>(ShopThingSellButtonDown);
        MelsaTec.EventDispatcher.Instance.AddListener<OnFuryClickButtonDownEvent>(FuryClick);

        //BOSS战
        MelsaTec.EventDispatcher.Instance.AddListener<OnIntoBossBattleEvent>(BossFight);

        //玩家等级提升
        MelsaTec.EventDispatcher.Instance.AddListener<OnTelentButtonDownEvent>(ChoseTelent);

        //事件按钮
        MelsaTec.EventDispatcher.Instance.AddListener<OnXianJing>(IntoXianJing);
        MelsaTec.EventDispatcher.Instance.AddListener<OnSuiJiEvent>(IntoSuiJi);
        MelsaTec.EventDispatcher.Instance.AddListener<IntoQuanShui>(InQuanShui);
        MelsaTec.EventDispatcher.Instance.AddListener<DuBoJiEvent>(DuBoJi);
        MelsaTec.EventDispatcher.Instance.AddListener<OnDengTaButtonEvent>(IntoDengTa);
        MelsaTec.EventDispatcher.Instance.AddListener<IntoZhuFuEvent>(IntoZhuFu);
        MelsaTec.EventDispatcher.Instance.AddListener<OnTaskButtonDownEvent>(GetTask);
        MelsaTec.EventDispatcher.Instance.AddListener<OnPosionEvent>(DoDamagePosion);

        // Starting positions of the battle sprites, recorded before any lunge tween moves them.
        battlePlayer_OrgPlace = battlePlayerTrans.position;
        battleEnemy_OrgPlace = battleEnemyTrans.position;
        // The player starts at full health: carried HP is set to the computed maximum, the battle
        // bar is drawn full at 400 by 400, and the power label is filled from the same stats.
        playerBattleDefine = GetWholeDefine();
        playerMaxHp = playerBattleDefine.Hp;
        playerBattleUseHp = playerMaxHp;
        playerBloodBar.sizeDelta = new Vector2(400, 400);
        SetPlayButtonPower();
        weaponButtons = new List<WeaponButton>();
        armButtons = new List<ArmButton>();
        skillButtons = new List<SkillButton>();
        toolButtons = new List<ToolButton>();
        // Placeholders until SetUp writes the model's step, money and gold values.
        moneyText.text = "——";
        stepText.text = "——";
        moneyText.text = "——";
        goldText.text = "——";
        isPlayerLianJi = false;
        isEnemyLianJi = false;
        // Exactly 28 names, index 0 to 27, the same range that FlashMapButton and ExitButton clamp
        // nowMap to. Adding maps needs more names here as well as wider clamps.
        mapNames = new string[] { "丛林腹地", "狼原", "死亡峡谷", "巨魔沼泽", "高塔城", "灰蛇滩",
            "恶臭洞穴1层","恶臭洞穴2层", "恶臭洞穴3层", "雪山", "雪国营地", "覆雪的城邦", "女妖陵", "异度空间",
            "人族圣地","圣塔1楼","圣塔2楼","圣塔3楼","圣塔4楼","圣塔5楼","圣塔6楼","圣塔7楼",
            "染血的天国","神域外围","神域中心","神殿","虚空","轮回之地"};
        // The sliders start at the current volumes of audio sources 0 and 1, the same sources
        // their change handlers adjust.
        bgmSlider.value = AudioSourceMagager.Instance.audioSources[0].volume;
        clickSoundSlider.value = AudioSourceMagager.Instance.audioSources[1].volume;
        // First-play panel: it is shown when the key is missing or 0, and the key is then set to
        // 1, so it appears once per device. Any other stored value deactivates the panel instead.
        if (PlayerPrefs.HasKey("FirstPlay"))
        {
            if (PlayerPrefs.GetInt("FirstPlay") == 0)
            {
                panels[17].transform.position = transform.position;
                PlayerPrefs.SetInt("FirstPlay", 1);
            }
            else
            {
                panels[17].transform.gameObject.SetActive(false);
            }
        }
        else
        {
            panels[17].transform.position = transform.position;
            PlayerPrefs.SetInt("FirstPlay", 1);
        }
    }

    public void HideFirstPlay()
    {
        // Parks the first-play panel off screen and deactivates it, so it stays hidden even if
        // something moves it back.
        panels[17].transform.position = new Vector2(-3000, -3000);
        panels[17].transform.gameObject.SetActive(false);
    }

    public override void DestroyPanel()
    {
        base.DestroyPanel();
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnPlaceButtonDownEvent>(OnPlaceButtonDown);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnIntoUnitBattleEvent>(IntoUnitBattle);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnPlayerButtonDownEvent>(HealPlayer);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnMeetFuryEvent>(MeetFury);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnMeetBaoXiangEvent>(MeetBaoXiang);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnExitEvent>(ExitButton);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnWeaponButtonDownEvent>(ChoseWeapon);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnArmButtonDownEvent>(ChoseArm);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnSkillButtonDownEvent>(ChoseSkill);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnToolButtonDownEvent>(ChoseTool);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnMapButtonDownEvent>(GoToMap);

        //商店
        MelsaTec.EventDispatcher.Instance.RemoveListener<IntoShopEvent>(IntoShop);
        MelsaTec.EventDispatcher.Instance.RemoveListener<IntoGoldEvent>(IntoGold);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnShopThingButtonDownEvent>(ShopThingButtonDown);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnGoldThingButtonDownEvent>(SkillThingButtonDown);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnShopThingSellButtonDownEvent>(ShopThingSellButtonDown);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnFuryClickButtonDownEvent>(FuryClick);
        //BOSS战
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnIntoBossBattleEvent>(BossFight);

        //玩家等级提升
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnTelentButtonDownEvent>(ChoseTelent);

        //事件按钮
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnXianJing>(IntoXianJing);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnSuiJiEvent>(IntoSuiJi);
        MelsaTec.EventDispatcher.Instance.RemoveListener<IntoQuanShui>(InQuanShui);
        MelsaTec.EventDispatcher.Instance.RemoveListener<DuBoJiEvent>(DuBoJi);
        MelsaTec.EventDispatcher.Instance.RemoveListener<OnDengTaButtonEvent>(IntoDengTa);
        MelsaTec.EventDispatcher.Instance.RemoveListener<IntoZhuFuEvent>(IntoZhuFu);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnTaskButtonDownEvent>(GetTask);

        MelsaTec.EventDispatcher.Instance.RemoveListener<OnPosionEvent>(DoDamagePosion);

    }

    //创建地图
    public void BuildMap()
    {
        //地图类型
        int levelType = (Commond.Instance.model.nowMap + 1) / 5;
        // Grid size comes from levelType = (nowMap + 1) / 5 with integer division. Maps 0 to 3
        // give 0, maps 4 to 8 give 1, maps 9 to 13 give 2, and so on up to 5 for maps 24 to 27.
        // For example, nowMap 9 gives 10 / 5 = 2, a 7 by 7 grid of 49 cells. Any other value falls
        // to the default 7 by 10.
        int length;
        int width;
        switch (levelType)
        {
            case 0:
                // length is the number of cells per column and width the number of columns (see the
                // i / length split below). For example, 6 x 7 gives 42 cells.
                length = 6;
                width = 6;
                break;
            case 1:
                length = 6;
                width = 7;
                break;
            case 2:
                length = 7;
                width = 7;
                break;
            case 3:
                length = 5;
                width = 11;
                break;
            case 4:
                length = 10;
                width = 6;
                break;
            case 5:
                length = 8;
                width = 8;
                break;
            default:
                length = 7;
                width = 10;
                break;
        }
        // Both the content and the layout of the grid are generated in FlashMapButton from these
        // two sizes.
        FlashMapButton(length, width);
    }

    //创建按钮
    public void FlashMapButton(int length, int width)
    {
        // A non-positive size returns at once and leaves the current grid untouched.
        if (length <= 0 || width <= 0)
        {
            return;
        }

        // Every existing cell goes back to the UI pool before the new grid is built. The loop runs
        // from the last child down, so the indices of children not yet visited stay valid if a
        // pushed child leaves the container.
        if (buttonsMon.childCount > 0)
        {
            for (int i = buttonsMon.childCount - 1; i >= 0; i--)
            {
                if (buttonsMon.GetChild(i).gameObject != null)
                {

                    Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, buttonsMon.GetChild(i).gameObject, true);
                }

            }
        }
        // nowMap is clamped to 0 to 27 because bossDefines, the per-map block in unitDefines,
        // mapNames and the drop tables are all indexed from it.
        if (Commond.Instance.model.nowMap < 0)
        {
            Commond.Instance.model.nowMap = 0;
        }
        else if (Commond.Instance.model.nowMap > 27)
        {
            Commond.Instance.model.nowMap = 27;
        }
        // places holds one tag per cell. Null means the cell is not yet assigned, and the
        // placement loops below use that to avoid putting two specials on one cell.
        int size = length * width;
        string[] places = new string[size];
        // The boss goes first into an empty array, so it needs no collision check.
        int whereBoss = Random.Range(0, size);

        //生成BOSS、出口与玩家坐标
        places[whereBoss] = "Boss";
        // The exit, the start cell and the later specials are placed by drawing random cells until
        // an empty one turns up. At most eight specials are placed and the smallest grid has 36
        // cells, so a free cell always remains and these loops end.
        int whereExit;
        do
        {
            whereExit = Random.Range(0, size);
        }
        while (places[whereExit] != null);
        places[whereExit] = "Exit";


        int wherePlayer = UnityEngine.Random.Range(0, size);
        while (places[wherePlayer] != null)
        {
            wherePlayer = UnityEngine.Random.Range(0, size);
        }
        // The start cell becomes an empty button, and its position is used to centre the grid once
        // everything is laid out.
        places[wherePlayer] = "Born";
        //创建商店
        if (Random.Range(0, 100) < 65)
        {
            // Placed only when the 65% roll above succeeds, so about a third of maps have no shop.
            int whereShop = Random.Range(0, size);
            while (places[whereShop] != null)
            {
                whereShop = Random.Range(0, size);
            }
            places[whereShop] = "Shop";
        }
        //创建Gold
        if (Commond.Instance.model.nowMap > 0)
        {
            // A gold shop is never placed on map 0. On later maps it appears when a 45% roll
            // succeeds.
            if (Random.Range(0, 100) < 45)
            {
                int whereGold = Random.Range(0, size);
                while (places[whereGold] != null)
                {
                    whereGold = Random.Range(0, size);
                }
                places[whereGold] = "Gold";
            }
        }
        //创建童子泉水
        if (Random.Range(0, 100) < 80)
        {
            // 80% of maps get one spring. The remaining 20% get two, placed by the loop in the
            // else branch.
            int whereQuanShui = Random.Range(0, size);
            while (places[whereQuanShui] != null)
            {
                whereQuanShui = Random.Range(0, size);
            }
            places[whereQuanShui] = "QuanShui";
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                int whereQuanShui = Random.Range(0, size);
                while (places[whereQuanShui] != null)
                {
                    whereQuanShui = Random.Range(0, size);
                }
                places[whereQuanShui] = "QuanShui";
            }
        }
        //创造邓塔
        if (Random.Range(0, 100) < 70)
        {
            // A DengTa cell appears when a 70% roll succeeds.
            int whereDengTa = Random.Range(0, size);
            while (places[whereDengTa] != null)
            {
                whereDengTa = Random.Range(0, size);
            }
            places[whereDengTa] = "DengTa";
        }
        //创建玩家路径
        for (int i = 0; i < places.Length; i++)
        {
            // Every cell still empty gets one roll r from 0 to 99: r below 2 gives Fury (2%), 2 to
            // 4 BaoXiang (3%), 5 to 19 a hazard (15%), 20 to 21 SuiJi (2%), 22 to 24 BUFF (3%),
            // and anything else Enemy (75%). After this loop every cell has a tag.
            if (places[i] == null)
            {
                int unitType = Random.Range(0, 100);
                if (unitType < 2)
                {
                    places[i] = "Fury";
                }
                else if (unitType < 5)
                {
                    places[i] = "BaoXiang";
                }
                else if (unitType < 20)
                {
                    // The hazard kind depends on the map: maps 5 to 8 give Poison, maps 15 to 21
                    // give Fire, and all other maps give XianJing.
                    if (Commond.Instance.model.nowMap > 4 && Commond.Instance.model.nowMap < 9)
                    {
                        places[i] = "Poison";
                    }
                    else if (Commond.Instance.model.nowMap > 14 && Commond.Instance.model.nowMap < 22)
                    {
                        places[i] = "Fire";
                    }
                    else
                    {
                        places[i] = "XianJing";
                    }

                }
                else if (unitType < 22)
                {
                    places[i] = "SuiJi";

                }
                else if (unitType < 25)
                {
                    places[i] = "BUFF";

                }
                else
                {
                    places[i] = "Enemy";
                }
            }
        }
        // CreateLv
        GameObject bornButton = null;

        // The second pass turns each tag into a pooled button by prefab name and lays it out on
        // the grid.
        for (int i = 0; i < places.Length; i++)
        {
            GameObject newThing = null;
            if (places[i] != null)
            {
                switch (places[i])
                {
                    case "Boss":
                        {
                            newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "BossButton");
                            BossButton bossScript = newThing.GetComponent<BossButton>();
                            if (bossScript != null)
                            {
                                // Difficulty factor read from the stored IsHard preference, 1 when
                                // the key is absent.
                                float mutiHard = 1f;
                                if (PlayerPrefs.HasKey("IsHard"))
                                {
                                    mutiHard = PlayerPrefs.GetFloat("IsHard");
                                }
                                // Map factor 1 + nowMap² / 2500: map 10 gives 1.04 and map 27
                                // gives 1 + 729 / 2500 ≈ 1.29. Only atk and Hp use it, so later
                                // maps scale attack and health but not the rates.
                                float mutiMap = 1 + Commond.Instance.model.nowMap * Commond.Instance.model.nowMap / 2500f;
                                // A pooled button may already carry a UnitDefine. It is reused,
                                // and every field below is overwritten, so no stats from a
                                // previous use survive.
                                if (bossScript._unitDefine == null)
                                {
                                    bossScript._unitDefine = new UnitDefine();
                                }
                                // Boss template for the current map. Each stat gets its own ±10%
                                // roll; atk and Hp also take the difficulty and map factors, def
                                // takes only difficulty, and the rates take only the roll. For
                                // example, template atk 200, roll 1.05, hard 1 on map 10 gives
                                // (int)(200 × 1.05 × 1.04) = 218.
                                UnitDefine demoUnitDefine = Commond.Instance.model.bossDefines[Commond.Instance.model.nowMap];
                                bossScript._unitDefine.unitID = demoUnitDefine.unitID;
                                bossScript._unitDefine.unitName = demoUnitDefine.unitName;
                                bossScript._unitDefine.atk = (int)(demoUnitDefine.atk * Random.Range(0.9f, 1.1f) * mutiHard * mutiMap);
                                bossScript._unitDefine.def = demoUnitDefine.def * Random.Range(0.9f, 1.1f) * mutiHard;
                                bossScript._unitDefine.Hp = (int)(demoUnitDefine.Hp * Random.Range(0.9f, 1.1f) * mutiHard * mutiMap);
                                bossScript._unitDefine.critAdd = demoUnitDefine.critAdd * Random.Range(0.9f, 1.1f);
                                bossScript._unitDefine.critRate = demoUnitDefine.critRate * Random.Range(0.9f, 1.1f);
                                bossScript._unitDefine.doubleAttackRate = demoUnitDefine.doubleAttackRate * Random.Range(0.9f, 1.1f);
                                bossScript._unitDefine.dodge = demoUnitDefine.dodge * Random.Range(0.9f, 1.1f);
                                bossScript._unitDefine.trueDamage = (int)(demoUnitDefine.trueDamage * Random.Range(0.9f, 1.1f));
                                bossScript._unitDefine.skill = demoUnitDefine.skill;
                                // SetUp runs only after every stat is written, so the button sees
                                // the final values.
                                bossScript.SetUp();
                            }
                            else
                            {
                                Destroy(newThing);
                            }
                            break;
                        }
                    case "Exit":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "ExitButton");
                        break;
                    case "Born":
                        {
                            // Remembered so the grid can be centred on the start cell after the
                            // layout loop.
                            newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
                            bornButton = newThing;
                            break;
                        }
                    case "Shop":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "ShopButton");
                        break;
                    case "Gold":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "GoldButton");
                        break;
                    case "QuanShui":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "QuanShuiButton");
                        break;
                    case "Fury":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "FuryButton");
                        break;
                    case "BaoXiang":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "BaoXiangButton");
                        break;
                    case "XianJing":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "XianJingButton");
                        break;
                    case "Poison":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "PosionButton");
                        break;
                    case "Fire":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "FireButton");
                        break;
                    case "SuiJi":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "SuiJiButton");
                        break;
                    case "DengTa":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "DengTaButton");
                        break;

                    case "BUFF":
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "ZhuFuButton");
                        break;

                    case "Enemy":
                        {
                            newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnemyButton");
                            EnemyButton demoScript = newThing.GetComponent<EnemyButton>();
                            if (demoScript != null)
                            {
                                float mutiHard = 1f;
                                if (PlayerPrefs.HasKey("IsHard"))
                                {
                                    mutiHard = PlayerPrefs.GetFloat("IsHard");
                                }
                                float mutiMap = 1 + Commond.Instance.model.nowMap * Commond.Instance.model.nowMap / 2500f;
                                if (demoScript._unitDefine == null)
                                {
                                    demoScript._unitDefine = new UnitDefine();
                                }
                                // Each map owns four consecutive enemy templates. Random.Range
                                // with int bounds excludes the maximum, so map 3 draws from
                                // indices 12 to 15, and unitDefines needs 4 × 28 = 112 entries.
                                // The stats below use the same copy-and-roll scheme as the boss
                                // case.
                                int mapFixedCount = Commond.Instance.model.nowMap * 4;
                                UnitDefine demoUnitDefine = Commond.Instance.model.unitDefines[Random.Range(mapFixedCount, mapFixedCount + 4)];
                                demoScript._unitDefine.unitID = demoUnitDefine.unitID;
                                demoScript._unitDefine.unitName = demoUnitDefine.unitName;
                                demoScript._unitDefine.atk = (int)(demoUnitDefine.atk * Random.Range(0.9f, 1.1f) * mutiHard * mutiMap);
                                demoScript._unitDefine.def = demoUnitDefine.def * Random.Range(0.9f, 1.1f) * mutiHard;
                                demoScript._unitDefine.Hp = (int)(demoUnitDefine.Hp * Random.Range(0.9f, 1.1f) * mutiHard * mutiMap);
                                demoScript._unitDefine.critAdd = demoUnitDefine.critAdd * Random.Range(0.9f, 1.1f);
                                demoScript._unitDefine.critRate = demoUnitDefine.critRate * Random.Range(0.9f, 1.1f);
                                demoScript._unitDefine.doubleAttackRate = demoUnitDefine.doubleAttackRate * Random.Range(0.9f, 1.1f);
                                demoScript._unitDefine.dodge = demoUnitDefine.dodge * Random.Range(0.9f, 1.1f);
                                demoScript._unitDefine.trueDamage = (int)(demoUnitDefine.trueDamage * Random.Range(0.9f, 1.1f));
                                demoScript._unitDefine.skill = demoUnitDefine.skill;
                                demoScript.SetUp();
                            }
                            else
                            {
                                Destroy(newThing);
                            }
                            break;
                        }
                    default:
                        newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
                        break;
                }
            }
            else
            {
                newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
            }

            if (newThing != null)
            {
                // Cell i goes to column i / length and row i % length. With length 6, cell 13 lands
                // at (2, 1), offset 2·310 and 1·310 screen-scaled units from the container.
                int column = i / length;
                int row = i % length;
                // Parented without keeping world position. The world position is then set
                // explicitly from the container, scaled by Tool.screenFixed().
                newThing.transform.SetParent(buttonsMon, false);
                Vector2 origin = buttonsMon.transform.position;
                newThing.transform.position = origin + 310f * Tool.screenFixed() * new Vector2(column, row);
            }
        }
        // MakePlayerPlace
        if (bornButton != null)
        {
            // Centres the grid on the start cell by moving the container to the negative of that
            // cell's local position. OnPlaceButtonDown applies the same rule on every move.
            Vector2 playerPlace = bornButton.transform.localPosition;
            buttonsMon.transform.localPosition = -playerPlace;
        }
        // The overlay is re-enabled for each new map, which undoes any IntoDengTa from the
        // previous map.
        if (miWu != null)
        {
            miWu.SetActive(true);
        }
        // The model's SetUpZhuFu runs for every new map. CostZhuFu makes the same call when its
        // count reaches zero.
        Commond.Instance.model.SetUpZhuFu();
        SetPlayButtonPower();
        // The log is cleared before the map-entry line is appended, so each map starts a fresh
        // log.
        showWordText.text = "";
        showWordText.text += "你进入了地图：" + "<color=#0000ff>" + mapNames[Commond.Instance.model.nowMap] + "</color>";
        // isMap is set before the save, and the save follows the nowMap clamp and the blessing
        // reset, so the stored model matches the map just built.
        isMap = true;
        //保存场景
        Commond.Instance.model.SaveData();
    }

    //地图上的按钮按下
    public void OnPlaceButtonDown(OnPlaceButtonDownEvent e)
    {
        // Only one slide runs at a time. canmove is cleared here and set again only at the end of
        // the completion callback.
        if (canmove)
        {
            canmove = false;
            // The container slides over 0.5 s to the negative of the tapped cell's local position,
            // which brings that cell to the centre. The cell's effect runs only in OnComplete,
            // after arrival.
            Vector2 newPlace = e._placeButton.transform.localPosition;
            buttonsMon.transform.DOLocalMove(-newPlace, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Empty cells do nothing on arrival, but they still count as a step below.
                if ((e._placeButton is EnptyButton) == false)
                {
                    // A spring is used only while HP is below maximum; otherwise it stays for
                    // later. When it is used, OnMoveEnd applies it, an empty button takes its
                    // world position as the first child, and the spring goes back to the pool.
                    if (e._placeButton is QuanShuiButton)
                    {
                        if (playerBattleUseHp >= playerMaxHp)
                        {
                            showWordText.text += "\n你的血量非常健康，泉水待会再喝吧。";
                        }
                        else
                        {
                            e._placeButton.OnMoveEnd();
                            GameObject newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
                            newThing.transform.SetParent(buttonsMon, false);
                            newThing.transform.SetSiblingIndex(0);
                            newThing.transform.position = e._placeButton.transform.position;
                            Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._placeButton.gameObject, true);
                        }

                    }
                    else if (e._placeButton is ExitButton)
                    {
                        // The exit refuses to work on the furthest map reached until that map's
                        // boss is beaten. For example, maxMap 4, nowMap 4 and nowBoss 3 block it;
                        // killing the map-4 boss raises nowBoss to 4 in playerBossAttack, and the
                        // exit then works. On earlier maps it always works.
                        if (Commond.Instance.model.maxMap == Commond.Instance.model.nowMap && Commond.Instance.model.maxMap > Commond.Instance.model.nowBoss)
                        {
                            showWordText.text += "\n你还没有击败当前地图的BOSS呢，快去击败他吧。";
                        }
                        else
                        {
                            // The exit button is never removed from the grid, so it can be tried
                            // again after a refusal.
                            e._placeButton.OnMoveEnd();
                        }

                    }
                    else if (e._placeButton is GoldButton || e._placeButton is PosionButton || e._placeButton is FireButton || e._placeButton is XianJIngButton)
                    {
                        e._placeButton.OnMoveEnd();
                    }
                    else if (e._placeButton is ZhuFuButton)
                    {
                        // A prayer costs nowMap² × 5 copper: it is free on map 0 and costs 180 on
                        // map 6. When the player can pay, the cell is used up like a normal cell;
                        // when not, it stays.
                        int cost = Commond.Instance.model.nowMap * Commond.Instance.model.nowMap * 5;
                        if (Commond.Instance.model.money < cost)
                        {
                            showWordText.text += "\n祈祷需要的费用" + cost.ToString() + "铜币，请有钱了再来吧。";

                        }
                        else
                        {
                            Commond.Instance.model.money -= cost;
                            moneyText.text = Commond.Instance.model.money.ToString();
                            showWordText.text += "\n花费" + cost.ToString() + "铜币向先祖祈祷。";
                            e._placeButton.OnMoveEnd();
                            GameObject newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
                            newThing.transform.SetParent(buttonsMon, false);
                            newThing.transform.SetSiblingIndex(0);
                            newThing.transform.position = e._placeButton.transform.position;
                            Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._placeButton.gameObject, true);
                        }
                    }
                    //NomalButton
                    else
                    {
                        // Any other cell type acts once. It is then swapped for an empty button at
                        // the same world position and returned to the pool.
                        e._placeButton.OnMoveEnd();
                        GameObject newThing = Commond.Instance.GetUIResource(FactoryType.UIFactory, "EnptyButton");
                        newThing.transform.SetParent(buttonsMon, false);
                        newThing.transform.SetSiblingIndex(0);
                        newThing.transform.position = e._placeButton.transform.position;
                        Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._placeButton.gameObject, true);
                    }
                }
                // Landing on an enemy or boss cell lowers mapAction. The type test uses the C#
                // reference, which still works after the button has gone back to the pool.
                if (e._placeButton is EnemyButton || e._placeButton is BossButton)
                {
                    Commond.Instance.model.mapAction--;
                }
                // Every completed move counts as a step, empty cells included. OpenGameWinPanel
                // scores on this total.
                Commond.Instance.model.setp++;
                stepText.text = Commond.Instance.model.setp.ToString();
                canmove = true;
            });
        }
        else
        {
            // A tap while a slide or battle is running only appends a log line.
            showWordText.text += "\n游戏出现了没法移动的BUG";
        }
    }

    //进入遭遇战
    public void IntoUnitBattle(OnIntoUnitBattleEvent e)
    {
        // A battle takes over the screen: isMap is cleared before the setup coroutine starts.
        // BossFight below follows the same pattern with IntoBossBattleIE.
        isMap = false;
        StartCoroutine(IntoBattleIE(e));
    }
    //BOSS战
    public void BossFight(OnIntoBossBattleEvent e)
    {
        isMap = false;
        StartCoroutine(IntoBossBattleIE(e));
    }

    //进入BOSS战特效
    public IEnumerator IntoBossBattleIE(OnIntoBossBattleEvent e)
    {
        // Blocks map movement and clears both follow-up flags, so the first swing of either side
        // deals full damage.
        canmove = false;
        isPlayerLianJi = false;
        isEnemyLianJi = false;
        panels[8].transform.position = transform.position;
        enemyNameText_battleBossPanel.text = e._unitDefine.unitName;
        enemyUnitDefine = e._unitDefine;
        enemyMaxHp = enemyUnitDefine.Hp;
        // The boss bar is 960 by 100 at full HP, unlike the 400 by 400 bars of ordinary fights.
        EnemeyBossBloodBar.sizeDelta = new Vector2(960, 100);
        enemySkill = SkillFactory.Create("Skill" + e._unitDefine.skill.ToString());
        // Player stats are rebuilt from the model for every fight, so equipment, blessings and
        // level changes since the last fight take effect.
        playerBattleDefine = GetWholeDefine();
        playerMaxHp = playerBattleDefine.Hp;
        // GetWholeDefine returns full max HP. The fight uses the lower carried HP while playerMaxHp
        // keeps the full value for the bar ratio. Example: max 500, carried 320 → bar at 64%.
        if (playerBattleDefine.Hp > playerBattleUseHp)
        {
            playerBattleDefine.Hp = playerBattleUseHp;
        }
        float playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
        playerBossBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
        // Without an equipped skill, playerSkill stays null and every player hook below is
        // skipped.
        if (Commond.Instance.model.mySkill != null)
        {
            playerSkill = SkillFactory.Create("Skill" + Commond.Instance.model.mySkill._id.ToString());
        }
        else
        {
            playerSkill = null;
        }
        // The skills are wired after playerBattleDefine has been rebuilt, so they point at this
        // fight's stat objects and not at the previous fight's.
        if (playerSkill != null)
        {
            playerSkill.user = playerBattleDefine;
            playerSkill.enemy = enemyUnitDefine;
        }
        if (enemySkill != null)
        {
            enemySkill.user = enemyUnitDefine;
            enemySkill.enemy = playerBattleDefine;
        }

        // After a 0.3 s pause, each side's OnStartBattle hook may change its Hp and maximum by
        // reference. The callbacks redraw the bars with the new ratio.
        yield return new WaitForSeconds(0.3f);
        if (playerSkill != null)
        {
            playerSkill.OnStartBattle(ref playerBattleDefine.Hp, ref playerMaxHp, () =>
           {
               playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
               playerBossBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
           });
        }
        if (enemySkill != null)
        {
            enemySkill.OnStartBattle(ref enemyUnitDefine.Hp, ref enemyMaxHp, () =>
           {
               float enemyHpRate = enemyUnitDefine.Hp / (float)enemyMaxHp;
               EnemeyBossBloodBar.sizeDelta = new Vector2(960 * enemyHpRate, 100);
           });
        }

        // A further 0.05 s pause, then a coin flip picks who attacks first.
        yield return new WaitForSeconds(0.05f);
        ChoseStartBossAttack();
    }


    //进入战斗特效
    public IEnumerator IntoBattleIE(OnIntoUnitBattleEvent e)
    {
        canmove = false;
        isPlayerLianJi = false;
        isEnemyLianJi = false;
        // Ordinary fights use panels[6] and 400 by 400 bars. Otherwise the setup matches
        // IntoBossBattleIE.
        panels[6].transform.position = transform.position;
        enemyNameText_battlePanel.text = e._unitDefine.unitName;
        EnemeyBloodBar.sizeDelta = new Vector2(400, 400);
        // The enemy skill is created before enemyUnitDefine is replaced, but it is wired to its
        // user only below, after the assignment.
        enemySkill = SkillFactory.Create("Skill" + e._unitDefine.skill.ToString());
        enemyUnitDefine = e._unitDefine;
        enemyMaxHp = enemyUnitDefine.Hp;
        playerBattleDefine = GetWholeDefine();
        playerMaxHp = playerBattleDefine.Hp;
        // The fight starts from the carried HP when that is below full, while playerMaxHp keeps
        // the full value as the bar's denominator.
        if (playerBattleDefine.Hp > playerBattleUseHp)
        {
            playerBattleDefine.Hp = playerBattleUseHp;
        }
        float playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
        playerBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
        if (Commond.Instance.model.mySkill != null)
        {
            playerSkill = SkillFactory.Create("Skill" + Commond.Instance.model.mySkill._id.ToString());
        }
        else
        {
            playerSkill = null;
        }
        if (playerSkill != null)
        {

            playerSkill.user = playerBattleDefine;
            playerSkill.enemy = enemyUnitDefine;
        }
        if (enemySkill != null)
        {
            enemySkill.user = enemyUnitDefine;
            enemySkill.enemy = playerBattleDefine;
        }

        // The OnStartBattle hooks run after 0.3 s. Unlike the boss path, there is no extra pause
        // before the first attacker is chosen.
        yield return new WaitForSeconds(0.3f);
        if (playerSkill != null)
        {
            playerSkill.OnStartBattle(ref playerBattleDefine.Hp, ref playerMaxHp, () =>
            {
                playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
                playerBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
            });
        }
        if (enemySkill != null)
        {
            enemySkill.OnStartBattle(ref enemyUnitDefine.Hp, ref enemyMaxHp, () =>
            {
                float enemyHpRate = enemyUnitDefine.Hp / (float)enemyMaxHp;
                EnemeyBloodBar.sizeDelta = new Vector2(400 * enemyHpRate, 400);
            });
        }
        ChoseStartAttack();
    }

    //选择谁先攻击
    public void ChoseStartAttack()
    {
        // Random.Range(0, 2) with int bounds returns 0 or 1, so each side opens half the time.
        // ChoseStartBossAttack flips the same coin for the boss panel's coroutines.
        if (Random.Range(0, 2) == 1)
        {
            StartCoroutine(playerAttack());
        }
        else
        {
            StartCoroutine(enemyAttack());
        }
    }

    //选择谁先攻击
    public void ChoseStartBossAttack()
    {
        if (Random.Range(0, 2) == 1)
        {
            StartCoroutine(playerBossAttack());
        }
        else
        {
            StartCoroutine(enemyBossAttack());
        }
    }

    //玩家攻击
    public IEnumerator playerAttack()
    {
        // Skill hook before the lunge. Each swing is its own coroutine, and at its end it starts
        // the next one: either another player swing or the enemy's reply.
        if (playerSkill != null)
        {
            playerSkill.OnStartAttack();
        }
        // The start position is saved locally and restored 0.05 s after the hit resolves.
        Vector2 playerOrgPlace = battlePlayerTrans.position;
        yield return new WaitForEndOfFrame();
        // The sprite lunges to 400 scaled units below the opponent over 0.15 s, and the hit
        // resolves after a wait of the same 0.15 s.
        battlePlayerTrans.DOMove(battleEnemyTrans.position + new Vector3(0, -400 * Tool.screenFixed()), 0.15f)
              .SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.15f);
        // Dodge check: a float from 0 to 1 below the opponent's dodge is a miss. A miss deals no
        // damage, shows Miss, calls the opponent's OnDodge and leaves both bars unchanged.
        if (Random.Range(0f, 1f) < enemyUnitDefine.dodge)
        {
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[6]);
            demo.transform.position = battleEnemyTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), 100 * Tool.screenFixed(), 0);
            demo.GetComponent<Text>().text = "Miss";
            if (enemySkill != null)
            {
                enemySkill.OnDodge();
            }
        }
        else
        {
            // 抖动
            battleEnemyTrans.DOShakeScale(0.25f, 1, 10, 90, true);
            // Crit and variance: a crit multiplies by critAdd, and qiuzhi adds a ±10% roll. When
            // the crit roll fails, the player skill's OnUnCrit runs instead.
            Commond.Instance.audioSourceMagager.PlayEffectMusic("Sound01");
            float crit = Random.Range(0f, 1f);
            float qiuzhi = Random.Range(0.9f, 1.1f);
            float critRate = 1;
            bool isCrit = false;
            if (crit < playerBattleDefine.critRate)
            {
                critRate *= playerBattleDefine.critAdd;
                isCrit = true;
            }
            else
            {
                if (playerSkill != null)
                {
                    playerSkill.OnUnCrit();
                }
            }
            //连击
            float lianJiRate = 0.7f;
            // A skill may change the follow-up multiplier by reference before it is applied.
            if (playerSkill != null)
            {
                playerSkill.OnBeforeLianJi(ref lianJiRate);
            }
            // Damage = atk × crit × roll × (1 − def) + trueDamage. For example, atk 100, a crit
            // with critAdd 1.5, roll 1.0, def 0.2 and trueDamage 5 give 100 × 1.5 × 0.8 + 5 = 125.
            // As a follow-up at 0.7 this is 87.5, and the int cast deals 87.
            float finalDamage = playerBattleDefine.atk * critRate * qiuzhi * (1 - enemyUnitDefine.def) + playerBattleDefine.trueDamage;
            if (isPlayerLianJi)
            {
                finalDamage *= lianJiRate;
            }
            // Results at or below zero are raised to 1 before the int cast.
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            // Opponent Hp drops before any label or hook runs, so the hooks see the new value.
            enemyUnitDefine.Hp -= (int)finalDamage;
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[6]);
            demo.transform.position = battleEnemyTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), 100 * Tool.screenFixed(), 0);
            Text demoText = demo.GetComponent<Text>();
            // Without a Text component, the label and the OnCrit, OnHit and OnHurt hooks are
            // skipped. The damage itself has already landed.
            if (demoText != null)
            {
                if (isCrit)
                {
                    demo.transform.localScale = new Vector2(1.2f, 1.2f);
                    demoText.text = "暴击-" + ((int)finalDamage).ToString();
                    if (playerSkill != null)
                    {
                        playerSkill.OnCrit((int)finalDamage);
                    }
                }
                else
                {
                    demo.transform.localScale = Vector2.one;
                    demoText.text = "-" + ((int)finalDamage).ToString();
                }
                int hurt = (int)finalDamage;
                if (playerSkill != null)
                {
                    // OnHit receives the damage and the player's Hp by reference. Its callback
                    // caps Hp at playerMaxHp and redraws the player bar.
                    playerSkill.OnHit(ref hurt, ref playerBattleDefine.Hp, () =>
                     {
                         if (playerBattleDefine.Hp > playerMaxHp)
                         {
                             playerBattleDefine.Hp = playerMaxHp;
                         }
                         float blood = playerBattleDefine.Hp / (float)playerMaxHp;
                         playerBloodBar.sizeDelta = new Vector2(400 * blood, 400);
                     });
                }
                if (enemySkill != null)
                {
                    enemySkill.OnHurt((int)finalDamage);
                }
            }
            // The opponent bar is redrawn from the new Hp ratio after every hit.
            float rate = enemyUnitDefine.Hp / (float)enemyMaxHp;
            EnemeyBloodBar.sizeDelta = new Vector2(400 * rate, 400);
        }
        yield return new WaitForSeconds(0.05f);
        battlePlayerTrans.position = playerOrgPlace;
        // On a kill, the player skill's OnKill may change HP. Then the kill counts rise,
        // HideBattlePanel writes the battle HP back to the carried HP, and GetNewItem grants
        // rewards using the defeated enemyUnitDefine.
        if (enemyUnitDefine.Hp <= 0)
        {
            if (playerSkill != null)
            {
                playerSkill.OnKill(ref playerBattleDefine.Hp, ref playerMaxHp, () =>
                {
                    if (playerBattleDefine.Hp > playerMaxHp)
                    {
                        playerBattleDefine.Hp = playerMaxHp;
                    }
                    float blood = playerBattleDefine.Hp / (float)playerMaxHp;
                    playerBloodBar.sizeDelta = new Vector2(400 * blood, 400);
                });
            }
            AddKillCount();
            HideBattlePanel();
            GetNewItem();
        }
        else
        {
            // Each swing rerolls doubleAttackRate, so follow-up chains can run several swings
            // long. The player's rate is capped at 0.75 in GetWholeDefine.
            if (Random.Range(0f, 1f) < playerBattleDefine.doubleAttackRate)
            {
                // StartCoroutine runs the next swing at once, up to its first yield. That yield
                // comes before any damage is computed, so setting the follow-up flag on the next
                // line is still in time. This coroutine then calls OnAfterAttack and ends.
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(playerAttack());
                isPlayerLianJi = true;
            }
            else
            {
                // No follow-up: after the same 0.26 s the opponent replies, and the flag is
                // cleared for the player's next turn.
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(enemyAttack());
                isPlayerLianJi = false;
            }
            if (playerSkill != null)
            {
                // OnAfterAttack runs after the next swing has already started and reached its
                // first yield.
                playerSkill.OnAfterAttack();
            }
        }
    }
    //玩家攻击
    public IEnumerator playerBossAttack()
    {
        // Boss-panel copy of playerAttack. It uses panels[8], a 450-unit lunge offset, labels 160
        // units above the boss and a 960 by 100 opponent bar; every other step matches.
        if (playerSkill != null)
        {
            playerSkill.OnStartAttack();
        }
        Vector2 playerOrgPlace = battleBossPlayerTrans.position;
        yield return new WaitForEndOfFrame();
        battleBossPlayerTrans.DOMove(battleBossEnemyTrans.position + new Vector3(0, -450) * Tool.screenFixed(), 0.15f)
              .SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.15f);
        if (Random.Range(0f, 1f) < enemyUnitDefine.dodge)
        {
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[8]);
            demo.transform.position = battleBossEnemyTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), 160 * Tool.screenFixed(), 0);
            demo.GetComponent<Text>().text = "Miss";
            if (enemySkill != null)
            {
                enemySkill.OnDodge();
            }
        }
        else
        {
            // 抖动
            battleBossEnemyTrans.DOShakeScale(0.25f, 1, 10, 90, true);
            Commond.Instance.audioSourceMagager.PlayEffectMusic("Sound01");
            float crit = Random.Range(0f, 1f);
            float qiuzhi = Random.Range(0.9f, 1.1f);
            float critRate = 1;
            bool isCrit = false;
            if (crit < playerBattleDefine.critRate)
            {
                critRate *= playerBattleDefine.critAdd;
                isCrit = true;
            }
            else
            {
                if (playerSkill != null)
                {
                    playerSkill.OnUnCrit();
                }
            }
            //连击
            float lianJiRate = 0.7f;
            if (playerSkill != null)
            {
                playerSkill.OnBeforeLianJi(ref lianJiRate);
            }
            float finalDamage = playerBattleDefine.atk * critRate * qiuzhi * (1 - enemyUnitDefine.def) + playerBattleDefine.trueDamage;
            if (isPlayerLianJi)
            {
                finalDamage *= lianJiRate;
            }
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            enemyUnitDefine.Hp -= (int)finalDamage;
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[8]);
            demo.transform.position = battleBossEnemyTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), 160 * Tool.screenFixed(), 0);
            Text demoText = demo.GetComponent<Text>();
            if (demoText != null)
            {
                if (isCrit)
                {
                    demo.transform.localScale = new Vector2(1.2f, 1.2f);
                    demoText.text = "暴击-" + ((int)finalDamage).ToString();
                    if (playerSkill != null)
                    {
                        playerSkill.OnCrit((int)finalDamage);
                    }
                }
                else
                {
                    demo.transform.localScale = Vector2.one;
                    demoText.text = "-" + ((int)finalDamage).ToString();
                }
                int hurt = (int)finalDamage;
                if (playerSkill != null)
                {
                    playerSkill.OnHit(ref hurt, ref playerBattleDefine.Hp, () =>
                    {
                        if (playerBattleDefine.Hp > playerMaxHp)
                        {
                            playerBattleDefine.Hp = playerMaxHp;
                        }
                        float blood = playerBattleDefine.Hp / (float)playerMaxHp;
                        playerBossBloodBar.sizeDelta = new Vector2(400 * blood, 400);
                    });
                }
                if (enemySkill != null)
                {
                    enemySkill.OnHurt((int)finalDamage);
                }
            }
            float rate = enemyUnitDefine.Hp / (float)enemyMaxHp;
            EnemeyBossBloodBar.sizeDelta = new Vector2(960 * rate, 100);
        }
        yield return new WaitForSeconds(0.05f);
        battleBossPlayerTrans.position = playerOrgPlace;
        if (enemyUnitDefine.Hp <= 0)
        {
            if (playerSkill != null)
            {
                playerSkill.OnKill(ref playerBattleDefine.Hp, ref playerMaxHp, () =>
                {
                    if (playerBattleDefine.Hp > playerMaxHp)
                    {
                        playerBattleDefine.Hp = playerMaxHp;
                    }
                    float blood = playerBattleDefine.Hp / (float)playerMaxHp;
                    playerBossBloodBar.sizeDelta = new Vector2(400 * blood, 400);
                });
            }
            // After a kill, counts are updated first. AddBossKillCount opens the win screen when
            // unitID 32 falls, and the rewards and nowBoss check still run afterwards.
            AddBossKillCount();
            HideBossBattlePanel();
            GetNewItemBoss();
            // Map bosses (unitID below 28) advance nowBoss only when fought in order. With nowBoss
            // 3, the boss of map 4 raises it to 4, while a repeat kill on an earlier map changes
            // nothing.
            if (enemyUnitDefine.unitID < 28 && Commond.Instance.model.nowMap == Commond.Instance.model.nowBoss + 1)
            {
                Commond.Instance.model.nowBoss++;
            }
        }
        else
        {
            // The follow-up chain works as in playerAttack but calls the boss-panel coroutines.
            if (Random.Range(0f, 1f) < playerBattleDefine.doubleAttackRate)
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(playerBossAttack());
                isPlayerLianJi = true;
            }
            else
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(enemyBossAttack());
                isPlayerLianJi = false;
            }
            if (playerSkill != null)
            {
                playerSkill.OnAfterAttack();
            }
        }
    }

    //击杀统计
    public void AddKillCount()
    {
        // monsterKillnum is indexed by the enemy's unitID. The kill label shows monster kills, a
        // plus sign, then boss kills.
        Commond.Instance.model.monsterKillnum[enemyUnitDefine.unitID]++;
        Commond.Instance.model.totalMonsterKillnum++;
        killText.text = Commond.Instance.model.totalMonsterKillnum.ToString() + "+" + Commond.Instance.model.totalBossKillnum.ToString();
        //任务检验
        if (Commond.Instance.model.monsterKillnum[enemyUnitDefine.unitID] >= 5 &&
            !Commond.Instance.model.isMonsterGet[enemyUnitDefine.unitID])
        {

            // At five kills of one type with its reward unclaimed, the task button turns red.
            // CloseTaskPanel turns it white again.
            taskButtonImage.color = Color.red;
        }

    }
    //击杀BOSS统计
    public void AddBossKillCount()
    {
        Debug.Log(enemyUnitDefine.unitID);
        // unitIDs 0 to 27 are map bosses: they count toward the total and toward the two-kill
        // task. IDs 28 to 31 raise only their own counter, which OpenGameWinPanel reads for bonus
        // points. ID 32 counts nowhere and ends the game.
        if (enemyUnitDefine.unitID < 28)
        {
            Commond.Instance.model.bossKillnum[enemyUnitDefine.unitID]++;
            Commond.Instance.model.totalBossKillnum++;
            //任务检验
            if (Commond.Instance.model.bossKillnum[enemyUnitDefine.unitID] >= 2 &&
                !Commond.Instance.model.isBossGet[enemyUnitDefine.unitID])
            {
                taskButtonImage.color = Color.red;
            }
            killText.text = Commond.Instance.model.totalMonsterKillnum.ToString() + "+" + Commond.Instance.model.totalBossKillnum.ToString();
        }
        else if (enemyUnitDefine.unitID < 32)
        {
            Commond.Instance.model.bossKillnum[enemyUnitDefine.unitID] ++ ;
        }
        if (enemyUnitDefine.unitID == 32)
        {
            WinGame();
        }
    }
    //杀死最终BOSS，胜利！
    public void WinGame()
    {
        // Winning only opens the result panel. The save is deleted when the player leaves it
        // through WinExit.
        OpenGameWinPanel();
    }
    /// <summary>
    /// Enemy swing, mirroring playerAttack. The enemy lunges for 0.2 s but resolves after 0.15 s,
    /// and the player's def (capped at 0.75) lets at least a quarter of the atk part through.
    /// </summary>
    public IEnumerator enemyAttack()
    {
        if (enemySkill != null)
        {
            enemySkill.OnStartAttack();
        }
        Vector2 enemyOrgPlace = battleEnemyTrans.position;
        yield return new WaitForEndOfFrame();
        battleEnemyTrans.DOMove(battlePlayerTrans.position + new Vector3(0, 400) * Tool.screenFixed(), 0.2f)
              .SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.15f);
        // The player's dodge is capped at 0.75 by GetWholeDefine, so at least a quarter of enemy
        // swings reach the damage step.
        if (Random.Range(0f, 1f) < playerBattleDefine.dodge)
        {
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[6]);
            demo.transform.position = battlePlayerTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), -100 * Tool.screenFixed(), 0);
            demo.GetComponent<Text>().text = "Miss";
            if (playerSkill != null)
            {
                playerSkill.OnDodge();
            }
        }
        else
        {
            // 抖动
            battlePlayerTrans.DOShakeScale(0.25f, 1, 10, 90, true);
            Commond.Instance.audioSourceMagager.PlayEffectMusic("Sound01");
            float crit = Random.Range(0f, 1f);
            float qiuzhi = Random.Range(0.9f, 1.1f);
            float critRate = 1;
            bool isCrit = false;
            if (crit < enemyUnitDefine.critRate)
            {
                critRate *= enemyUnitDefine.critAdd;
                isCrit = true;
            }
            else
            {
                if (enemySkill != null)
                {
                    enemySkill.OnUnCrit();
                }
            }
            //连击
            float lianJiRate = 0.7f;
            if (enemySkill != null)
            {
                enemySkill.OnBeforeLianJi(ref lianJiRate);
            }
            // Same rule as the player's swing with the roles swapped. For example, enemy atk 80,
            // no crit, roll 1.0 and player def 0.75 give 80 × 0.25 = 20, plus the enemy's
            // trueDamage.
            float finalDamage = enemyUnitDefine.atk * critRate * qiuzhi * (1 - playerBattleDefine.def) + enemyUnitDefine.trueDamage;
            if (isEnemyLianJi)
            {
                finalDamage *= lianJiRate;
            }
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            playerBattleDefine.Hp -= (int)finalDamage;
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[6]);
            demo.transform.position = battlePlayerTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), -100 * Tool.screenFixed(), 0);
            Text demoText = demo.GetComponent<Text>();
            if (demoText != null)
            {
                if (isCrit)
                {
                    demo.transform.localScale = new Vector2(1.2f, 1.2f);
                    demoText.text = "暴击-" + ((int)finalDamage).ToString();
                    if (enemySkill != null)
                    {
                        enemySkill.OnCrit((int)finalDamage);
                    }
                }
                else
                {
                    demo.transform.localScale = Vector2.one;
                    demoText.text = "-" + ((int)finalDamage).ToString();
                }
                int hurt = (int)finalDamage;
                if (enemySkill != null)
                {
                    // The enemy's OnHit works on the enemy's own Hp. Its callback caps it at
                    // enemyMaxHp and redraws the enemy bar.
                    enemySkill.OnHit(ref hurt, ref enemyUnitDefine.Hp, () =>
                    {
                        if (enemyUnitDefine.Hp > enemyMaxHp)
                        {
                            enemyUnitDefine.Hp = enemyMaxHp;
                        }
                        float enemyHpRate = enemyUnitDefine.Hp / (float)enemyMaxHp;
                        EnemeyBloodBar.sizeDelta = new Vector2(400 * enemyHpRate, 400);
                    });
                }
                if (playerSkill != null)
                {
                    playerSkill.OnHurt((int)finalDamage);
                }
            }
            // The player bar is redrawn against the full maximum, so a fight begun at partial HP
            // still shows the true fraction.
            float rate = playerBattleDefine.Hp / (float)playerMaxHp;
            playerBloodBar.sizeDelta = new Vector2(400 * rate, 400);
        }
        yield return new WaitForSeconds(0.05f);
        battleEnemyTrans.position = enemyOrgPlace;
        // On defeat, the enemy's OnKill gets throwaway zero locals and a null callback, so
        // anything it writes through those arguments is discarded. OnPlayerDead sets HP to 1
        // before HideBattlePanel copies it into the carried HP, so the player returns to the map
        // with 1 HP.
        if (playerBattleDefine.Hp <= 0)
        {
            int demoHp2 = 0;
            int demoMaxHp2 = 0;
            if (enemySkill != null)
            {
                enemySkill.OnKill(ref demoHp2, ref demoMaxHp2, null);
            }
            OnPlayerDead();
            HideBattlePanel();
        }
        else
        {
            // The enemy's follow-up rate comes from its rolled template and does not pass through
            // GetWholeDefine's 0.75 cap.
            if (Random.Range(0f, 1f) < enemyUnitDefine.doubleAttackRate)
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(enemyAttack());
                isEnemyLianJi = true;
            }
            else
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(playerAttack());
                isEnemyLianJi = false;
            }
            if (enemySkill != null)
            {
                enemySkill.OnAfterAttack();
            }
        }
    }
    /// <summary>
    /// Boss-panel copy of enemyAttack.
    /// </summary>
    public IEnumerator enemyBossAttack()
    {
        if (enemySkill != null)
        {
            enemySkill.OnStartAttack();
        }
        Vector2 enemyOrgPlace = battleBossEnemyTrans.position;
        yield return new WaitForEndOfFrame();
        // The boss lunges to 400 scaled units above the player over 0.2 s, while the hit resolves
        // after 0.15 s, as in enemyAttack.
        battleBossEnemyTrans.DOMove(battleBossPlayerTrans.position + new Vector3(0, 400) * Tool.screenFixed(), 0.2f)
              .SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.15f);
        if (Random.Range(0f, 1f) < playerBattleDefine.dodge)
        {
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[8]);
            demo.transform.position = battleBossPlayerTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), -100 * Tool.screenFixed(), 0);
            demo.GetComponent<Text>().text = "Miss";
            if (playerSkill != null)
            {
                playerSkill.OnDodge();
            }
        }
        else
        {
            // 抖动
            battleBossPlayerTrans.DOShakeScale(0.25f, 1, 10, 90, true);
            Commond.Instance.audioSourceMagager.PlayEffectMusic("Sound01");
            float crit = Random.Range(0f, 1f);
            float qiuzhi = Random.Range(0.9f, 1.1f);
            float critRate = 1;
            bool isCrit = false;
            if (crit < enemyUnitDefine.critRate)
            {
                critRate *= enemyUnitDefine.critAdd;
                isCrit = true;
            }
            else
            {
                if (enemySkill != null)
                {
                    enemySkill.OnUnCrit();
                }
            }
            //连击
            float lianJiRate = 0.7f;
            if (enemySkill != null)
            {
                enemySkill.OnBeforeLianJi(ref lianJiRate);
            }
            // Same damage rule as enemyAttack. The player's def carries the 0.75 cap from
            // GetWholeDefine.
            float finalDamage = enemyUnitDefine.atk * critRate * qiuzhi * (1 - playerBattleDefine.def) + enemyUnitDefine.trueDamage;
            if (isEnemyLianJi)
            {
                finalDamage *= lianJiRate;
            }
            if (finalDamage <= 0)
            {
                finalDamage = 1;
            }
            playerBattleDefine.Hp -= (int)finalDamage;
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", panels[8]);
            demo.transform.position = battleBossPlayerTrans.position + new Vector3(Random.Range(-200, 200) * Tool.screenFixed(), -100 * Tool.screenFixed(), 0);
            Text demoText = demo.GetComponent<Text>();
            if (demoText != null)
            {
                if (isCrit)
                {
                    demo.transform.localScale = new Vector2(1.2f, 1.2f);
                    demoText.text = "暴击-" + ((int)finalDamage).ToString();
                    if (enemySkill != null)
                    {
                        enemySkill.OnCrit((int)finalDamage);
                    }
                }
                else
                {
                    demo.transform.localScale = Vector2.one;
                    demoText.text = "-" + ((int)finalDamage).ToString();
                }
                int hurt = (int)finalDamage;
                if (enemySkill != null)
                {
                    enemySkill.OnHit(ref hurt, ref enemyUnitDefine.Hp, () =>
                    {
                        if (enemyUnitDefine.Hp > enemyMaxHp)
                        {
                            enemyUnitDefine.Hp = enemyMaxHp;
                        }
                        float enemyHpRate = enemyUnitDefine.Hp / (float)enemyMaxHp;
                        EnemeyBossBloodBar.sizeDelta = new Vector2(960 * enemyHpRate, 100);
                    });
                }
                if (playerSkill != null)
                {
                    playerSkill.OnHurt((int)finalDamage);
                }
            }
            float rate = playerBattleDefine.Hp / (float)playerMaxHp;
            playerBossBloodBar.sizeDelta = new Vector2(400 * rate, 400);
        }
        yield return new WaitForSeconds(0.05f);
        battleBossEnemyTrans.position = enemyOrgPlace;
        if (playerBattleDefine.Hp <= 0)
        {
            int demoHp2 = 0;
            int demoMaxHp2 = 0;
            if (enemySkill != null)
            {

                enemySkill.OnKill(ref demoHp2, ref demoMaxHp2, null);
            }
            // Losing a boss fight rebuilds the current map with a new layout, and that rebuild
            // saves, before the revive panel opens. HideBossBattlePanel then writes the 1 HP back.
            BuildMap();
            OnPlayerDead();
            HideBossBattlePanel();
        }
        else
        {
            // Follow-up chains work as in enemyAttack, calling enemyBossAttack or
            // playerBossAttack.
            if (Random.Range(0f, 1f) < enemyUnitDefine.doubleAttackRate)
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(enemyBossAttack());
                isEnemyLianJi = true;
            }
            else
            {
                yield return new WaitForSeconds(0.26f);
                StartCoroutine(playerBossAttack());
                isEnemyLianJi = false;
            }
            if (enemySkill != null)
            {
                enemySkill.OnAfterAttack();
            }
        }
    }

    //隐藏战斗面板
    public void HideBattlePanel()
    {
        // Ends a fight: the battle Hp becomes the carried HP, movement is unblocked, and the map
        // bar is redrawn. For example, 320 of 500 gives a bar 160 wide.
        isMap = true;
        playerBattleUseHp = playerBattleDefine.Hp;
        canmove = true;
        panels[6].transform.position = new Vector2(-3000, -3000);
        float rate = playerBattleUseHp / (float)playerMaxHp;
        playerButtonBloodBar.sizeDelta = new Vector2(250 * rate, 250);

        // Every battle end, won or lost, uses up one blessing charge.
        CostZhuFu();
    }
    //隐藏BOSS战斗面板
    public void HideBossBattlePanel()
    {
        // Boss-panel copy of HideBattlePanel, including the blessing charge.
        isMap = true;
        playerBattleUseHp = playerBattleDefine.Hp;
        canmove = true;
        panels[8].transform.position = new Vector2(-3000, -3000);
        float rate = playerBattleUseHp / (float)playerMaxHp;
        playerButtonBloodBar.sizeDelta = new Vector2(250 * rate, 250);
        CostZhuFu();
    }

    //玩家战败
    public void OnPlayerDead()
    {
        // Defeat opens the revive panel and leaves the player at 1 HP, so HP ratios stay positive
        // until a revive choice restores full health.
        OpenFuHuoPanel();
        playerBattleDefine.Hp = 1;
        playerBattleUseHp = 1;
    }

    //医疗按钮按下
    public void HealPlayer(OnPlayerButtonDownEvent e)
    {
        if (Commond.Instance.model.tools.Length <= 0
           || Commond.Instance.model.tools == null)
        {
            showWordText.text += "\n你已经没有可以食用的道具了。";
            return;
        }
        // The selected tool is eaten when it is food (id below 29) and still in stock. Otherwise a
        // random owned food from ids 0 to 28 is chosen.
        if (Commond.Instance.model.myTool != null && Commond.Instance.model.tools[Commond.Instance.model.myTool._id] > 0 && Commond.Instance.model.myTool._id < 29)
        {
            EatThing(Commond.Instance.model.myTool);
            return;
        }
        List<int> haveThing = new List<int>();
        for (int i = 0; i < 29; i++)
        {
            if (Commond.Instance.model.tools[i] > 0)
            {
                haveThing.Add(i);
            }
        }
        if (haveThing.Count == 0)
        {
            showWordText.text += "\n你已经没有可以食用的道具了。";
            return;
        }

        // Random.Range with int bounds picks any index from 0 to Count − 1 with equal chance.
        // EatThing then uses the toolDefines entry at that id, so toolDefines and tools share one
        // indexing.
        int which = Random.Range(0, haveThing.Count);
        EatThing(Commond.Instance.model.toolDefines[haveThing[which]]);
    }



    //吃下物品
    public void EatThing(ToolDefine whichThing)
    {
        // Only food ids 0 to 28 heal; any other id returns without changing anything.
        if (whichThing._id < 0 || whichThing._id > 28)
        {
            return;
        }
        // Healing is 50 + 50 × id: id 0 heals 50 and id 4 heals 250. HealPlayer(int) clamps the
        // result to the maximum.
        int healNum = 50 + whichThing._id * 50;
        showWordText.text += "\n你享用了一份" + whichThing._name + "，回复" + healNum.ToString() + "点HP。";
        HealPlayer(healNum);
        // The stock drops by one only after the healing has been applied.
        Commond.Instance.model.tools[whichThing._id]--;
    }

    //使用道具
    public void Use_Tool()
    {
        // Nothing happens when the selected tool is out of stock.
        if (Commond.Instance.model.tools[Commond.Instance.model.myTool._id] <= 0)
        {
            return;
        }
        // Ids outside 0 to 28 are special items. The count is taken first; then 29 rebuilds the
        // current map, and 30 to 33 start challenge fights against bossDefines 28 to 31.
        if (Commond.Instance.model.myTool._id < 0 || Commond.Instance.model.myTool._id > 28)
        {
            Commond.Instance.model.tools[Commond.Instance.model.myTool._id]--;
            switch (Commond.Instance.model.myTool._id)
            {
                case 29:
                    BuildMap();
                    break;
                case 30:
                    Challenge(Commond.Instance.model.bossDefines[28]);
                    break;
                case 31:
                    Challenge(Commond.Instance.model.bossDefines[29]);
                    break;
                case 32:
                    Challenge(Commond.Instance.model.bossDefines[30]);
                    break;
                case 33:
                    Challenge(Commond.Instance.model.bossDefines[31]);
                    break;
            }
            if (Commond.Instance.model.tools[Commond.Instance.model.myTool._id] <= 0)
            {
                // The code reads child id of toolButtonMon as the button for that tool, relying on
                // OnToolButtonDown having created them in id order.
                Transform demo = toolButtonMon.GetChild(Commond.Instance.model.myTool._id);
                if (demo != null)
                {
                    demo.gameObject.SetActive(false);
                }
                // With the selected stock used up, the marker moves to the highest owned food id,
                // the last entry of haveThing, or is parked off screen when no food is left.
                List<int> haveThing = new List<int>();
                for (int i = 0; i < 29; i++)
                {
                    if (Commond.Instance.model.tools[i] > 0)
                    {
                        haveThing.Add(i);
                    }
                }
                if (haveThing.Count == 0)
                {
                    gouZi[3].transform.position = new Vector2(-3000, -3000);
                    return;
                }
                int whereMyTool = haveThing.Count - 1;
                Commond.Instance.model.myTool = Commond.Instance.model.toolDefines[haveThing[whereMyTool]];
                gouZi[3].SetParent(toolButtonMon.GetChild(haveThing[whereMyTool]), false);
            }
            else
            {
                // Some stock remains, so only the count label on that button is refreshed.
                Transform demoTran = toolButtonMon.GetChild(Commond.Instance.model.myTool._id);
                if (demoTran != null)
                {
                    ToolButton demo = demoTran.GetComponent<ToolButton>();
                    if (demo != null)
                    {
                        demo.countText.text = "X" + Commond.Instance.model.tools[Commond.Instance.model.myTool._id].ToString();
                    }
                }
            }
        }
        else if (Commond.Instance.model.tools[Commond.Instance.model.myTool._id] > 0)
        {
            // Food path: the same 50 + 50 × id healing as EatThing, followed by the same list
            // upkeep as the special path.
            int healNum = 50 + Commond.Instance.model.myTool._id * 50;
            HealPlayer(healNum);
            showWordText.text += "\n你享用了一份" + Commond.Instance.model.myTool._name + "，回复" + healNum.ToString() + "点HP。";
            Commond.Instance.model.tools[Commond.Instance.model.myTool._id]--;
            if (Commond.Instance.model.tools[Commond.Instance.model.myTool._id] <= 0)
            {
                Transform demo = toolButtonMon.GetChild(Commond.Instance.model.myTool._id);
                if (demo != null)
                {
                    demo.gameObject.SetActive(false);
                }
                List<int> haveThing = new List<int>();
                for (int i = 0; i < 29; i++)
                {
                    if (Commond.Instance.model.tools[i] > 0)
                    {
                        haveThing.Add(i);
                    }
                }
                if (haveThing.Count == 0)
                {
                    gouZi[3].transform.position = new Vector2(-3000, -3000);
                    return;
                }
                int whereMyTool = haveThing.Count - 1;
                Commond.Instance.model.myTool = Commond.Instance.model.toolDefines[haveThing[whereMyTool]];
                gouZi[3].SetParent(toolButtonMon.GetChild(haveThing[whereMyTool]), false);
            }
            else
            {
                Transform demoTran = toolButtonMon.GetChild(Commond.Instance.model.myTool._id);
                if (demoTran != null)
                {
                    ToolButton demo = demoTran.GetComponent<ToolButton>();
                    if (demo != null)
                    {
                        demo.countText.text = "X" + Commond.Instance.model.tools[Commond.Instance.model.myTool._id].ToString();
                    }
                }
            }
        }
        else
        {
            showWordText.text += "\n你已经没有可以食用的道具了。";
        }
    }


    //获取新物品
    public void GetNewItem()
    {
        //根据地图决定获得的东西
        int nowMap = Commond.Instance.model.nowMap;
        // Rewards scale by decade. nowMapFixType is nowMap / 10: 0 for maps 0 to 9, 1 for 10 to
        // 19, 2 for 20 to 27. Copper is twice that plus 1 to 6, so map 15 pays 3 to 8.
        int nowMapFixType = Commond.Instance.model.nowMap / 10;
        int copper = nowMapFixType * 2 + Random.Range(1, 7);
        Commond.Instance.model.money += copper;
        string showWord = "\n你击败了敌人<color=#227700>" + enemyUnitDefine.unitName + "</color>\n获得了" + "<color=#0000ff>" + copper.ToString() + "枚铜板</color>";
        moneyText.text = Commond.Instance.model.money.ToString();
        // Gold chance is 3% plus the decade, so 5% from map 20.
        if (Random.Range(0, 100) < (3 + nowMapFixType))
        {
            Commond.Instance.model.gold++;
            showWord += "\n<color=#0000ff>" + "1枚金币" + "</color>";
            goldText.text = Commond.Instance.model.gold.ToString();
        }
        // 6% chance of a weapon, split evenly between this map's two slots, nowMap × 2 and nowMap
        // × 2 + 1. Armour below follows the same rule with its own roll.
        if (Random.Range(0, 100) < 6)
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.weapens[nowMap * 2]++;
                showWord += "\n武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.weapens[nowMap * 2 + 1]++;
                showWord += "\n武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        if (Random.Range(0, 100) < 6)
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.arms[nowMap * 2]++;
                showWord += "\n护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.arms[nowMap * 2 + 1]++;
                showWord += "\n护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        // Food of this map's index: 30% one, 25% two, 15% three, and 30% none.
        int howMuch = Random.Range(0, 100);
        if (howMuch < 30)
        {
            Commond.Instance.model.tools[nowMap]++;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X1" + "</color>";
        }
        else if (howMuch < 55)
        {
            Commond.Instance.model.tools[nowMap] += 2;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X2" + "</color>";
        }
        else if (howMuch < 70)
        {
            Commond.Instance.model.tools[nowMap] += 3;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X3" + "</color>";
        }
        // Experience comes from Tool.WinExp with the map and unitID % 4, a value from 0 to 3.
        int getExp = Tool.WinExp(nowMap, enemyUnitDefine.unitID % 4);
        AddExp(getExp);
        showWord += "\n" + "<color=#0000ff>" + getExp.ToString() + "点经验值" + "</color>" + "增加。";
        // The whole reward report is appended to the log in one piece.
        showWordText.text += "\n" + showWord;
    }
    //BOSS额外获得道具
    public void GetNewItemBoss()
    {
        // unitIDs above 31, such as the 32 that AddBossKillCount treats as the win, get no boss
        // rewards.
        if (enemyUnitDefine.unitID > 31)
        {
            return;
        }
        int nowMap = Commond.Instance.model.nowMap;
        // Copper is (nowMap / 10) × 3 plus 2 to 10, with the integer division done first, so map
        // 25 pays 6 + 2…10 = 8 to 16. Gold is always nowMap / 10 + 2.
        int nowMapFixType = Commond.Instance.model.nowMap / 10 * 3;
        int copper = nowMapFixType + Random.Range(2, 11);
        Commond.Instance.model.money += copper;
        moneyText.text = Commond.Instance.model.money.ToString();
        string showWord = "\n你击败了敌人<color=#227700>" + enemyUnitDefine.unitName + "</color>\n获得了" + "<color=#0000ff>" + copper.ToString() + "枚铜板</color>";
        int gold = Commond.Instance.model.nowMap / 10 + 2;
        Commond.Instance.model.gold += gold;
        showWord += "\n<color=#0000ff>" + gold.ToString() + "枚金币" + "</color>";
        goldText.text = Commond.Instance.model.gold.ToString();
        // Weapon and armour chances rise to 20% each and use the same two per-map slots as
        // ordinary kills.
        if (Random.Range(0, 100) < (20))
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.weapens[nowMap * 2]++;
                showWord += "\n武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.weapens[nowMap * 2 + 1]++;
                showWord += "\n武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        if (Random.Range(0, 100) < (20))
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.arms[nowMap * 2]++;
                showWord += "\n护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.arms[nowMap * 2 + 1]++;
                showWord += "\n护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        // Food is certain here: 45% one, 35% two, 20% three.
        int howMuch = Random.Range(0, 100);
        if (howMuch < 45)
        {
            Commond.Instance.model.tools[nowMap]++;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X1" + "</color>";
        }
        else if (howMuch < 80)
        {
            Commond.Instance.model.tools[nowMap] += 2;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X2" + "</color>";
        }
        else
        {
            Commond.Instance.model.tools[nowMap] += 3;
            showWord += "\n食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X3" + "</color>";
        }
        // Boss experience passes 5 as the second WinExp argument, above the 0 to 3 range of
        // ordinary enemies.
        int getExp = Tool.WinExp(nowMap, 5);
        AddExp(getExp);
        showWord += "\n" + "<color=#0000ff>" + getExp.ToString() + "点经验值" + "</color>" + "增加。";
        //BOSS技能加成
        if (Random.Range(0, 100) < 25)
        {
            // 25% chance to learn skill unitID + 1, so the challenge bosses 28 to 31 teach skills
            // 29 to 32.
            Commond.Instance.model.skills[enemyUnitDefine.unitID + 1] = true;
            showWord += "\n并且学会了新的技能:" + "<color=#0000ff>" + "<" + Commond.Instance.model.skillDefines[enemyUnitDefine.unitID + 1]._name + ">" + "</color>";
        }


        // Random.Range(0, 100) never returns 100, so this item and the extra item below are always
        // given.
        if (Random.Range(0, 100) < 100)
        {
            Commond.Instance.model.tools[29]++;
            showWord += "\n道具" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[29]._name + ">" + "X1" + "</color>";
        }
        if (enemyUnitDefine.unitID > 19)
        {
            // 高阶boss击杀后进行额外奖励
            if (Random.Range(0, 100) < 100)
            {
                // Bosses 20 to 27 add one more item in pairs: 20–21 give tool 30, 22–23 tool 31,
                // 24–25 tool 32 and 26–27 tool 33, which Use_Tool turns into challenge fights. IDs
                // 28 to 31 pass the outer test but match none of these.
                if (enemyUnitDefine.unitID < 22)
                {
                    Commond.Instance.model.tools[30]++;
                    showWord += "\n道具" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[30]._name + ">" + "X1" + "</color>";
                }
                else if (enemyUnitDefine.unitID < 24)
                {
                    Commond.Instance.model.tools[31]++;
                    showWord += "\n道具" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[31]._name + ">" + "X1" + "</color>";
                }
                else if (enemyUnitDefine.unitID < 26)
                {
                    Commond.Instance.model.tools[32]++;
                    showWord += "\n道具" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[32]._name + ">" + "X1" + "</color>";
                }
                else if (enemyUnitDefine.unitID < 28)
                {
                    Commond.Instance.model.tools[33]++;
                    showWord += "\n道具" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[33]._name + ">" + "X1" + "</color>";
                }
            }
        }
        showWordText.text += "\n" + showWord;
    }

    //遇到宝箱
    public void MeetBaoXiang(OnMeetBaoXiangEvent e)
    {
        //根据地图决定获得的东西
        int nowMap = Commond.Instance.model.nowMap;
        // Same decade scheme as GetNewItem, but copper is twice the decade plus 1 to 4 and the
        // gold chance is 1% plus the decade. Weapon and armour chances are 7% each, the food odds
        // match GetNewItem, and no experience is given.
        int nowMapFixType = Commond.Instance.model.nowMap / 10;
        int copper = nowMapFixType * 2 + Random.Range(1, 5);
        Commond.Instance.model.money += copper;
        string showWord = "\n,你打开了一个宝箱\n获得了" + "<color=#0000ff>" + copper.ToString() + "枚铜板</color>";
        moneyText.text = Commond.Instance.model.money.ToString();
        if (Random.Range(0, 100) < (1 + nowMapFixType))
        {
            Commond.Instance.model.gold++;
            showWord += "，<color=#0000ff>" + "1枚金币" + "</color>";
            goldText.text = Commond.Instance.model.gold.ToString();
        }
        if (Random.Range(0, 100) < 7)
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.weapens[nowMap * 2]++;
                showWord += "，武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.weapens[nowMap * 2 + 1]++;
                showWord += "，武器" + "<color=#0000ff>" + "<" + Commond.Instance.model.weaponDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        if (Random.Range(0, 100) < 7)
        {
            if (Random.Range(0, 100) < 50)
            {
                Commond.Instance.model.arms[nowMap * 2]++;
                showWord += "，护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2]._name + ">" + "</color>";
            }
            else
            {
                Commond.Instance.model.arms[nowMap * 2 + 1]++;
                showWord += "，护具" + "<color=#0000ff>" + "<" + Commond.Instance.model.armDefines[nowMap * 2 + 1]._name + ">" + "</color>";
            }
        }
        int howMuch = Random.Range(0, 100);
        if (howMuch < 30)
        {
            Commond.Instance.model.tools[nowMap]++;
            showWord += "，食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X1" + "</color>";
        }
        else if (howMuch < 55)
        {
            Commond.Instance.model.tools[nowMap] += 2;
            showWord += "，食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X2" + "</color>";
        }
        else if (howMuch < 70)
        {
            Commond.Instance.model.tools[nowMap] += 3;
            showWord += "，食物" + "<color=#0000ff>" + "<" + Commond.Instance.model.toolDefines[nowMap]._name + ">" + "X3" + "</color>";
        }
        showWordText.text += "\n" + showWord;
    }

    //增加经验
    public void AddExp(int exp)
    {
        // The threshold is read for the current level before adding. At most one level is gained
        // per call, and any surplus stays in playerExp. For example, need 100, exp 90 and a gain
        // of 30 give one level and 20 left over.
        int needExp = Tool.GetNeedExp(Commond.Instance.model.playerlevel);
        Commond.Instance.model.playerExp += exp;
        if (Commond.Instance.model.playerExp >= needExp)
        {
            Commond.Instance.model.playerlevel++;
            Commond.Instance.model.playerExp -= needExp;
            PlayerLevelUp();
        }
    }
    //玩家等级提升
    public void PlayerLevelUp()
    {
        // Levels 10, 20, 30, 40 and 50 open the OpenTelentPanel choice for tiers 1 to 5.
        switch (Commond.Instance.model.playerlevel)
        {
            case 10:
                OpenTelentPanel(1);
                break;
            case 20:
                OpenTelentPanel(2);
                break;
            case 30:
                OpenTelentPanel(3);
                break;
            case 40:
                OpenTelentPanel(4);
                break;
            case 50:
                OpenTelentPanel(5);
                break;
        }
        // Every level adds the same fixed increments to the model's added stats, such as +2 atk
        // and +20 max HP. ShowBloodBar then raises the maximum but does not heal the carried HP.
        Commond.Instance.model.addCritRate += 0.0015f;
        Commond.Instance.model.addAtk += 2;
        Commond.Instance.model.addDodge += 0.001f;
        Commond.Instance.model.addHp += 20;
        Commond.Instance.model.addDoubleAttackRate += 0.001f;
        Commond.Instance.model.addCritAdd += 0.01f;
        Commond.Instance.model.addDef += 0.001f;
        SetPlayButtonPower();
        ShowBloodBar();
        showWordText.text += "\n" + "<color=#0000ff>" + "你的等级上升了，属性值获得了提升。" + "</color>";
    }

    //打开天赋面板
    public void OpenTelentPanel(int whichLevel)
    {
        // Tier 0 is the starting choice opened by CloseNewPlayerPanel; tiers 1 to 5 come from
        // PlayerLevelUp.
        isMap = false;
        if (whichLevel < 0 || whichLevel > 5)
        {
            return;
        }
        panels[12].transform.position = transform.position;
        int whichLevelText = 1;
        switch (whichLevel)
        {
            case 0:
                whichLevelText = 1;
                break;
            case 1:
                whichLevelText = 10;
                break;
            case 2:
                whichLevelText = 20;
                break;
            case 3:
                whichLevelText = 30;
                break;
            case 4:
                whichLevelText = 40;
                break;
            case 5:
                whichLevelText = 50;
                break;

        }
        if (whichLevel == 0)
        {
            telentText.text = "选择你的初始技能（默认装备该技能）";
        }
        else
        {
            telentText.text = "恭喜,你的等级已达到" + whichLevelText.ToString() + "级，免费获得一个种族特有技能！";
        }
        // Each tier offers three consecutive skills starting at tier × 3 + 33: tier 0 gives 33 to
        // 35, tier 2 gives 39 to 41, tier 5 gives 48 to 50. skillDefines therefore needs at least
        // 51 entries.
        int whereStart = whichLevel * 3 + 33;
        if (telentButtons[0] != null)
        {
            telentButtons[0].whichTelent = whereStart;
            telentButtons[0].telentNameText.text = Commond.Instance.model.skillDefines[whereStart]._name;
            telentButtons[0].telentShowWordText.text = Commond.Instance.model.skillDefines[whereStart]._showWord;
        }
        if (telentButtons[1] != null)
        {
            telentButtons[1].whichTelent = whereStart + 1;
            telentButtons[1].telentNameText.text = Commond.Instance.model.skillDefines[whereStart + 1]._name;
            telentButtons[1].telentShowWordText.text = Commond.Instance.model.skillDefines[whereStart + 1]._showWord;
        }
        if (telentButtons[2] != null)
        {
            telentButtons[2].whichTelent = whereStart + 2;
            telentButtons[2].telentNameText.text = Commond.Instance.model.skillDefines[whereStart + 2]._name;
            telentButtons[2].telentShowWordText.text = Commond.Instance.model.skillDefines[whereStart + 2]._showWord;
        }
    }

    //选择天赋
    public void ChoseTelent(OnTelentButtonDownEvent e)
    {
        isMap = true;
        panels[12].transform.position = new Vector2(-3000, -3000);
        // Only indices 33 to 50, the range OpenTelentPanel offers, are learned.
        if (e.whichTelent > 32 && e.whichTelent < 51)
        {
            Commond.Instance.model.skills[e.whichTelent] = true;
            showWordText.text += "\n你学会了新技能的" + "<color=#0000ff>" + "<" + Commond.Instance.model.skillDefines[e.whichTelent]._name + ">" + "</color>";
        }
        // Tier-0 picks (33 to 35) are also equipped, which matches the starting-choice prompt.
        if (e.whichTelent > 32 && e.whichTelent < 36)
        {
            Commond.Instance.model.mySkill = Commond.Instance.model.skillDefines[e.whichTelent];
        }
    }
    //获得数据
    public UnitDefine GetWholeDefine()
    {
        // Builds a fresh UnitDefine on every call, so battles can change it without touching the
        // model. The order is base plus added stats, then blessing bonuses, then weapon and
        // armour, then caps.
        UnitDefine demo = new UnitDefine();
        demo.Hp = Commond.Instance.model.playerDefine.Hp + Commond.Instance.model.addHp;
        demo.atk = Commond.Instance.model.playerDefine.atk + Commond.Instance.model.addAtk;
        demo.def = Commond.Instance.model.playerDefine.def + Commond.Instance.model.addDef;
        demo.critRate = Commond.Instance.model.playerDefine.critRate + Commond.Instance.model.addCritRate;
        demo.critAdd = Commond.Instance.model.playerDefine.critAdd + Commond.Instance.model.addCritAdd;
        demo.doubleAttackRate = Commond.Instance.model.playerDefine.doubleAttackRate + Commond.Instance.model.addDoubleAttackRate;
        demo.dodge = Commond.Instance.model.playerDefine.dodge + Commond.Instance.model.addDodge;
        demo.trueDamage = Commond.Instance.model.playerDefine.trueDamage + Commond.Instance.model.addTrueDamage;
        if (Commond.Instance.model.zhufu_Blood)
        {
            // The ×1.2 blessings on Hp and atk apply before equipment, so weapon and armour
            // bonuses are not multiplied. For example, base atk 50 plus added 20 is 70, blessed to
            // 84, and a weapon main of 30 gives 114.
            demo.Hp = (int)(demo.Hp * 1.2f);
        }
        if (Commond.Instance.model.zhufu_ATK)
        {
            demo.atk = (int)(demo.atk * 1.2f);
        }
        if (Commond.Instance.model.zhufu_Def)
        {
            demo.def += 0.15f;
        }
        if (Commond.Instance.model.zhufu_CritRate)
        {
            demo.critRate += 0.18f;
        }
        if (Commond.Instance.model.zhufu_CritAdd)
        {
            demo.critAdd += 0.6f;
        }
        if (Commond.Instance.model.zhufu_Double)
        {
            demo.doubleAttackRate += 0.15f;
        }
        if (Commond.Instance.model.zhufu_Dodge)
        {
            demo.dodge += 0.15f;
        }
        if (Commond.Instance.model.zhufu_True)
        {
            // The trueDamage blessing grows with level: at level 10 it adds 12.
            demo.trueDamage += Commond.Instance.model.playerlevel + 2;
        }
        //武器副属性
        if (Commond.Instance.model.myWeapon != null)
        {
            demo.atk += Commond.Instance.model.myWeapon._mainNum;
            // Each item adds its main value (atk for weapons, def for armour) and one sub-stat
            // chosen by _whichFushuxing 0 to 7; any other value adds no sub-stat. Integer stats
            // truncate the float sub-value.
            switch (Commond.Instance.model.myWeapon._whichFushuxing)
            {
                case 0:
                    demo.critRate += Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 1:
                    demo.atk += (int)Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 2:
                    demo.dodge += Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 3:
                    demo.Hp += (int)Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 4:
                    demo.doubleAttackRate += Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 5:
                    demo.critAdd += Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 6:
                    demo.trueDamage += (int)Commond.Instance.model.myWeapon._fuNum;
                    break;
                case 7:
                    demo.def += Commond.Instance.model.myWeapon._fuNum;
                    break;
            }
        }
        //护具副属性
        if (Commond.Instance.model.myArm != null)
        {
            demo.def += Commond.Instance.model.myArm._mainNum;
            switch (Commond.Instance.model.myArm._whichFushuxing)
            {
                case 0:
                    demo.critRate += Commond.Instance.model.myArm._fuNum;
                    break;
                case 1:
                    demo.atk += (int)Commond.Instance.model.myArm._fuNum;
                    break;
                case 2:
                    demo.dodge += Commond.Instance.model.myArm._fuNum;
                    break;
                case 3:
                    demo.Hp += (int)Commond.Instance.model.myArm._fuNum;
                    break;
                case 4:
                    demo.doubleAttackRate += Commond.Instance.model.myArm._fuNum;
                    break;
                case 5:
                    demo.critAdd += Commond.Instance.model.myArm._fuNum;
                    break;
                case 6:
                    demo.trueDamage += (int)Commond.Instance.model.myArm._fuNum;
                    break;
                case 7:
                    demo.def += Commond.Instance.model.myArm._fuNum;
                    break;
            }
        }
        // dodge, doubleAttackRate and def are capped at 0.75 after all bonuses. critRate and
        // critAdd have no cap.
        if (demo.dodge > 0.75f)
        {
            demo.dodge = 0.75f;
        }
        if (demo.doubleAttackRate > 0.75f)
        {
            demo.doubleAttackRate = 0.75f;
        }
        if (demo.def > 0.75f)
        {
            demo.def = 0.75f;
        }
        return demo;
    }

    //设定战斗力
    public void SetPlayButtonPower()
    {
        // The power label is computed by Tool.GetUnitPower from the full stats, so it should be
        // refreshed after any stat change.
        int power = Tool.GetUnitPower(GetWholeDefine());
        playerButtonPowerText.text = power.ToString();
    }

    //恢复血量
    public void HealPlayer(int num)
    {
        // Non-positive amounts are ignored, and ShowBloodBar clamps any overflow to the maximum.
        if (num <= 0)
        {
            return;
        }
        playerBattleUseHp += num;
        ShowBloodBar();
    }

    //刷新血条
    public void ShowBloodBar()
    {
        // Recomputes the maximum from current stats, so an equipment or blessing change moves it.
        // Carried HP is then kept between 1 and the maximum, and the map bar is drawn at 250 ×
        // ratio.
        UnitDefine playDefine = GetWholeDefine();
        playerMaxHp = playDefine.Hp;
        if (playerBattleUseHp > playerMaxHp)
        {
            playerBattleUseHp = playerMaxHp;
        }
        else if (playerBattleUseHp <= 0)
        {
            playerBattleUseHp = 1;
        }
        float rate = playerBattleUseHp / (float)playerMaxHp;
        playerButtonBloodBar.sizeDelta = new Vector2(250 * rate, 250);
    }

    //遇到诅咒事件
    public void MeetFury(OnMeetFuryEvent e)
    {
        // Three choices, each an independent roll from 0 to 8, so the same effect can appear more
        // than once. The rolled index is stored on the button, and FuryClick applies it.
        isMap = false;
        if (panels[11] != null)
        {
            panels[11].transform.position = transform.position;
            for (int i = 0; i < 3; i++)
            {
                if (furyClickButtons[i] != null)
                {
                    int whichFury = Random.Range(0, 9);
                    if (FuryTexts[i * 2] != null && FuryTexts[i * 2 + 1] != null)
                    {
                        furyClickButtons[i].whichZhuFu = whichFury;
                        switch (whichFury)
                        {
                            case 0:
                                // The experience offer is 55% of the current level's threshold,
                                // truncated. FuryClick recomputes it with the same formula when it
                                // is chosen.
                                int exp = (int)(Tool.GetNeedExp(Commond.Instance.model.playerlevel) * 0.55f);
                                FuryTexts[i * 2].text = "经验\n祝福";
                                FuryTexts[i * 2 + 1].text = "经验值增加：" + exp.ToString();
                                break;
                            case 1:
                                FuryTexts[i * 2].text = "强击\n祝福";
                                // The shown values match FuryClick's increments: 1.5% is 0.015,
                                // 12.5% is 0.125, and so on.
                                FuryTexts[i * 2 + 1].text = "攻击力增加：" + 5;
                                break;
                            case 2:
                                FuryTexts[i * 2].text = "防护\n祝福";
                                FuryTexts[i * 2 + 1].text = "免伤增加：" + 1.5f + "%";
                                break;
                            case 3:
                                FuryTexts[i * 2].text = "狂化\n祝福";
                                FuryTexts[i * 2 + 1].text = "暴击几率增加：" + 2 + "%";
                                break;
                            case 4:
                                FuryTexts[i * 2].text = "野蛮\n祝福";
                                FuryTexts[i * 2 + 1].text = "暴击伤害增加：" + 12.5f + "%";
                                break;
                            case 5:
                                FuryTexts[i * 2].text = "迅捷\n祝福";
                                FuryTexts[i * 2 + 1].text = "连击率增加：" + 1.5f + "%";
                                break;
                            case 6:
                                FuryTexts[i * 2].text = "灵巧\n祝福";
                                FuryTexts[i * 2 + 1].text = "闪避率增加：" + 1.25f + "%";
                                break;
                            case 7:
                                FuryTexts[i * 2].text = "生命\n祝福";
                                FuryTexts[i * 2 + 1].text = "血量上限增加：" + 30;
                                break;
                            default:
                                FuryTexts[i * 2].text = "天罡\n祝福";
                                FuryTexts[i * 2 + 1].text = "真实伤害增加：" + 3;
                                break;

                        }
                    }
                }
            }
        }
    }

    //FuryClickButtonDown
    public void FuryClick(OnFuryClickButtonDownEvent e)
    {
        isMap = true;
        if (panels[11] != null)
        {
            panels[11].transform.position = new Vector2(-3000, -3000);
        }
        // Each bonus is added twice: to the model's added stats, which GetWholeDefine reads, and
        // to a separate fury total shown only on the attribute panel. Index 8 and any higher value
        // take the default true-damage bonus.
        switch (e.whichZhufu)
        {
            case 0:
                int exp = (int)(Tool.GetNeedExp(Commond.Instance.model.playerlevel) * 0.55f);
                // Experience goes through AddExp, so this choice can trigger a level-up.
                AddExp(exp);
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "经验祝福" + "</color>" + "，经验值增加：" + exp.ToString();
                break;
            case 1:
                Commond.Instance.model.addAtk += 5;
                Commond.Instance.model.furyAtk += 5;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "强击祝福" + "</color>" + "，攻击力增加" + 5 + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 2:
                Commond.Instance.model.addDef += 0.015f;
                Commond.Instance.model.furyDef += 0.015f;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "防护祝福" + "</color>" + "，免伤增加" + 1.5f + "%" + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 3:
                Commond.Instance.model.addCritRate += 0.02f;
                Commond.Instance.model.furyCritRate += 0.02f;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "狂化祝福" + "</color>" + "，暴击几率增加" + 2 + "%" + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 4:
                Commond.Instance.model.addCritAdd += 0.125f;
                Commond.Instance.model.furyCritAdd += 0.125f;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "野蛮祝福" + "</color>" + "，暴击伤害增加" + 12.5f + "%" + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 5:
                Commond.Instance.model.addDoubleAttackRate += 0.015f;
                Commond.Instance.model.furyDoubleAttackRate += 0.015f;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "迅捷祝福" + "</color>" + "，连击几率增加" + 1.5f + "%" + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 6:
                Commond.Instance.model.addDodge += 0.0125f;
                Commond.Instance.model.afuryDodge += 0.0125f;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "灵巧祝福" + "</color>" + "，闪避概率增加" + 1.25f + "%" + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            case 7:
                Commond.Instance.model.addHp += 30;
                Commond.Instance.model.furyHp += 30;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "生命祝福" + "</color>" + "，血量上限增加" + 30 + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
            default:
                Commond.Instance.model.addTrueDamage += 3;
                Commond.Instance.model.furyTrueDamage += 3;
                showWordText.text += "\n先祖赐予你" + "<color=#0000ff>" + "天罡祝福" + "</color>" + "，真实伤害增加" + 3 + "。";
                SetPlayButtonPower();
                ShowBloodBar();
                break;
        }
    }

    //查看属性
    public void OnShuXingButtonDown()
    {
        isMap = false;
        UnitDefine demo = GetWholeDefine();
        string showWord = "";
        string showWord2 = "";
        string showWord3 = "";
        // A cap note is added when def, doubleAttackRate or dodge sits at the 0.75 limit set by
        // GetWholeDefine.
        if (demo.def >= 0.75f)
        {
            showWord = "(已达上限)";
        }
        if (demo.doubleAttackRate >= 0.75f)
        {
            showWord2 = "(已达上限)";
        }
        if (demo.dodge >= 0.75f)
        {
            showWord3 = "(已达上限)";
        }
        panels[0].transform.position = transform.position;
        shuxingText[0].text = "最大血量:" + demo.Hp.ToString();
        shuxingText[1].text = "攻击力:" + demo.atk.ToString();
        // Rates are stored as fractions and shown as percentages, multiplied by 100.
        shuxingText[2].text = "暴击几率:" + (demo.critRate * 100).ToString() + "%";
        shuxingText[3].text = "暴击伤害:" + (demo.critAdd * 100).ToString() + "%";
        shuxingText[4].text = "免伤系数:" + (demo.def * 100).ToString() + "%" + showWord;
        shuxingText[5].text = "闪避几率:" + (demo.dodge * 100).ToString() + "%" + showWord3;
        shuxingText[6].text = "连击几率:" + (demo.doubleAttackRate * 100).ToString() + "%" + showWord2;
        shuxingText[7].text = "真实伤害:" + demo.trueDamage.ToString();
        int power = Tool.GetUnitPower(GetWholeDefine());
        shuxingText[8].text = "最终战斗力:" + power.ToString();
        // The fury totals sum every FuryClick bonus. shuxingText needs indices 0 to 8, 12 and 13.
        shuxingText[13].text = "(先祖赐福：" + "最大血量" + Commond.Instance.model.furyHp.ToString() + " 攻击力" + Commond.Instance.model.furyAtk.ToString()
            + " 暴击几率" + (Commond.Instance.model.furyCritRate * 100).ToString() + "% "
            + "暴击伤害" + (Commond.Instance.model.furyCritAdd * 100).ToString() + "% "
            + "免伤系数" + (Commond.Instance.model.furyDef * 100).ToString() + "% "
            + "闪避几率" + (Commond.Instance.model.afuryDodge * 100).ToString() + "% "
            + "双击几率" + (Commond.Instance.model.furyDoubleAttackRate * 100).ToString() + "% "
            + "真实伤害" + Commond.Instance.model.furyTrueDamage.ToString() +
            ")";
        shuxingText[12].text = "当前等级(" + "Lv" + Commond.Instance.model.playerlevel.ToString() + ")   " +
               "(" + Commond.Instance.model.playerExp.ToString() + "/" + Tool.GetNeedExp(Commond.Instance.model.playerlevel).ToString() + ")";
        if (Commond.Instance.model.myWeapon != null)
        {
            shuxingSkillText[0].text = Commond.Instance.model.myWeapon._name;
        }
        else
        {
            shuxingSkillText[0].text = "—无—";
        }
        if (Commond.Instance.model.myArm != null)
        {
            shuxingSkillText[1].text = Commond.Instance.model.myArm._name;
        }
        else
        {
            shuxingSkillText[1].text = "—无—";
        }
        if (Commond.Instance.model.mySkill != null)
        {
            shuxingSkillText[2].text = Commond.Instance.model.mySkill._name;
        }
        else
        {
            shuxingSkillText[2].text = "—无—";
        }
    }
    public void HideShuXingPanel()
    {
        isMap = true;
        panels[0].transform.position = new Vector2(-3000, -3000);
    }

    //退出地图按钮按下
    public void ExitButton(OnExitEvent e)
    {
        // nowMap and maxMap are clamped to 27 first. Leaving the furthest map reached raises
        // maxMap by one, still capped at 27.
        if (Commond.Instance.model.nowMap > 27)
        {
            Commond.Instance.model.nowMap = 27;
        }
        if (Commond.Instance.model.maxMap > 27)
        {
            Commond.Instance.model.maxMap = 27;
        }
        if (Commond.Instance.model.nowMap >= Commond.Instance.model.maxMap)
        {
            Commond.Instance.model.maxMap++;
            if (Commond.Instance.model.maxMap > 27)
            {
                Commond.Instance.model.maxMap = 27;
            }
        }
        if (Commond.Instance.model.nowMap <= 27)
        {
            placeImg[Commond.Instance.model.nowMap].color = Color.white;
        }

        // The markers follow the move: the old map turns white and the new one green.
        Commond.Instance.model.nowMap++;
        if (Commond.Instance.model.nowMap <= 27)
        {
            placeImg[Commond.Instance.model.nowMap].color = Color.green;
        }
        // Maps below 28 are built normally. Leaving map 27 sets nowMap back to 27 and starts the
        // challenge fight against bossDefines[32].
        if (Commond.Instance.model.nowMap < 28)
        {
            BuildMap();
        }
        else
        {
            Commond.Instance.model.nowMap = 27;
            Challenge(Commond.Instance.model.bossDefines[32]);
        }
    }


    //点击弹出武器菜单
    public void OnWeaponButtonDown()
    {
        // The list is built only once, one button per weapon slot in id order. Later code reads
        // child i as weapon i, including the marker placement and ChoseWeapon.
        if (weaponButtonMon.childCount <= 0)//只用创建一次
        {
            for (int i = 0; i < Commond.Instance.model.weapens.Length; i++)
            {
                WeaponButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "WeaponButton", weaponButtonMon).GetComponent<WeaponButton>();
                demo.weapenNameText.text = Commond.Instance.model.weaponDefines[i]._name;
                demo.mainText.text = "攻击力：+" + Commond.Instance.model.weaponDefines[i]._mainNum.ToString();
                demo.weaponShowText.text = Commond.Instance.model.weaponDefines[i]._showWord;
                demo.weapenId = i;
                weaponButtons.Add(demo);
            }
        }
        isMap = false;
        panels[1].transform.position = transform.position;
        int myCount = 0;
        // Each opening shows only the owned weapons with their counts and hides the rest.
        for (int i = 0; i < Commond.Instance.model.weapens.Length; i++)
        {
            GameObject demo = weaponButtonMon.GetChild(i).gameObject;
            if (Commond.Instance.model.weapens[i] > 0)
            {
                demo.SetActive(true);
                myCount++;
                WeaponButton gameDemo = demo.GetComponent<WeaponButton>();
                if (gameDemo != null)
                {
                    gameDemo.countText.text = "X" + Commond.Instance.model.weapens[i].ToString();
                }
            }
            else
            {
                demo.SetActive(false);
            }
        }
        // The marker sits 100 scaled units to the right of the equipped weapon's button, or off
        // screen when nothing is equipped or nothing is owned.
        if (myCount > 0)
        {
            if (Commond.Instance.model.myWeapon != null)
            {
                Transform demo = weaponButtonMon.GetChild(Commond.Instance.model.myWeapon._id);
                gouZi[0].SetParent(demo, false);
                gouZi[0].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
            }
            else
            {
                gouZi[0].localPosition = new Vector2(-3000, -3000);
            }
        }
        else
        {
            gouZi[0].localPosition = new Vector2(-3000, -3000);
        }
    }

    //点击弹出护具菜单
    public void OnArmButtonDown()
    {
        // Same one-time build and refresh as OnWeaponButtonDown. The armour's main value is shown
        // multiplied by 100 as a percentage.
        if (armButtonMon.childCount <= 0)//只用创建一次
        {
            for (int i = 0; i < Commond.Instance.model.arms.Length; i++)
            {
                ArmButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ArmButton", armButtonMon).GetComponent<ArmButton>();
                demo.armNameText.text = Commond.Instance.model.armDefines[i]._name;
                demo.mainText.text = "免伤：+" + (Commond.Instance.model.armDefines[i]._mainNum * 100).ToString() + "%";
                demo.armShowText.text = Commond.Instance.model.armDefines[i]._showWord;
                demo.armId = i;
            }
        }
        isMap = false;
        panels[2].transform.position = transform.position;
        int myCount = 0;
        for (int i = 0; i < Commond.Instance.model.arms.Length; i++)
        {
            GameObject demo = armButtonMon.GetChild(i).gameObject;
            if (Commond.Instance.model.arms[i] > 0)
            {
                demo.SetActive(true);
                myCount++;
                ArmButton gameDemo = demo.GetComponent<ArmButton>();
                if (gameDemo != null)
                {
                    gameDemo.countText.text = "X" + Commond.Instance.model.arms[i].ToString();
                }
            }
            else
            {
                demo.SetActive(false);
            }
        }
        if (myCount > 0)
        {
            if (Commond.Instance.model.myArm != null)
            {
                Transform demo = armButtonMon.GetChild(Commond.Instance.model.myArm._id);
                gouZi[1].SetParent(demo, false);
                gouZi[1].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
            }
            else
            {
                gouZi[1].localPosition = new Vector2(-3000, -3000);
            }
        }
        else
        {
            gouZi[1].localPosition = new Vector2(-3000, -3000);
        }
    }

    //点击弹出技能菜单
    public void OnSkillButtonDown()
    {
        // Skills are stored as booleans, so entries are shown or hidden without counts.
        if (skillButtonMon.childCount <= 0)//只用创建一次
        {
            for (int i = 0; i < Commond.Instance.model.skills.Length; i++)
            {
                SkillButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "SkillButton", skillButtonMon).GetComponent<SkillButton>();
                demo.armNameText.text = Commond.Instance.model.skillDefines[i]._name;
                demo.armShowText.text = Commond.Instance.model.skillDefines[i]._showWord;
                demo.skillId = i;
            }
        }
        isMap = false;
        panels[3].transform.position = transform.position;
        int myCount = 0;
        for (int i = 0; i < Commond.Instance.model.skills.Length; i++)
        {
            GameObject demo = skillButtonMon.GetChild(i).gameObject;
            if (Commond.Instance.model.skills[i])
            {
                demo.SetActive(true);
                myCount++;
            }
            else
            {
                demo.SetActive(false);
            }
        }
        if (myCount > 0)
        {
            if (Commond.Instance.model.mySkill != null)
            {
                Transform demo = skillButtonMon.GetChild(Commond.Instance.model.mySkill._id);
                gouZi[2].SetParent(demo, false);
                gouZi[2].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
            }
            else
            {
                gouZi[2].localPosition = new Vector2(-3000, -3000);
            }
        }
        else
        {
            gouZi[2].localPosition = new Vector2(-3000, -3000);
        }
    }

    //点击弹出道具菜单
    public void OnToolButtonDown()
    {
        // Tool list with counts. Use_Tool relies on these children being in id order.
        if (toolButtonMon.childCount <= 0)//只用创建一次
        {
            for (int i = 0; i < Commond.Instance.model.tools.Length; i++)
            {
                ToolButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ToolButton", toolButtonMon).GetComponent<ToolButton>();
                demo.armNameText.text = Commond.Instance.model.toolDefines[i]._name;
                demo.armShowText.text = Commond.Instance.model.toolDefines[i]._showWord;
                demo.toolId = i;
            }
        }
        isMap = false;
        panels[4].transform.position = transform.position;
        int myCount = 0;
        for (int i = 0; i < Commond.Instance.model.tools.Length; i++)
        {
            GameObject demo = toolButtonMon.GetChild(i).gameObject;
            if (Commond.Instance.model.tools[i] > 0)
            {
                demo.SetActive(true);
                myCount++;
                ToolButton gameDemo = demo.GetComponent<ToolButton>();
                if (gameDemo != null)
                {
                    gameDemo.countText.text = "X" + Commond.Instance.model.tools[i].ToString();
                }
            }
            else
            {
                demo.SetActive(false);
            }
        }
        if (myCount > 0)
        {
            if (Commond.Instance.model.myTool != null)
            {
                Transform demo = toolButtonMon.GetChild(Commond.Instance.model.myTool._id);
                gouZi[3].SetParent(demo, false);
                gouZi[3].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
            }
            else
            {
                gouZi[3].localPosition = new Vector2(-3000, -3000);
            }
        }
        else
        {
            gouZi[3].localPosition = new Vector2(-3000, -3000);
        }
    }

    //选择武器
    public void ChoseWeapon(OnWeaponButtonDownEvent e)
    {
        // Equipping changes stats, so the power label and the HP maximum are refreshed. ChoseSkill
        // and ChoseTool only move their marker, because GetWholeDefine does not read them.
        Commond.Instance.model.myWeapon = Commond.Instance.model.weaponDefines[e._weaponButton.weapenId];
        gouZi[0].SetParent(e._weaponButton.transform, false);
        gouZi[0].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
        SetPlayButtonPower();
        ShowBloodBar();
    }
    //选择护甲
    public void ChoseArm(OnArmButtonDownEvent e)
    {
        Commond.Instance.model.myArm = Commond.Instance.model.armDefines[e._whichArm.armId];
        gouZi[1].SetParent(e._whichArm.transform, false);
        gouZi[1].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
        SetPlayButtonPower();
        ShowBloodBar();
    }
    //选择技能
    public void ChoseSkill(OnSkillButtonDownEvent e)
    {
        Commond.Instance.model.mySkill = Commond.Instance.model.skillDefines[e._skillButton.skillId];
        gouZi[2].SetParent(e._skillButton.transform, false);
        gouZi[2].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
    }
    //选择道具
    public void ChoseTool(OnToolButtonDownEvent e)
    {
        Commond.Instance.model.myTool = Commond.Instance.model.toolDefines[e._toolButton.toolId];
        gouZi[3].SetParent(e._toolButton.transform, false);
        gouZi[3].localPosition = new Vector2(100f * Tool.screenFixed(), 0);
    }

    //隐藏装备
    public void HideWeaponPanel()
    {
        isMap = true;
        panels[1].transform.position = new Vector2(-3000, -3000);
    }
    public void HideArmPanel()
    {
        isMap = true;
        panels[2].transform.position = new Vector2(-3000, -3000);
    }

    public void HideSkillPanel()
    {
        isMap = true;
        panels[3].transform.position = new Vector2(-3000, -3000);
    }

    public void HideToolPanel()
    {
        isMap = true;
        panels[4].transform.position = new Vector2(-3000, -3000);
    }


    //有旧地图跳转
    public void GoToMap(OnMapButtonDownEvent e)
    {
        // This only shows a preview: the target's two weapons, two armours and skill whichMap + 1,
        // along with the stock of tool 29. The jump itself waits for jumpMapButtonDown.
        jumpMap = e.whichMap;
        panels[16].transform.position = transform.position;
        jumpTexts[0].text = "传送至-<" + mapNames[e.whichMap] + ">";
        EquipDefine weaponDemo1 = Commond.Instance.model.weaponDefines[e.whichMap * 2];
        EquipDefine weaponDemo2 = Commond.Instance.model.weaponDefines[e.whichMap * 2 + 1];
        ArmDefine armDemo1 = Commond.Instance.model.armDefines[e.whichMap * 2];
        ArmDefine armDemo2 = Commond.Instance.model.armDefines[e.whichMap * 2 + 1];
        SkillDefine skillDemo = Commond.Instance.model.skillDefines[e.whichMap + 1];
        jumpTexts[1].text = weaponDemo1._name;
        jumpTexts[2].text = "攻击力+" + weaponDemo1._mainNum.ToString();
        jumpTexts[3].text = weaponDemo1._showWord;
        jumpTexts[4].text = weaponDemo2._name;
        jumpTexts[5].text = "攻击力+" + weaponDemo2._mainNum.ToString();
        jumpTexts[6].text = weaponDemo2._showWord;
        jumpTexts[7].text = armDemo1._name;
        jumpTexts[8].text = "免伤+" + armDemo1._mainNum.ToString();
        jumpTexts[9].text = armDemo1._showWord;
        jumpTexts[10].text = armDemo2._name;
        jumpTexts[11].text = "免伤+" + armDemo2._mainNum.ToString();
        jumpTexts[12].text = armDemo2._showWord;
        jumpTexts[13].text = skillDemo._name;
        jumpTexts[14].text = skillDemo._showWord;
        jumpTexts[15].text = "消耗1张'奇怪的地图'进行传送" + " " + "当前'奇怪的地图'X" + Commond.Instance.model.tools[29].ToString();
        // Maps beyond maxMap can be previewed, but the jump button is hidden for them.
        if (Commond.Instance.model.maxMap < e.whichMap)
        {
            jumpButtonOnject.SetActive(false);
        }
        else
        {
            jumpButtonOnject.SetActive(true);
        }
    }
    //隐藏选择地图跳转界面
    public void HideMapPanelButtonDown()
    {
        panels[16].transform.position = new Vector2(-3000, -3000);
    }

    //选择跳转地图
    public void jumpMapButtonDown()
    {
        // Each jump costs one tool 29, and the jump is refused without one.
        if (Commond.Instance.model.tools[29] < 1)
        {
            showWordText.text += "\n没有道具'奇怪的地图',无法传送。";
            return;
        }
        TrueGotoMap(jumpMap);
        panels[16].transform.position = new Vector2(-3000, -3000);
    }

    //使用道具跳转地图
    public void TrueGotoMap(int whichMap)
    {
        // Indices outside 0 to 27 and maps beyond maxMap are rejected before anything changes.
        if (whichMap >= 28 || whichMap < 0)
        {
            Debug.Log("超出范围");
            return;
        }
        if (whichMap > Commond.Instance.model.maxMap)
        {
            showWordText.text += "\n地图等级过高，无法传送至该地图。";
            return;
        }
        if (Commond.Instance.model.nowMap >= 0 && Commond.Instance.model.nowMap < 28)
        {
            placeImg[Commond.Instance.model.nowMap].color = Color.white;
        }
        Commond.Instance.model.nowMap = whichMap;
        if (Commond.Instance.model.nowMap >= 0 && Commond.Instance.model.nowMap < 28)
        {
            placeImg[Commond.Instance.model.nowMap].color = Color.green;
        }
        // The new map is built, and saved, before the item is taken; mapAction is then set to 3.
        BuildMap();
        Commond.Instance.model.tools[29]--;
        Commond.Instance.model.mapAction = 3;
    }



    //进入商店
    public void IntoShop(IntoShopEvent e)
    {
        // Shop buttons are created on every visit and returned to the pool by CloseShop.
        isMap = false;
        panels[9].transform.position = transform.position;
        //武器
        int weaponMin = Commond.Instance.model.nowMap * 2 - 4;
        // Weapons and armours offered run from max(0, nowMap × 2 − 4) to nowMap × 2. For example,
        // map 5 offers indices 6 to 10 (five of each), while map 0 offers only index 0.
        if (weaponMin < 0)
        {
            weaponMin = 0;
        }
        int weaponBucha = Commond.Instance.model.nowMap * 2 + 1 - weaponMin;
        for (int i = 0; i < weaponBucha; i++)
        {
            ShopThingButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopTingButton", shopBuyMon).GetComponent<ShopThingButton>();
            if (demo != null)
            {
                EquipDefine demoWeapon = Commond.Instance.model.weaponDefines[weaponMin + i];
                demo.whichKindThing = 0;
                int count = 1;
                demo.count = count;
                demo.whichobject = weaponMin + i;
                demo.thingNameText.text = demoWeapon._name;
                demo.thingWordText.text = "攻击力+" + demoWeapon._mainNum.ToString() + " " + demoWeapon._showWord;
                demo.thingCountText.text = "X" + count.ToString();
                // Buy price is index × 40 + 80 copper, so index 8 costs 400. Each equipment offer
                // holds one in stock.
                demo.cost = demo.whichobject * 40 + 80;
                demo.costText.text = demo.cost.ToString() + "铜";
            }
        }
        //护具
        for (int i = 0; i < weaponBucha; i++)
        {
            ShopThingButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopTingButton", shopBuyMon).GetComponent<ShopThingButton>();
            if (demo != null)
            {
                ArmDefine demoWeapon = Commond.Instance.model.armDefines[weaponMin + i];
                demo.whichKindThing = 1;
                int count = 1;
                demo.count = count;
                demo.whichobject = weaponMin + i;
                demo.thingNameText.text = demoWeapon._name;
                demo.thingWordText.text = "免伤+" + demoWeapon._mainNum.ToString() + " " + demoWeapon._showWord;
                demo.thingCountText.text = "X" + count.ToString();
                demo.cost = demo.whichobject * 40 + 80;
                demo.costText.text = demo.cost.ToString() + "铜";
            }
        }
        //道具
        int whereThingMin = Commond.Instance.model.nowMap - 2;
        // Food offers cover indices max(0, nowMap − 2) to nowMap, each with 1 to 3 in stock at
        // index × 30 + 30 copper.
        if (whereThingMin < 0)
        {
            whereThingMin = 0;
        }
        int whereThingMax = Commond.Instance.model.nowMap + 1;
        if (whereThingMax > 28)
        {
            whereThingMax = 28;
        }
        int shopThingCount = whereThingMax - whereThingMin;
        for (int i = 0; i < shopThingCount; i++)
        {
            ShopThingButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopTingButton", shopBuyMon).GetComponent<ShopThingButton>();
            if (demo != null)
            {
                ToolDefine demoThing = Commond.Instance.model.toolDefines[whereThingMin + i];
                demo.whichKindThing = 2;
                int count = Random.Range(1, 4);
                demo.count = count;
                demo.whichobject = whereThingMin + i;
                demo.thingNameText.text = demoThing._name;
                demo.thingWordText.text = demoThing._showWord;
                demo.thingCountText.text = "X" + count.ToString();
                demo.cost = demo.whichobject * 30 + 30;
                demo.costText.text = demo.cost.ToString() + "铜";
            }
        }
        //自己背包里的东西，便于出售
        if (Commond.Instance.model.weapens != null && Commond.Instance.model.arms.Length > 0)
        {
            // Sell list: owned count minus one copy when that item is equipped, so the equipped
            // copy can never be sold here. Sale price is index × 10 + 20 copper.
            for (int i = 0; i < Commond.Instance.model.weapens.Length; i++)
            {
                if (Commond.Instance.model.weapens[i] > 0)
                {
                    int count = Commond.Instance.model.weapens[i];
                    if (Commond.Instance.model.myWeapon != null && Commond.Instance.model.myWeapon._id == i)
                    {
                        count--;
                    }
                    if (count > 0)
                    {
                        ShopThingSellButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopSellTingButton", shopSellMon).GetComponent<ShopThingSellButton>();
                        if (demo != null)
                        {
                            demo.whichKindThing = 0;
                            demo.count = count;
                            demo.whichobject = i;
                            demo.thingNameText.text = Commond.Instance.model.weaponDefines[i]._name;
                            demo.thingWordText.text = "攻击力+" + Commond.Instance.model.weaponDefines[i]._mainNum.ToString() + Commond.Instance.model.weaponDefines[i]._showWord;
                            demo.thingCountText.text = "X" + demo.count.ToString();
                            demo.cost = demo.whichobject * 10 + 20;
                            demo.costText.text = demo.cost.ToString() + "铜";
                        }
                    }
                }
            }
        }
        if (Commond.Instance.model.arms != null && Commond.Instance.model.arms.Length > 0)
        {
            for (int i = 0; i < Commond.Instance.model.arms.Length; i++)
            {
                if (Commond.Instance.model.arms[i] > 0)
                {
                    int count = Commond.Instance.model.arms[i];
                    if (Commond.Instance.model.myArm != null && Commond.Instance.model.myArm._id == i)
                    {
                        count--;
                    }
                    if (count > 0)
                    {
                        ShopThingSellButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopSellTingButton", shopSellMon).GetComponent<ShopThingSellButton>();
                        if (demo != null)
                        {
                            demo.whichKindThing = 1;
                            demo.count = count;
                            demo.whichobject = i;
                            demo.thingNameText.text = Commond.Instance.model.armDefines[i]._name;
                            demo.thingWordText.text = "免伤+" + Commond.Instance.model.armDefines[i]._mainNum.ToString() + Commond.Instance.model.armDefines[i]._showWord;
                            demo.thingCountText.text = "X" + demo.count.ToString();
                            demo.cost = demo.whichobject * 10 + 20;
                            demo.costText.text = demo.cost.ToString() + "铜";
                        }
                    }
                }
            }
        }
        if (Commond.Instance.model.tools != null && Commond.Instance.model.tools.Length > 0)
        {
            //试炼之书无法出售
            for (int i = 0; i < 30; i++)
            {
                // Tools 0 to 29 can be sold. Tool 29 sells for a flat 50, and the rest for index ×
                // 10 + 10.
                if (Commond.Instance.model.tools[i] > 0)
                {
                    int count = Commond.Instance.model.tools[i];
                    if (Commond.Instance.model.myTool != null && Commond.Instance.model.myTool._id == i)
                    {
                        count--;
                    }
                    if (count > 0)
                    {
                        ShopThingSellButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ShopSellTingButton", shopSellMon).GetComponent<ShopThingSellButton>();
                        if (demo != null)
                        {
                            demo.whichKindThing = 2;
                            demo.count = count;
                            demo.whichobject = i;
                            demo.thingNameText.text = Commond.Instance.model.toolDefines[i]._name;
                            demo.thingWordText.text = Commond.Instance.model.toolDefines[i]._showWord;
                            demo.thingCountText.text = "X" + demo.count.ToString();
                            if (i == 29)
                            {
                                demo.cost = 50;
                            }
                            else
                            {
                                demo.cost = demo.whichobject * 10 + 10;
                            }
                            demo.costText.text = demo.cost.ToString() + "铜";
                        }
                    }
                }
            }
        }
    }
    //按下购买按钮
    public void ShopThingButtonDown(OnShopThingButtonDownEvent e)
    {
        // With too little money, a notice pops up at the centre of the shop panel and nothing is
        // bought.
        if (Commond.Instance.model.money < e._shopThingButton.cost)
        {
            Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "NowMoneyShow", panels[9]).transform.localPosition = Vector2.zero;
            return;
        }
        else
        {
            Commond.Instance.model.money -= e._shopThingButton.cost;
            moneyText.text = Commond.Instance.model.money.ToString();
        }
        // whichKindThing 0 means weapon, 1 armour, and anything else tool. The sell buttons use
        // the same coding.
        if (e._shopThingButton.whichKindThing == 0)
        {
            Commond.Instance.model.weapens[e._shopThingButton.whichobject]++;
        }
        else if (e._shopThingButton.whichKindThing == 1)
        {
            Commond.Instance.model.arms[e._shopThingButton.whichobject]++;
        }
        else
        {
            Commond.Instance.model.tools[e._shopThingButton.whichobject]++;
        }
        // Each offer has a stock, and its button goes back to the pool when the stock runs out.
        e._shopThingButton.count--;
        if (e._shopThingButton.count <= 0)
        {
            Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._shopThingButton.gameObject, false);
        }
        else
        {
            e._shopThingButton.thingCountText.text = "X" + e._shopThingButton.count.ToString();
        }
    }

    //关闭商店
    public void CloseShop()
    {
        // Only active children are pooled. The backwards loop keeps indices valid if pooling moves
        // a child out.
        if (shopSellMon.childCount > 0)
        {
            for (int i = shopSellMon.childCount - 1; i >= 0; i--)
            {
                Transform demo = shopSellMon.GetChild(i);
                if (demo.gameObject.activeSelf)
                {
                    Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, demo.gameObject, false);
                }
            }
        }
        if (shopBuyMon.childCount > 0)
        {
            for (int i = shopBuyMon.childCount - 1; i >= 0; i--)
            {
                Transform demo = shopBuyMon.GetChild(i);
                if (demo.gameObject.activeSelf)
                {
                    Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, demo.gameObject, false);
                }
            }
        }
        isMap = true;
        panels[9].transform.position = new Vector2(-3000, -3000);
    }
    //出售
    public void ShopThingSellButtonDown(OnShopThingSellButtonDownEvent e)
    {
        // There is no check here: the sell button's count was limited when the shop opened, and
        // that limit keeps the equipped copy out of reach.
        Commond.Instance.model.money += e._shopSellThingButton.cost;
        moneyText.text = Commond.Instance.model.money.ToString();
        if (e._shopSellThingButton.whichKindThing == 0)
        {
            Commond.Instance.model.weapens[e._shopSellThingButton.whichobject]--;
        }
        else if (e._shopSellThingButton.whichKindThing == 1)
        {
            Commond.Instance.model.arms[e._shopSellThingButton.whichobject]--;
        }
        else
        {
            Commond.Instance.model.tools[e._shopSellThingButton.whichobject]--;
        }
        e._shopSellThingButton.count--;
        if (e._shopSellThingButton.count <= 0)
        {
            Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._shopSellThingButton.gameObject, false);
        }
        else
        {
            e._shopSellThingButton.thingCountText.text = "X" + e._shopSellThingButton.count.ToString();
        }
    }

    //进入金币商店
    public void IntoGold(IntoGoldEvent e)
    {
        isMap = false;
        panels[10].transform.position = transform.position;
        // Skills offered run from max(1, nowMap − 2) to nowMap, so skill 0 is never for sale.
        int whereThingMin = Commond.Instance.model.nowMap - 2;
        if (whereThingMin < 1)
        {
            whereThingMin = 1;
        }
        int whereThingMax = Commond.Instance.model.nowMap + 1;
        if (whereThingMax > 28)
        {
            whereThingMax = 28;
        }
        int shopThingCount = whereThingMax - whereThingMin;
        for (int i = 0; i < shopThingCount; i++)
        {
            GoldThingButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "GoldThingButton", skillSellMon).GetComponent<GoldThingButton>();
            if (demo != null)
            {
                SkillDefine demoSkill = Commond.Instance.model.skillDefines[whereThingMin + i];
                demo.whichSkill = whereThingMin + i;
                demo.thingNameText.text = demoSkill._name;
                demo.thingWordText.text = demoSkill._showWord;
                // Price by groups of four: type = (index − 1) / 4 + 1. Skills 1 to 4 cost 2 gold,
                // 5 to 8 cost 4, and the price doubles up to 64 for 21 to 24; any other type takes
                // the default 1. For example, skill 10 gives 9 / 4 + 1 = 3, so it costs 8 gold.
                int type = (demo.whichSkill - 1) / 4 + 1;
                int cost = 1;
                switch (type)
                {
                    default:
                        cost = 1;
                        break;
                    case 1:
                        cost = 2;
                        break;
                    case 2:
                        cost = 4;
                        break;
                    case 3:
                        cost = 8;
                        break;
                    case 4:
                        cost = 16;
                        break;
                    case 5:
                        cost = 32;
                        break;
                    case 6:
                        cost = 64;
                        break;
                }
                demo.cost = cost;
                demo.costText.text = cost.ToString() + "金";
            }
        }
    }
    //按下购买按钮
    public void SkillThingButtonDown(OnGoldThingButtonDownEvent e)
    {
        // Each skill is sold once: its button goes straight back to the pool after a purchase.
        if (Commond.Instance.model.gold < e._goldThingButton.cost)
        {
            showWordText.text += "\n金币不足，无法购买。";
            return;
        }
        else
        {
            Commond.Instance.model.gold -= e._goldThingButton.cost;
            goldText.text = Commond.Instance.model.gold.ToString();
        }
        Commond.Instance.model.skills[e._goldThingButton.whichSkill] = true;
        Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, e._goldThingButton.gameObject, false);
    }
    //关闭商店
    public void CloseGold()
    {
        if (skillSellMon.childCount > 0)
        {
            for (int i = skillSellMon.childCount - 1; i >= 0; i--)
            {
                Transform demo = skillSellMon.GetChild(i);
                if (demo.gameObject.activeSelf)
                {
                    Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, demo.gameObject, false);
                }
            }
        }
        isMap = true;
        panels[10].transform.position = new Vector2(-3000, -3000);
    }
    //陷阱
    public void IntoXianJing(OnXianJing e)
    {
        // A trap costs 10% of playerMaxHp, truncated, so a maximum of 500 loses 50. Dropping to
        // zero or below goes through OnPlayerDead, which opens the revive panel at 1 HP.
        int hurt = (int)(playerMaxHp * 0.1f);
        playerBattleUseHp -= hurt;
        showWordText.text += "\n你走进了陷阱，损失" + hurt.ToString() + "点HP";
        GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", transform);
        demo.transform.position = playerTrans.position + new Vector3(Random.Range(-100, 100), 75, 0);
        Text demoText = demo.GetComponent<Text>();
        if (demoText != null)
        {
            demoText.text = "-" + hurt.ToString();
        }
        if (playerBattleUseHp <= 0)
        {
            OnPlayerDead();
        }
        ShowBloodBar();
    }
    //随机事件
    public void IntoSuiJi(OnSuiJiEvent e)
    {
        // Opens a DuBoPanel at the centre of this panel, without changing isMap.
        Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "DuBoPanel", transform).transform.localPosition = Vector2.zero;
    }
    //泉水
    public void InQuanShui(IntoQuanShui e)
    {
        // A spring heals 55% of playerMaxHp, clamped to the maximum.
        int hurt = (int)(playerMaxHp * 0.55f);
        playerBattleUseHp += hurt;
        if (playerBattleUseHp > playerMaxHp)
        {
            playerBattleUseHp = playerMaxHp;
        }
        showWordText.text += "\n你喝下泉水，一道光芒照在你身上，回复" + hurt.ToString() + "点HP";
        ShowBloodBar();
    }
    //赌博事件
    public void DuBoJi(DuBoJiEvent e)
    {
        // Prize 0 gives 128 gold, prizes 1 to 6 give 2, 4, 8, 16, 32 and 64 gold, and prizes 7 to
        // 21 give whichJiangLi × 7 copper (10 gives 70). Anything else gives nothing.
        switch (e.whichJiangLi)
        {
            case 0:
                Commond.Instance.model.gold += 128;
                showWordText.text += "\n恭喜你获得" + "特等奖" + "，奖励" + "<color=#0000ff>" + "128" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 1:
                Commond.Instance.model.gold += 2;
                showWordText.text += "\n恭喜你获得" + "六等奖" + "，奖励" + "<color=#0000ff>" + "2" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 2:
                Commond.Instance.model.gold += 4;
                showWordText.text += "\n恭喜你获得" + "五等奖" + "，奖励" + "<color=#0000ff>" + "4" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 3:
                Commond.Instance.model.gold += 8;
                showWordText.text += "\n恭喜你获得" + "四等奖" + "，奖励" + "<color=#0000ff>" + "8" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 4:
                Commond.Instance.model.gold += 16;
                showWordText.text += "\n恭喜你获得" + "三等奖" + "，奖励" + "<color=#0000ff>" + "16" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 5:
                Commond.Instance.model.gold += 32;
                showWordText.text += "\n恭喜你获得" + "二等奖" + "，奖励" + "<color=#0000ff>" + "32" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            case 6:
                Commond.Instance.model.gold += 64;
                showWordText.text += "\n恭喜你获得" + "一等奖" + "，奖励" + "<color=#0000ff>" + "64" + "枚金币" + "</color>";
                goldText.text = Commond.Instance.model.gold.ToString();
                break;
            default:
                if (e.whichJiangLi > 6 && e.whichJiangLi < 22)
                {
                    int type = e.whichJiangLi * 7;
                    Commond.Instance.model.money += type;
                    showWordText.text += "\n恭喜你获得" + "安慰奖" + "，奖励" + "<color=#0000ff>" + type.ToString() + "枚铜币" + "</color>";
                    moneyText.text = Commond.Instance.model.money.ToString();
                }
                break;
        }
        goldText.text = Commond.Instance.model.gold.ToString();
    }
    //登塔事件
    public void IntoDengTa(OnDengTaButtonEvent e)
    {
        // Hides the map overlay until the next BuildMap turns it on again.
        if (miWu != null)
        {
            miWu.SetActive(false);
        }
    }
    //增益BUFF事件
    public void IntoZhuFu(IntoZhuFuEvent e)
    {
        // Random.Range(0, 8) returns 0 to 7, and 0 lands in the default, so each of the eight
        // buffs has a 1 in 8 chance.
        int whichFu = Random.Range(0, 8);
        switch (whichFu)
        {
            case 1:
                Commond.Instance.model.zhufu_ATK = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之力" + "</color>" + "，本地图中攻击力增加20%，持续5回合。";
                break;
            case 2:
                Commond.Instance.model.zhufu_Blood = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之心" + "</color>" + "，本地图中血量上限增加20%，持续5回合。";
                break;
            case 3:
                Commond.Instance.model.zhufu_True = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之眼" + "</color>" + "，本地图中真实伤害增加" + (Commond.Instance.model.playerlevel + 2).ToString() + "点，持续5回合。";
                break;
            case 4:
                Commond.Instance.model.zhufu_CritAdd = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之怒" + "</color>" + "，本地图中暴击伤害增加60%，持续5回合。";
                break;
            case 5:
                Commond.Instance.model.zhufu_CritRate = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之怨" + "</color>" + "，本地图中暴击几率增加18%，持续5回合。";
                break;
            case 6:
                Commond.Instance.model.zhufu_Def = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之耐" + "</color>" + "，本地图中免伤增加15%，持续5回合。";
                break;
            case 7:
                Commond.Instance.model.zhufu_Dodge = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之速" + "</color>" + "，本地图中闪避几率增加15%，持续5回合。";
                break;
            default:
                Commond.Instance.model.zhufu_Double = true;
                showWordText.text += "\n你获得了增益BUFF" + "<color=#0000ff>" + "神之奥" + "</color>" + "，本地图中连击几率增加15%，持续5回合。";
                break;

        }
        // Buff flags accumulate until SetUpZhuFu runs, while each new buff resets the counter to
        // 5. Stats and the bar are refreshed because GetWholeDefine reads the flags.
        Commond.Instance.model.zhufuCount = 5;
        SetPlayButtonPower();
        ShowBloodBar();
    }
    //消耗祝福
    public void CostZhuFu()
    {
        // Called at every battle end. A count of 5 lasts five battles; at 0, SetUpZhuFu runs and
        // the power label is refreshed. While the count is already 0, that call repeats at every
        // battle end.
        if (Commond.Instance.model.zhufuCount > 0)
        {
            Commond.Instance.model.zhufuCount--;
        }
        if (Commond.Instance.model.zhufuCount <= 0)
        {
            Commond.Instance.model.SetUpZhuFu();
            SetPlayButtonPower();
        }
    }


    //打开设置面板
    public void OpenConfigPanel()
    {
        isMap = false;
        panels[7].transform.position = transform.position;
    }
    public void CloseConfigPanel()
    {
        isMap = true;
        panels[7].transform.position = new Vector2(-3000, -3000);
    }
    public void ChangeBGMVoice()
    {
        AudioSourceMagager.Instance.ChangeBGMVoice(bgmSlider.value);
    }
    public void ChangeClickSoundVoice()
    {
        AudioSourceMagager.Instance.ChangeClickVoice(clickSoundSlider.value);
    }
    public void LeaveGameButtonDown()
    {
        // Carried HP lives on this panel during play, so it is copied into the model before saving
        // and quitting.
        Commond.Instance.model.playerUseHp = playerBattleUseHp;
        Commond.Instance.model.SaveData();
        Application.Quit();
    }
    public void BackToManuButtonDown()
    {
        // Same save as LeaveGameButtonDown. The map marker is reset to white before the switch to
        // the menu scene.
        Commond.Instance.model.playerUseHp = playerBattleUseHp;
        CloseConfigPanel();
        Commond.Instance.model.SaveData();
        placeImg[Commond.Instance.model.nowMap].color = Color.white;
        mUIManager.ChangeSceneState(new ManuSceneState(mUIManager), 1);
    }

    //挑战
    public void OpenTaskPanel()
    {
        // Old entries are pooled and the list is rebuilt, one entry per boss and per monster type,
        // with the container moved back to y = 0.
        if (taskMon.childCount > 0)
        {
            for (int i = taskMon.childCount - 1; i >= 0; i--)
            {
                Commond.Instance.PushGameObjectToFactory(FactoryType.UIFactory, taskMon.GetChild(i).gameObject, false);
            }
        }
        isMap = false;
        panels[5].transform.position = transform.position;
        taskMon.transform.position = new Vector2(taskMon.transform.position.x, 0);
        //BOSS
        for (int i = 0; i < Commond.Instance.model.bossKillnum.Length; i++)
        {
            ChengJiuButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ChengJiuButton", taskMon).GetComponent<ChengJiuButton>();
            if (demo != null)
            {
                // Claimed entries are hidden. Boss entries need 2 kills and pay index / 10 + 1
                // gold, so boss 15 pays 2. Monster entries need 5 kills and pay (index / 5 + 1) ×
                // 7 copper, so monster 12 pays 21. GetTask pays by the same formulas.
                if (Commond.Instance.model.isBossGet[i] == true)
                {
                    demo.HideBack();
                }
                else
                {
                    demo.isBoss = true;
                    demo._taskNameText.text = "击杀 " + Commond.Instance.model.bossDefines[i].unitName + "2次";
                    int killCount = Commond.Instance.model.bossKillnum[i];
                    demo._taskCountText.text = "(" + killCount.ToString() + "/2" + ")";
                    int reward = i / 10 + 1;
                    demo._taskGetText.text = "奖励:" + reward.ToString() + "金币";
                    demo.whichChengJiu = i;
                    if (killCount >= 2)
                    {
                        demo.ShowUpBoss();
                    }
                    else
                    {
                        demo.HideBack();
                    }
                }
            }

        }
        //小怪
        for (int i = 0; i < Commond.Instance.model.monsterKillnum.Length; i++)
        {
            ChengJiuButton demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "ChengJiuButton", taskMon).GetComponent<ChengJiuButton>();
            if (demo != null)
            {
                if (Commond.Instance.model.isMonsterGet[i] == true)
                {
                    demo.HideBack();
                }
                else
                {
                    demo.isBoss = false;
                    demo._taskNameText.text = "击杀 " + Commond.Instance.model.unitDefines[i].unitName + "5次";
                    int killCount = Commond.Instance.model.monsterKillnum[i];
                    demo._taskCountText.text = "(" + killCount.ToString() + "/5" + ")";
                    int reward = (i / 5 + 1) * 7;
                    demo._taskGetText.text = "奖励:" + reward.ToString() + "铜币";
                    demo.whichChengJiu = i;
                    if (killCount >= 5)
                    {
                        demo.ShowUp();
                    }
                    else
                    {
                        demo.HideBack();
                    }
                }
            }
        }
    }

    public void CloseTaskPanel()
    {
        isMap = true;
        panels[5].transform.position = new Vector2(-3000, -3000);
        // Resets the reminder colour that AddKillCount and AddBossKillCount set.
        taskButtonImage.color = Color.white;
    }

    //领取任务
    public void GetTask(OnTaskButtonDownEvent e)
    {
        // The entry is marked as claimed, so OpenTaskPanel hides it from then on.
        if (e.isBoss)
        {
            int reward = e.whichTask / 10 + 1;
            Commond.Instance.model.gold += reward;
            goldText.text = Commond.Instance.model.gold.ToString();
            Commond.Instance.model.isBossGet[e.whichTask] = true;
        }
        else
        {
            int reward = (e.whichTask / 5 + 1) * 7;
            Commond.Instance.model.money += reward;
            moneyText.text = Commond.Instance.model.money.ToString();
            Commond.Instance.model.isMonsterGet[e.whichTask] = true;
        }
    }

    //设置
    public void SetUp()
    {
        // Loads the saved model into the labels, the map marker and the carried HP, then builds a
        // fresh map. It must follow InitPanel, because BuildMap reads the mapNames filled there.
        if (Commond.Instance.model.nowMap > 27)
        {
            Commond.Instance.model.nowMap = 27;
        }
        stepText.text = Commond.Instance.model.setp.ToString();
        killText.text = Commond.Instance.model.totalMonsterKillnum.ToString() + "+" + Commond.Instance.model.totalBossKillnum.ToString();
        moneyText.text = Commond.Instance.model.money.ToString();
        goldText.text = Commond.Instance.model.gold.ToString();
        placeImg[Commond.Instance.model.nowMap].color = Color.green;
        playerBattleUseHp = Commond.Instance.model.playerUseHp;
        taskButtonImage.color = Color.white;
        SetPlayButtonPower();
        ShowBloodBar();
        BuildMap();
    }
    //挑战BOSS
    public void Challenge(UnitDefine unitDefine)
    {
        StartCoroutine(IntoChallengeIE(unitDefine));
    }

    public IEnumerator IntoChallengeIE(UnitDefine bossDefine)
    {

        // Challenge bosses are copied without the ±10% rolls used for map bosses. atk and Hp take
        // the difficulty and map factors, and def only difficulty. The copy is a new object, so
        // the fight never changes the bossDefines entry.
        UnitDefine demoBossDefine = new UnitDefine();
        float mutiHard = 1;
        if (PlayerPrefs.HasKey("IsHard"))
        {
            mutiHard = PlayerPrefs.GetFloat("IsHard");
        }
        float mutiMap = 1 + Commond.Instance.model.nowMap * Commond.Instance.model.nowMap / 2500f;
        demoBossDefine.atk = (int)(bossDefine.atk * mutiHard * mutiMap);
        demoBossDefine.def = bossDefine.def * mutiHard;
        demoBossDefine.critAdd = bossDefine.critAdd;
        demoBossDefine.critRate = bossDefine.critRate;
        demoBossDefine.dodge = bossDefine.dodge;
        demoBossDefine.doubleAttackRate = bossDefine.doubleAttackRate;
        demoBossDefine.unitName = bossDefine.unitName;
        demoBossDefine.skill = bossDefine.skill;
        demoBossDefine.Hp = (int)(bossDefine.Hp * mutiHard * mutiMap);
        demoBossDefine.trueDamage = bossDefine.trueDamage;
        demoBossDefine.unitID = bossDefine.unitID;
        // From here on, the setup matches IntoBossBattleIE: same panel, bars, skill wiring, start
        // hooks, 0.05 s pause and coin flip.
        canmove = false;
        isPlayerLianJi = false;
        isEnemyLianJi = false;
        isMap = false;
        panels[8].transform.position = transform.position;
        enemyNameText_battleBossPanel.text = demoBossDefine.unitName;
        enemyUnitDefine = demoBossDefine;
        enemyMaxHp = enemyUnitDefine.Hp;
        EnemeyBossBloodBar.sizeDelta = new Vector2(960, 100);
        enemySkill = SkillFactory.Create("Skill" + demoBossDefine.skill.ToString());
        playerBattleDefine = GetWholeDefine();
        playerMaxHp = playerBattleDefine.Hp;
        if (playerBattleDefine.Hp > playerBattleUseHp)
        {
            playerBattleDefine.Hp = playerBattleUseHp;
        }
        float playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
        playerBossBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
        if (Commond.Instance.model.mySkill != null)
        {
            playerSkill = SkillFactory.Create("Skill" + Commond.Instance.model.mySkill._id.ToString());
        }
        else
        {
            playerSkill = null;
        }
        if (playerSkill != null)
        {
            playerSkill.user = playerBattleDefine;
            playerSkill.enemy = enemyUnitDefine;
        }
        if (enemySkill != null)
        {
            enemySkill.user = enemyUnitDefine;
            enemySkill.enemy = playerBattleDefine;
        }
        yield return new WaitForSeconds(0.3f);
        if (playerSkill != null)
        {
            playerSkill.OnStartBattle(ref playerBattleDefine.Hp, ref playerMaxHp, () =>
            {
                playerHpRate = playerBattleDefine.Hp / (float)playerMaxHp;
                playerBossBloodBar.sizeDelta = new Vector2(400 * playerHpRate, 400);
            });
        }
        if (enemySkill != null)
        {
            enemySkill.OnStartBattle(ref enemyUnitDefine.Hp, ref enemyMaxHp, () =>
             {
                 float enemyHpRate = enemyUnitDefine.Hp / (float)enemyMaxHp;
                 EnemeyBossBloodBar.sizeDelta = new Vector2(960 * enemyHpRate, 100);
             });
        }
        yield return new WaitForSeconds(0.05f);
        ChoseStartBossAttack();
    }

    //打开复活面板
    public void OpenFuHuoPanel()
    {
        // Each defeat is counted, and OpenGameWinPanel lowers the final score by this count.
        Commond.Instance.model.rebornCount++;
        isMap = false;
        panels[13].transform.position = transform.position;
        rebornCountText.text = "当前战败次数：" + Commond.Instance.model.rebornCount.ToString();
    }
    //观看广告复活
    public void OnWatchGuangGaoButtonDown()
    {
        // Only the completed-view callback revives the player; the other two callbacks only log.
        AdController.adControllerInsta.ShowRewardBasedVideoAd(() =>
        {
            GuangGaoOver();
        }, () =>
        {
            Debug.Log("没看完");
        }, () =>
        {
            Debug.Log("没有看");
        });
    }
    public void OnNormalBornButtonDown()
    {
        isMap = true;
        panels[13].transform.position = new Vector2(-3000, -3000);
        // The plain revive calls the model's ResetAdd first and takes the full HP after it.
        // GuangGaoOver revives the same way without that call.
        Commond.Instance.model.ResetAdd();
        UnitDefine playDefine = GetWholeDefine();
        playerBattleDefine.Hp = playDefine.Hp;
        playerBattleUseHp = playDefine.Hp;
        SetPlayButtonPower();
        ShowBloodBar();
    }
    public void GuangGaoOver()
    {
        isMap = true;
        panels[13].transform.position = new Vector2(-3000, -3000);
        UnitDefine playDefine = GetWholeDefine();
        playerBattleDefine.Hp = playDefine.Hp;
        playerBattleUseHp = playDefine.Hp;
        SetPlayButtonPower();
        ShowBloodBar();
    }
    //失败返回
    public void DeadBackManuButtonDown()
    {
        isMap = true;
        // Deletes the saved run before returning to the menu.
        PlayerPrefs.DeleteKey("Data");
        panels[13].transform.position = new Vector2(-3000, -3000);
        Commond.Instance.model.playerUseHp = playerBattleUseHp;
        placeImg[Commond.Instance.model.nowMap].color = Color.white;
        mUIManager.ChangeSceneState(new ManuSceneState(mUIManager), 1);
    }
    //游戏胜利，计算评分
    public void OpenGameWinPanel()
    {
        isMap = false;
        panels[14].transform.position = transform.position;
        // The difficulty label comes from an exact float match on IsHard: 1.1 and 1 each have
        // their own label, and any other value or a missing key uses the third.
        if (PlayerPrefs.HasKey("IsHard"))
        {
            float hard = PlayerPrefs.GetFloat("IsHard");
            if (hard == 1.1f)
            {
                winTatalText.text = "通关（地狱模式）";
            }
            else if (hard == 1f)
            {
                winTatalText.text = "通关（困难模式）";
            }
            else
            {
                winTatalText.text = "通关（简单模式）";
            }
        }
        else
        {
            winTatalText.text = "通关（简单模式）";
        }
        //统计数据
        bool bossOne = false;
        bool bossTwo = false;
        bool bossThree = false;
        bool bossFour = false;
        int killCount = Commond.Instance.model.totalMonsterKillnum;
        int killBossCount = Commond.Instance.model.totalBossKillnum;
        int skillCount = 0;
        int stepCount = Commond.Instance.model.setp;
        // Score base: monster kills plus 3 per boss kill, then 15, 20, 25 and 30 for each of the
        // challenge bosses 28 to 31 beaten at least once.
        int valueCount = killCount + killBossCount * 3;
        for (int i = 0; i < Commond.Instance.model.skills.Length; i++)
        {
            if (Commond.Instance.model.skills[i] == true)
            {
                skillCount++;
            }
        }
        if (Commond.Instance.model.bossKillnum[28] > 0)
        {
            bossOne = true;
            valueCount += 15;
        }
        if (Commond.Instance.model.bossKillnum[29] > 0)
        {
            bossTwo = true;
            valueCount += 20;
        }
        if (Commond.Instance.model.bossKillnum[30] > 0)
        {
            bossThree = true;
            valueCount += 25;
        }
        if (Commond.Instance.model.bossKillnum[31] > 0)
        {
            bossFour = true;
            valueCount += 30;
        }
        string word = "你沿路一共击杀了" + killCount.ToString() + "只小怪，击败了" + killBossCount.ToString() + "个BOSS," + "学会了" + skillCount.ToString() + "个技能。";
        if (bossOne)
        {
            word += "你击败了 秩序守护者：卡加斯尔 ";
        }
        if (bossTwo)
        {
            word += "你击败了 位面守护者：迪木里巴 ";
        }
        if (bossThree)
        {
            word += "你击败了 时间守护者：厄农 ";
        }
        if (bossFour)
        {
            word += "你击败了 无限守护者：??? ";
        }
        winText.text = word;
        winStepText.text = "行动步数：" + stepCount.ToString();
        // Step multiplier: under 800 steps ×12, under 1000 ×6, under 1200 ×3, under 1400 ×1.75,
        // under 1600 ×1, under 1800 ×0.9, otherwise ×0.75.
        float stepRate;
        if (stepCount < 800)
        {
            stepRate = 12f;
        }
        else if (stepCount < 1000)
        {
            stepRate = 6f;
        }
        else if (stepCount < 1200)
        {
            stepRate = 3f;
        }
        else if (stepCount < 1400)
        {
            stepRate = 1.75f;
        }
        else if (stepCount < 1600)
        {
            stepRate = 1f;
        }
        else if (stepCount < 1800)
        {
            stepRate = 0.9f;
        }
        else
        {
            stepRate = 0.75f;
        }
        // Defeat multiplier (100 − defeats) / 50, never below 0. With no defeats the score
        // doubles, and at 100 or more defeats it drops to zero.
        float deathRate = (100 - Commond.Instance.model.rebornCount) / 50f;
        if (deathRate < 0)
        {
            deathRate = 0;
        }
        // For example, 300 kills and 28 boss kills give 384, and all four challenge bosses add 90
        // for 474. 900 steps give ×6, and 4 defeats give 1.92, so (int)(474 × 6 × 1.92) = 5460.
        valueCount = (int)(valueCount * stepRate * deathRate);
        winPingJiaText.text = valueCount.ToString() + "分";
    }

    //退出回到开始页面
    public void WinExit()
    {
        // Leaving the win screen deletes the saved run, as DeadBackManuButtonDown does.
        PlayerPrefs.DeleteKey("Data");
        panels[14].transform.position = new Vector2(-3000, -3000);
        placeImg[Commond.Instance.model.nowMap].color = Color.white;
        mUIManager.ChangeSceneState(new ManuSceneState(mUIManager), 1);
    }

    /// <summary>
    /// Hazard damage = nowMap × _addDamage + _baseDamage, and it applies only while no overlay is
    /// open. Example: map 6, add 5, base 20 → 50.
    /// </summary>
    public void DoDamagePosion(OnPosionEvent e)
    {
        if (isMap == false)
        {
            return;
        }
        // Damage applies only while carried HP is positive. Reaching zero goes through
        // OnPlayerDead, which opens the revive panel at 1 HP.
        if (playerBattleUseHp > 0)
        {
            int damage = Commond.Instance.model.nowMap * e._addDamage + e._baseDamage;
            playerBattleUseHp -= damage;
            showWordText.text += "\n你受到了" + e._showWord + "伤害，损失" + damage.ToString() + "点HP";
            GameObject demo = Commond.Instance.GetGameObjectResourceAndSetParent(FactoryType.UIFactory, "damageText", transform);
            demo.transform.position = playerTrans.position + new Vector3(Random.Range(-100, 100) * Tool.screenFixed(), 75 * Tool.screenFixed(), 0);
            Text demoText = demo.GetComponent<Text>();
            if (demoText != null)
            {
                demoText.text = "-" + damage.ToString();
            }
            if (playerBattleUseHp <= 0)
            {
                OnPlayerDead();
            }
            ShowBloodBar();
        }
    }
    //初次游戏弹出的窗口
    public void OpenNewPlayerPanel()
    {
        panels[15].transform.position = transform.position;
    }


    public void CloseNewPlayerPanel()
    {
        // An empty name keeps the panel open. Otherwise the name is stored and copied to all three
        // labels, and the tier-0 skill choice opens.
        if (namefield.text == "")
        {
            return;
        }
        PlayerPrefs.SetString("PlayerName", namefield.text);
        mapPlayerNameText.text = namefield.text;
        battlePlayerNameText.text = namefield.text;
        bossBattlePlayerNameText.text = namefield.text;
        panels[15].transform.position = new Vector2(-3000, -3000);
        OpenTelentPanel(0);
    }
    public void SetPlayerNameLoading()
    {
        // Copies the stored name to the map label and both battle labels.
        if (PlayerPrefs.GetString("PlayerName") != null)
        {
            mapPlayerNameText.text = PlayerPrefs.GetString("PlayerName");
            battlePlayerNameText.text = PlayerPrefs.GetString("PlayerName");
            bossBattlePlayerNameText.text = PlayerPrefs.GetString("PlayerName");
        }
    }

    public void addSpeedButtonDown()
    {
        // Toggles between 1× and 2× time, and any other timeScale goes back to 1. WaitForSeconds
        // runs on scaled time, as DOTween tweens do by default, so battle pacing and map slides
        // speed up together.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 2;
            jiasuText.text = "已加速";
        }
        else
        {
            Time.timeScale = 1.0f;
            jiasuText.text = "点此加速";
        }
    }
}
