/*
 * Forwards ad requests and page jumps from the game to methods on the current Android activity,
 * through one SDKManager object that is created lazily and survives scene loads. RequestAds and
 * JumpAndroid both pass through CallAndroid. Depending on sdkType, CallAndroid drops the call,
 * logs it as method(args), or invokes the Java method of that name.
 */
using UnityEngine;
using UnityEngine.UI;

public enum AdType
{
    Null,
    //Banner广告
    ShowBanner,//横幅广告
    CloseBanner,//关闭横幅

    ShowNativeBanner,//原生横幅广告
    CloseNativeBanner,//关闭原生横幅广告
    ShowInterstitialAd,//插屏广告
    ShowReward,//奖励（激励视频）
    ShowFullScreenVideo,//全屏广告
    ShowNativeInterstitialAd,//原生插屏广告
    ShowSplashAd,
    ShowMultipleNativeInterstitialAd,//多原生插屏广告
}
public enum SDKType
{
    NONE,
    DEMO,
    AD
}

/// <summary>
/// Bridge to the ad SDK on the Android side; made on first use and kept across scene loads.
/// </summary>
public class SDKManager : MonoBehaviour
{
    public SDKType sdkType = SDKType.AD;

    private static SDKManager ins;
    public static SDKManager Ins
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed SDKManager as missing, so a fresh
            // object is created in that case too.
            if (!ins)
            {
                GameObject go = new GameObject("SDKManager");
                DontDestroyOnLoad(go);
                ins = go.AddComponent<SDKManager>();
            }
            return ins;
        }
    }

    //请求广告
    public void RequestAds(AdType adType, int id)
    {
        // The enum member's name, such as ShowBanner, is sent as a string, so the Java side must
        // accept those exact names.
        CallAndroid("RequestAds", adType.ToString(), id);
    }

    //跳转安卓页面
    public void JumpAndroid(int id)
    {
        CallAndroid("JumpAndroid", id);
    }

    void CallAndroid(string method, params object[] args)
    {
        if (sdkType == SDKType.NONE)
        {
            return;
        }
        if (sdkType == SDKType.DEMO)
        {
            Debug.Log(method + "(" + string.Join(", ", args) + ")");
            return;
        }
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // args becomes the Java method's parameter list, so its count and types must match a
            // method on the activity.
            activity.Call(method, args);
        }
    }
}
