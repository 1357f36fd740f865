/// <summary>
/// LocalizationManager 中的文本键
/// </summary>
public enum enStringEnum
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering one
    /// changes the number of every later key.
    /// </summary>
    title,
    selectLevelText,
    levelText,
    targetShapeText,
    passLevelText,
    yongshiText,
    nextLevelBtnText,
    backBtnText,
    tryAgainBtnText,
    resetLevelBtnText,
    tiShiText,
    getTiShiDesText,
    confirmBtnText,
    cancelBtnText,
    noCompleteWatchText,
    noVedioAdText,
    wanFaText,
    wanFaDesText,
    wanFaDesNum_1,
    wanFaDesNum_2,
    tableInfoBtnText,
    clickGridText,
    clickCHangLayText,
    TiShiDesText,
    StartBtnText,
    Cenggengshi,
    tipshow,
}
