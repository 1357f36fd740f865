/*
 * Startup component holding ad, analytics and anti-addiction settings set in the Inspector. At
 * Start it survives scene loads, begins the anti-addiction login, initialises the ad SDK, and then
 * starts analytics and the rewarded ad. A successful login sets a public flag; a failed one shows
 * a dialog that quits or retries. Logout runs when the application quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterfaceManager : MonoBehaviour
{
    public static InterfaceManager interfaceManagerInsta;

    public string groMoreAppId_Android = string.Empty;
    public string groMoreRewardAdId_Android = string.Empty;

    public string admobRewardedId_iOS = string.Empty;

    public string umengId_Android = string.Empty;

    public string umengId_iOS = string.Empty;

    public string clientID = string.Empty;
    private bool isInitAd;
    [HideInInspector]
    public bool isAntiAddictionUIKitSuccess;
    private void Awake()
    {
        // Each instance that wakes overwrites the static reference, so the last one wins.
        interfaceManagerInsta = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        DoAntiAddictionUIKitInit();

        // An empty app id only logs an error; InitAd below still runs.
        if (groMoreAppId_Android != string.Empty)
        {
            AdController.adControllerInsta.InitSDK(groMoreAppId_Android);
        }
        else
        {
            Debug.LogError("----------------groMoreAppId_Android不能为空");
        }


        InitAd();
        
    }

    public void InitAd()
    {
        // After the first call, repeat calls do nothing.
        if (!isInitAd)
        {
            // Umeng starts with the Android key and an empty channel id.
            Umeng.Analytics.StartWithAppKeyAndChannelId(umengId_Android, "");

            AdController.adControllerInsta.InitAd(enSDKType.GroMore, enAdType.Rewarded, string.Empty, groMoreRewardAdId_Android);

            isInitAd = true;
            Debug.Log("广告init完毕");
        }
    }

    public void DoAntiAddictionUIKitInit()
    {
        AndroidAdController.GetAdController().AntiAddictionUIKitInit(clientID, DoAntiAddictionUIKitSuccess, DoAntiAddictionUIKitInitFail);
    }

    public void DoAntiAddictionUIKitSuccess()
    {
        isAntiAddictionUIKitSuccess = true;
    }

    public void DoAntiAddictionUIKitInitFail()
    {
        DialogController.ShowDialog("苦逼的程序员：你这样我很难做的… 你不完成防沉迷实名认证我是不能让你玩儿游戏的，不然我会被抓的，呜呜呜……\r\n\r\n请完成防沉迷实名认证。", "退出游戏", "重新认证", (index) =>
        {
            // Index 0 quits; any other index restarts the login, so each failure brings the dialog
            // back until login succeeds or the player quits.
            if (index == 0)
            {
                Application.Quit();
            }
            else
            {
                DoAntiAddictionUIKitInit();
            }

        });
    }

    void OnApplicationQuit()
    {
        AndroidAdController.GetAdController().AntiAddictionUIKitlogout();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
