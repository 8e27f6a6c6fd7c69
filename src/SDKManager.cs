using UnityEngine;
using UnityEngine.UI;

public enum AdType
{
    /// <summary>
    /// Null comes first, so it is the default value of an unset AdType.
    /// </summary>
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
/// <summary>
/// Selects the SDK mode.
/// </summary>
public enum SDKType
{
    NONE,
    DEMO,
    AD
}
