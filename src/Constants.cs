/*
 * Holds the app-wide compile-time settings: store identifiers, short URLs, AdMob and Adfurikun ad
 * unit IDs in iOS and Android pairs, and the AdMob interstitial timing values. AdController
 * chooses between the _iOS and _Android AdMob IDs with the UNITY_IOS and UNITY_ANDROID symbols. It
 * copies both Adfurikun IDs of a pair into one config object.
 */
using UnityEngine;

public static class Constants
{
    // ゲーム名
    public const string APPLICATION_SHORT_NAME = "謎解きにゃんこ11";

    // ゲームのストアID
    public const string APPLICATION_ID_IOS = "YOUR_APP_STORE_ID";
    public const string APPLICATION_ID_ANDROID = "YOUR_ANDROID_PACKAGE_NAME";
    public const string APPLICATION_ID_UWP = "YOUR_UWP_PACKAGE_FAMILY_NAME";

    // パブリッシャーのストアID
    public const string PUBLISHER_ID_IOS = "YOUR_APP_STORE_DEVELOPER_ID";
    public const string PUBLISHER_ID_ANDROID = "YOUR_GOOGLE_PLAY_DEVELOPER_NAME";
    public const string PUBLISHER_ID_UWP = "YOUR_MICROSOFT_STORE_PUBLISHER_NAME";

    // ゲームの短縮URL
    public const string APPLICATION_SHORT_URL_IOS = "http://short.example/ios";
    public const string APPLICATION_SHORT_URL_ANDROID = "http://short.example/android";
    public const string APPLICATION_SHORT_URL_UWP = "http://short.example/uwp";

    // AdMob
    public const string AdMobFooterBannerId_iOS = "YOUR_ADMOB_FOOTER_BANNER_ID_IOS";
    public const string AdMobHeaderBannerId_iOS = "YOUR_ADMOB_HEADER_BANNER_ID_IOS";
    public const string AdMobInterstitialId_iOS = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";
    public const string AdMobFooterBannerId_Android = "YOUR_ADMOB_FOOTER_BANNER_ID_ANDROID";
    public const string AdMobHeaderBannerId_Android = "YOUR_ADMOB_HEADER_BANNER_ID_ANDROID";
    public const string AdMobInterstitialId_Android = "YOUR_ADMOB_INTERSTITIAL_ID_ANDROID";

    /// <summary>
    /// This is how many seconds AdController's retry coroutine waits before each reachability check
    /// after an interstitial fails to load. As a long, it converts implicitly to the float that
    /// WaitForSeconds takes.
    /// </summary>
    public const long AdMobInterstitialLoadRetryIntervalSeconds = 30;
    /// <summary>
    /// AdController uses this as the modulus of its interstitial counter, which starts at -1, so
    /// the ad shows on the first loaded call and on every Nth call after it. With 1, every loaded
    /// call shows the ad, and 0 would throw DivideByZeroException.
    /// </summary>
    public const int AdMobInterstitialFrequencyCap = 1;

    public const string AdfurikunHeaderBannerId_iOS = "YOUR_ADFURIKUN_HEADER_BANNER_ID_IOS";

    public const string AdfurikunIMovieRewardId_iOS = "YOUR_ADFURIKUN_MOVIE_REWARD_ID_IOS";
    public const string AdfurikunInterstitialId_iOS = "YOUR_ADFURIKUN_INTERSTITIAL_ID_IOS";
    public const string AdfurikunNativeId_iOS = "YOUR_ADFURIKUN_NATIVE_ID_IOS";

    public const string AdfurikunHeaderBannerId_Android = "YOUR_ADFURIKUN_HEADER_BANNER_ID_ANDROID";

    public const string AdfurikunIMovieRewardId_Android = "YOUR_ADFURIKUN_MOVIE_REWARD_ID_ANDROID";
    public const string AdfurikunInterstitialId_Android = "YOUR_ADFURIKUN_INTERSTITIAL_ID_ANDROID";
    public const string AdfurikunNativeId_Android = "YOUR_ADFURIKUN_NATIVE_ID_ANDROID";

}
