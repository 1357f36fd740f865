/*
 * Plain data records for equipment, arms, skills and tools, each with an id, a name and display
 * text. EquipDefine and ArmDefine also carry a main value plus _whichFushuxing and _fuNum;
 * ArmDefine stores its main value as a float.
 */
using UnityEngine;



public class EquipDefine
{
    public int _id;
    public string _name;
    public int _mainNum;
    public int _whichFushuxing;
    public string _showWord;
    public float _fuNum;

}
public class ArmDefine
{
    public int _id;
    public string _name;
    public float _mainNum;
    public int _whichFushuxing;
    public string _showWord;
    public float _fuNum;
}
public class SkillDefine
{
    public int _id;
    public string _name;
    public string _showWord;
}

public class ToolDefine
{
    public int _id;
    public string _name;
    public string _showWord;
}
