/*
 * Holds one run's progress and the definition tables. Each new Model reads all six tables again
 * from Resources/Data CSV files through field initialisers. JsonUtility skips those tables because
 * they are [NonSerialized], and it writes the other serializable public fields as the save under
 * the PlayerPrefs key "Data".
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 游戏数据：本局进度与从 Data/*.csv 读取的定义表。存档为 PlayerPrefs 的 "Data"。
/// </summary>
public class Model
{
    /// <summary>
    /// Field initialisers run before the constructor body, so the tables already exist when it
    /// reads playerDefine.
    /// </summary>
    [NonSerialized] public UnitDefine[] unitDefines = LoadTable<UnitDefine>("Enemy");
    [NonSerialized] public UnitDefine[] bossDefines = LoadTable<UnitDefine>("Boss");
    [NonSerialized] public EquipDefine[] weaponDefines = LoadTable<EquipDefine>("Weapon");
    [NonSerialized] public ArmDefine[] armDefines = LoadTable<ArmDefine>("Arm");
    [NonSerialized] public SkillDefine[] skillDefines = LoadTable<SkillDefine>("Skill");
    [NonSerialized] public ToolDefine[] toolDefines = LoadTable<ToolDefine>("Tool");

    public UnitDefine playerDefine = new UnitDefine();
    public int playerlevel = 1;
    public int playerExp;
    public int playerUseHp;

    public int nowMap;
    public int maxMap;
    public int nowBoss = -1;
    public int mapAction;
    public int setp;
    public int money;
    public int gold;
    public int rebornCount;

    public int[] weapens = new int[56];
    public int[] arms = new int[56];
    public bool[] skills = new bool[51];
    public int[] tools = new int[34];
    public EquipDefine myWeapon;
    public ArmDefine myArm;
    public SkillDefine mySkill;
    public ToolDefine myTool;

    public int[] monsterKillnum = new int[112];
    public bool[] isMonsterGet = new bool[112];
    public int[] bossKillnum = new int[33];
    public bool[] isBossGet = new bool[33];
    public int totalMonsterKillnum;
    public int totalBossKillnum;

    //升级、技能与先祖赐福累计的加成
    public int addHp;
    public int addAtk;
    public float addDef;
    public float addCritRate;
    public float addCritAdd;
    public float addDoubleAttackRate;
    public float addDodge;
    public int addTrueDamage;

    //其中先祖赐福(Fury)给的部分
    public int furyHp;
    public int furyAtk;
    public float furyDef;
    public float furyCritRate;
    public float furyCritAdd;
    public float furyDoubleAttackRate;
    public float afuryDodge;
    public int furyTrueDamage;

    //本地图的祝福
    public int zhufuCount;
    public bool zhufu_ATK;
    public bool zhufu_Blood;
    public bool zhufu_True;
    public bool zhufu_CritAdd;
    public bool zhufu_CritRate;
    public bool zhufu_Def;
    public bool zhufu_Dodge;
    public bool zhufu_Double;

    public Model()
    {
        playerUseHp = playerDefine.Hp;
    }

    //按表头的字段名读取一张表
    private static T[] LoadTable<T>(string name) where T : new()
    {
        // Rows are split on '\n' and each one is trimmed, so CRLF files also parse; the first line
        // names the fields. For example, "atk,Hp" then "5,20" gives one item with atk 5 and Hp 20.
        string[] lines = Resources.Load<TextAsset>("Data/" + name).text.Trim().Split('\n');
        string[] header = lines[0].Trim().Split(',');
        T[] table = new T[lines.Length - 1];
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = lines[i].Trim().Split(',');
            T item = new T();
            for (int j = 0; j < header.Length; j++)
            {
                // Each header cell is looked up as a public field with exactly that name, and its
                // value is converted with invariant culture, so decimals use a point and no value
                // may contain a comma.
                FieldInfo field = typeof(T).GetField(header[j]);
                field.SetValue(item, Convert.ChangeType(values[j], field.FieldType, CultureInfo.InvariantCulture));
            }
            table[i - 1] = item;
        }
        return table;
    }

    public void SaveData()
    {
        PlayerPrefs.SetString("Data", JsonUtility.ToJson(this));
        // Save writes the PlayerPrefs changes to disk immediately.
        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        // Overwrites only fields present in the JSON, so the tables loaded by the constructor stay
        // in place.
        JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString("Data"), this);
    }

    //清除本地图的祝福
    public void SetUpZhuFu()
    {
        zhufu_ATK = false;
        zhufu_Blood = false;
        zhufu_True = false;
        zhufu_CritAdd = false;
        zhufu_CritRate = false;
        zhufu_Def = false;
        zhufu_Dodge = false;
        zhufu_Double = false;
    }

    //普通复活失去先祖赐福的加成
    public void ResetAdd()
    {
        // Subtracts only the fury share, so level and skill bonuses remain. For example, addAtk 30
        // with furyAtk 10 becomes 20 and furyAtk becomes 0, so a second call changes nothing.
        addHp -= furyHp;
        addAtk -= furyAtk;
        addDef -= furyDef;
        addCritRate -= furyCritRate;
        addCritAdd -= furyCritAdd;
        addDoubleAttackRate -= furyDoubleAttackRate;
        addDodge -= afuryDodge;
        addTrueDamage -= furyTrueDamage;
        furyHp = 0;
        furyAtk = 0;
        furyDef = 0;
        furyCritRate = 0;
        furyCritAdd = 0;
        furyDoubleAttackRate = 0;
        afuryDodge = 0;
        furyTrueDamage = 0;
    }
}
