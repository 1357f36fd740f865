/// <summary>
/// 广告与SDK回调
/// </summary>
public delegate void AdCallBack();

/// <summary>
/// GroMore is the only SDK type.
/// </summary>
public enum enSDKType
{
    GroMore,
}

public enum enAdType
{
    BannerAd,
    Rewarded,
}
