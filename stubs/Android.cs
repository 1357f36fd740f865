// Stand-in for the Android side of the ad and sign-in SDKs (AndroidJavaClass, AndroidJavaObject):
// UnityPlayer.currentActivity answers the calls by sending a message (as UnitySendMessage does) to
// the root object named "CSJAdController" on the next frame.
namespace UnityEngine;

public class AndroidJavaObject
{
    internal static string adUnit;
    internal const string Receiver = "CSJAdController";
    internal AndroidJavaObject() { }

    public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

    public T Call<T>(string methodName, params object[] args)
    {
        Debug.Log("[Android] " + methodName + "(" + string.Join(", ", args) + ")");
        string first = args.Length > 0 ? args[0] as string : null;
        switch (methodName)
        {
            case "AntiAddictionUIKitInit":
                Host.Send(Receiver, string.IsNullOrEmpty(first) ? "AntiAddictionUIKitInitFail" : "AntiAddictionUIKitLoginSuccess");
                break;
            case "InitSDK":
                Host.Send(Receiver, "InitSDKSuccess");
                break;
            case "InitAd":
                adUnit = first;
                break;
            case "ShowRewardVideoAd":
                Host.Send(Receiver, string.IsNullOrEmpty(adUnit) ? "DoNoRewardVideoAd" : "DoRewardVerify");
                break;
            case "GetStartUpTime":
                return (T)(object)Host.startMs;
        }
        return default(T);
    }
}

public class AndroidJavaClass : AndroidJavaObject
{
    string className;
    public AndroidJavaClass(string className) { this.className = className; }

    public T GetStatic<T>(string fieldName)
    {
        // Only UnityPlayer.currentActivity resolves in this stub, and any other static field logs
        // an error and gives default, unlike Unity, which reads the Java field.
        if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject();
        Debug.LogError("AndroidJavaClass: no static " + className + "." + fieldName);
        return default(T);
    }
}
