/*
 * Bridges C# to methods on the current Android activity. One persistent GameObject holds the
 * component, and Awake fetches the activity into static fields. Each request method then calls a
 * matching Java method. Requests that expect an answer first store their callbacks in fields; the
 * public parameterless handlers below invoke whatever callback is stored and do nothing when it is
 * null. Anti-addiction login sends a per-device identifier kept in PlayerPrefs, which
 * SwitchAccount replaces.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class AndroidAdController : MonoBehaviour
{

    /// <summary>
    /// Set only by GetAdController; every caller of that method shares this component.
    /// </summary>
    private static AndroidAdController csjAdControllerInsta;

    public AdCallBack doUserReward;
    public AdCallBack doNoUserReward;
    public AdCallBack doNoRewardVideoAd;
    /// <summary>
    /// Static and filled in Awake, so Java calls need an instance to have woken first.
    /// GetAdController ensures this, because AddComponent on a new active GameObject runs Awake
    /// immediately.
    /// </summary>
    private static AndroidJavaClass mJc;
    private static AndroidJavaObject mJo;
    private string appId;
    private string userIdentifierKey = "userIdentifierKey";
    private AdCallBack doAntiAddictionUIKitInitFail;
    private AdCallBack doAntiAddictionUIKitSuccess;
    private string clientID;

    public static AndroidAdController GetAdController()
    {

        if (csjAdControllerInsta == null)
        {
            GameObject controllerObject = new GameObject();
            controllerObject.name = "CSJAdController";
            // Kept across scene loads so the stored callbacks and the activity reference survive
            // scene changes.
            DontDestroyOnLoad(controllerObject);
            csjAdControllerInsta = controllerObject.AddComponent<AndroidAdController>();
        }

        return csjAdControllerInsta;
    }

    private void Awake()
    {
        // UnityPlayer.currentActivity is the running Android activity; each mJo.Call below targets
        // a method on it.
        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");

    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void AntiAddictionUIKitInit(string clientID, AdCallBack doAntiAddictionUIKitSuccess, AdCallBack doAntiAddictionUIKitInitFail)
    {
        // Kept so SwitchAccount can repeat the init with the same client id and callbacks.
        this.clientID = clientID;
        this.doAntiAddictionUIKitSuccess = doAntiAddictionUIKitSuccess;
        this.doAntiAddictionUIKitInitFail = doAntiAddictionUIKitInitFail;
        // The device id is stored once and reused, so later launches send the same identifier
        // until SwitchAccount stores a new one.
        if (!PlayerPrefs.HasKey(userIdentifierKey))
        {
            PlayerPrefs.SetString(userIdentifierKey, SystemInfo.deviceUniqueIdentifier);
            PlayerPrefs.Save();
        }
        string userIdentifier = PlayerPrefs.GetString(userIdentifierKey);
        // The result comes back through AntiAddictionUIKitLoginSuccess or
        // AntiAddictionUIKitInitFail, which run the callbacks stored above.
        mJo.Call("AntiAddictionUIKitInit", clientID, userIdentifier);

    }

    public void AntiAddictionUIKitlogout()
    {
        mJo.Call("AntiAddictionUIKitlogout");
    }


    public void InitSDK(string appId)
    {
        this.appId = appId;
        mJo.Call("InitSDK", appId);
    }

    public void InitAd(string adUnitId)
    {
        mJo.Call("InitAd", adUnitId);
    }


    public void ShowRewardVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVideoAd)
    {
        // Overwrites the callbacks from any earlier request, so the latest call decides what
        // DoRewardVerify, DoNotRewardVerify and DoNoRewardVideoAd run.
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVideoAd = doNoRewardVideoAd;
        mJo.Call("ShowRewardVideoAd");
    }

    public void ShowInteractionAd()
    {
        mJo.Call("ShowInteractionAd");
    }

    public void ShowFullScreenAd()
    {
        // The Java method name differs from the C# one.
        mJo.Call("ShowFullScreenVideoAd");
    }

    public void StopBanner()
    {
        mJo.Call("StopBanner");
    }



    public long GetStartUpDateTime()
    {
        // Integer division by 1000 drops the last three digits: a native value of 1234567 returns
        // 1234.
        return mJo.Call<long>("GetStartUpTime") / 1000;

    }


    //防沉迷登录成功处理
    public void AntiAddictionUIKitLoginSuccess()
    {
        doAntiAddictionUIKitSuccess?.Invoke();
    }

    public void AntiAddictionUIKitInitFail()
    {
        doAntiAddictionUIKitInitFail?.Invoke();
    }

    //切换用户登录
    public void SwitchAccount()
    {
        // A new identifier is stored, so the re-init logs in as another user than the device's;
        // login then reruns with the saved callbacks.
        PlayerPrefs.SetString(userIdentifierKey, System.Guid.NewGuid().ToString());
        PlayerPrefs.Save();
        AntiAddictionUIKitInit(clientID, doAntiAddictionUIKitSuccess, doAntiAddictionUIKitInitFail);
    }

    //广告SDKInit成功会回调这个函数
    public void InitSDKSuccess()
    {
        Debug.Log("初始化广告SDK成功回调");
    }

    public void InitSDKFail()
    {

    }

    //获取广告奖励回调
    public void DoRewardVerify()
    {
        doUserReward?.Invoke();
    }
    /// <summary>
    /// 不发放奖励
    /// </summary>
    public void DoNotRewardVerify()
    {
        doNoUserReward?.Invoke();
    }

    /// <summary>
    /// 没广告资源
    /// </summary>
    public void DoNoRewardVideoAd()
    {
        doNoRewardVideoAd?.Invoke();
    }

}
