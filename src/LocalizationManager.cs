/*
 * Holds UI strings per system language and resolves an enStringEnum key to text, falling back by
 * language. A private constructor builds one Chinese table. GetGameString creates the single
 * instance on first use and picks a table from Application.systemLanguage, trying English and then
 * Chinese when needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
    private LocalizationManager()
    {
        Dictionary<enStringEnum, string> gameString_zh = new Dictionary<enStringEnum, string>();
        // Rich-text color tags give each title character its own color in Text components that
        // have rich text enabled.
        gameString_zh.Add(enStringEnum.title, "<color=#de10c8>六</color> <color=#f5b805>色</color> <color=#039340>谜</color> <color=#2a1771>盘</color>");
        // The & and &1/&2 markers are stored as written; this class does no substitution.
        gameString_zh.Add(enStringEnum.selectLevelText, "当前可选择第&关及以前的关卡");
        gameString_zh.Add(enStringEnum.levelText, "第&关");
        gameString_zh.Add(enStringEnum.targetShapeText, "目标图形");
        gameString_zh.Add(enStringEnum.passLevelText, "恭喜过关");
        gameString_zh.Add(enStringEnum.yongshiText, "用时:");
        gameString_zh.Add(enStringEnum.nextLevelBtnText, "下一关");
        gameString_zh.Add(enStringEnum.backBtnText, "返 回");
        gameString_zh.Add(enStringEnum.tryAgainBtnText, "重新挑战");
        gameString_zh.Add(enStringEnum.resetLevelBtnText, "重置进度");
        gameString_zh.Add(enStringEnum.tiShiText, "提示");
        gameString_zh.Add(enStringEnum.getTiShiDesText, "完整观看一段15-30秒赞助商广告可获得本关提示，是否确认获取提示？");
        gameString_zh.Add(enStringEnum.confirmBtnText, "确  定");
        gameString_zh.Add(enStringEnum.cancelBtnText, "取  消");
        gameString_zh.Add(enStringEnum.noCompleteWatchText, "未完整观看赞助商广告，无法开启提示");
        gameString_zh.Add(enStringEnum.noVedioAdText, "无视频资源，请确手机保网络正常");
        gameString_zh.Add(enStringEnum.wanFaText, "玩法");
        gameString_zh.Add(enStringEnum.wanFaDesText, "玩法说明");
        gameString_zh.Add(enStringEnum.wanFaDesNum_1, "");
        gameString_zh.Add(enStringEnum.wanFaDesNum_2, "点击后");
        gameString_zh.Add(enStringEnum.tableInfoBtnText, "我懂了");
        gameString_zh.Add(enStringEnum.clickGridText, "点击格子");
        gameString_zh.Add(enStringEnum.clickCHangLayText, "点击可切换层");
        gameString_zh.Add(enStringEnum.TiShiDesText, "苦逼的程序员非常感谢您的支持，点击开始按钮即可开始关卡提示。");
        gameString_zh.Add(enStringEnum.StartBtnText, "开  始");
        gameString_zh.Add(enStringEnum.Cenggengshi, "第&层");
        gameString_zh.Add(enStringEnum.tipshow, "&1/&2\r\n点击停止");

        // One dictionary object is shared by all three Chinese keys, so a change made through any
        // of them shows in all.
        gameStrings.Add(SystemLanguage.Chinese, gameString_zh);
        gameStrings.Add(SystemLanguage.ChineseSimplified, gameString_zh);
        gameStrings.Add(SystemLanguage.ChineseTraditional, gameString_zh);

    }


    private static LocalizationManager localizationManagerInsta;
    public Dictionary<SystemLanguage, Dictionary<enStringEnum, string>> gameStrings = new Dictionary<SystemLanguage, Dictionary<enStringEnum, string>>();

    public static string GetGameString(enStringEnum stringEnum)
    {
        if (localizationManagerInsta == null)
        {
            localizationManagerInsta = new LocalizationManager();
        }
        SystemLanguage systemLanguage = Application.systemLanguage;

        // Switches to English when the language has no table or its table lacks the key, for
        // example French, or Chinese with a missing key.
        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage) || !localizationManagerInsta.gameStrings[systemLanguage].ContainsKey(stringEnum))
        {
            systemLanguage = SystemLanguage.English;
        }

        // The constructor registers no English table, so unless other code adds one this ends on
        // Chinese; French therefore gets the Chinese text.
        if (!localizationManagerInsta.gameStrings.ContainsKey(systemLanguage))
        {
            systemLanguage = SystemLanguage.Chinese;
        }


        // A key absent from the chosen table throws KeyNotFoundException, as with a Chinese system
        // and a key missing from the Chinese table.
        return localizationManagerInsta.gameStrings[systemLanguage][stringEnum];
    }
}
