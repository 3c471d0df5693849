// Stand-in for the Adfurikun ad SDK (not the SDK): the members AdController calls. Each utility,
// given its config and the object to report to, loads and reports through GameObject.SendMessage with
// an ArrayList {status, appId, ad key or error code}, as the SDK does; a movie holds the app while it
// plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class AdfurikunBannerAd
{
    public enum Position { Top, Bottom }

    public enum AndroidTransition { defaultTransition, none }

    public Position position;
    public AndroidTransition transition;
    public bool visible;
    public string androidAppID;
    public string iPhoneAppID;
}

public class AdfurikunMovieRewardAdConfig
{
    public string androidAppID;
    public string iPhoneAppID;
}

public class AdfurikunMovieInterstitialAdConfig
{
    public string androidAppID;
    public string iPhoneAppID;
}

public class AdfurikunMovieNativeAdViewAdConfig
{
    public string androidAppID;
    public string iPhoneAppID;
}

public class AdfurikunUtility : MonoBehaviour
{
    public enum TestMode { kAdfurikunUtilityTestModeOnlyInTestLaunch, kAdfurikunUtilityTestModeAlways }

    public AdfurikunBannerAd[] bannerAd = new AdfurikunBannerAd[0];
    public TestMode testMode;

    /// <summary>The banners (by index into bannerAd) now on screen.</summary>
    public HashSet<int> ShownBanners { get; } = new HashSet<int>();

    public void showBannerAd(int index)
    {
        if (index >= 0 && index < bannerAd.Length) ShownBanners.Add(index);
    }

    public void hideBannerAd(int index) => ShownBanners.Remove(index);
}

/// <summary>Shared by the movie utilities: loading, reporting, and playing a movie that holds the app.</summary>
public abstract class AdfurikunMovieUtility : MonoBehaviour
{
    /// <summary>How long a movie plays, in real seconds.</summary>
    public float movieSeconds = 3.2f;
    public int MoviesPlayed { get; private set; }
    protected GameObject srcObject;
    protected bool prepared;
    int loads;

    protected abstract string AppId { get; }
    protected abstract string Callback { get; }

    protected void Report(object status, object detail)
    {
        if (srcObject) srcObject.SendMessage(Callback, new ArrayList { status, AppId, detail });
    }

    protected void Load(object successStatus)
    {
        if (srcObject == null || AppId == null) return;
        StartCoroutine(Loading(successStatus));
    }

    IEnumerator Loading(object successStatus)
    {
        yield return new WaitForSeconds(1f);
        prepared = true;
        loads++;
        Report(successStatus, $"{AppId}-{loads}");
    }

    /// <summary>
    /// The movie comes up a moment after the call, holds the app while it plays, and the reports reach
    /// the game on the frame after it closes.
    /// </summary>
    protected bool Play(string kind, object reward, object close, object failed, object loaded)
    {
        if (!prepared)
        {
            Report(failed, "not prepared");
            return false;
        }
        prepared = false;
        StartCoroutine(Playing(kind, reward, close, loaded));
        return true;
    }

    IEnumerator Playing(string kind, object reward, object close, object loaded)
    {
        yield return new WaitForSeconds(0.5f);
        MoviesPlayed++;
        Console.WriteLine($"[{kind} movie] playing for {movieSeconds:0.#} s");
        Thread.Sleep(TimeSpan.FromSeconds(movieSeconds));
        yield return null;
        Report(reward, null);
        Report(close, null);
        Load(loaded);
    }
}

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
    public enum ADF_MovieStatus
    {
        kAdfurikunMovieRewardStatusPrepareSuccess,
        kAdfurikunMovieRewardStatusReward,
        kAdfurikunMovieRewardStatusAppClose,
        kAdfurikunMovieRewardStatusPlayFail,
    }

    public AdfurikunMovieRewardAdConfig config;
    protected override string AppId => config?.androidAppID;
    protected override string Callback => "MovieRewardCallback";

    public void setMovieRewardSrcObject(GameObject obj)
    {
        srcObject = obj;
        Load(ADF_MovieStatus.kAdfurikunMovieRewardStatusPrepareSuccess);
    }

    public bool isPreparedMovieReward() => prepared;

    public void playMovieReward() => Play("Reward", ADF_MovieStatus.kAdfurikunMovieRewardStatusReward, ADF_MovieStatus.kAdfurikunMovieRewardStatusAppClose,
        ADF_MovieStatus.kAdfurikunMovieRewardStatusPlayFail, ADF_MovieStatus.kAdfurikunMovieRewardStatusPrepareSuccess);
}

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
    public enum ADF_MovieStatus
    {
        kAdfurikunMovieInterstitialStatusPrepareSuccess,
        kAdfurikunMovieInterstitialStatusReward,
        kAdfurikunMovieInterstitialStatusAppClose,
        kAdfurikunMovieInterstitialStatusPlayFail,
    }

    public AdfurikunMovieInterstitialAdConfig config;
    protected override string AppId => config?.androidAppID;
    protected override string Callback => "MovieInterstitialCallback";

    public void setMovieInterstitialSrcObject(GameObject obj)
    {
        srcObject = obj;
        Load(ADF_MovieStatus.kAdfurikunMovieInterstitialStatusPrepareSuccess);
    }

    public bool isPreparedMovieInterstitial() => prepared;

    public void playMovieInterstitial() => Play("Interstitial", ADF_MovieStatus.kAdfurikunMovieInterstitialStatusReward, ADF_MovieStatus.kAdfurikunMovieInterstitialStatusAppClose,
        ADF_MovieStatus.kAdfurikunMovieInterstitialStatusPlayFail, ADF_MovieStatus.kAdfurikunMovieInterstitialStatusPrepareSuccess);
}

public class AdfurikunMovieNativeAdViewUtility : AdfurikunMovieUtility
{
    public enum ADF_MovieStatus
    {
        kAdfurikunMovieNativeAdViewStatusPrepareSuccess,
        kAdfurikunMovieNativeAdViewStatusPrepareFail,
    }

    public AdfurikunMovieNativeAdViewAdConfig config;
    protected override string AppId => config?.androidAppID;
    protected override string Callback => "MovieNativeAdViewCallback";

    /// <summary>Where the view sits on the screen, in pixels, and whether it plays.</summary>
    public Rect ViewRect { get; private set; }
    public bool IsPlaying { get; private set; }

    public void setMovieNativeAdViewSrcObject(GameObject obj) => srcObject = obj;

    public void loadMovieNativeAdView()
    {
        if (AppId == null)
        {
            Report(ADF_MovieStatus.kAdfurikunMovieNativeAdViewStatusPrepareFail, "no config");
            return;
        }
        Load(ADF_MovieStatus.kAdfurikunMovieNativeAdViewStatusPrepareSuccess);
    }

    public void playMovieNativeAdView() => IsPlaying = prepared;
    public void hideMovieNativeAdView() => IsPlaying = false;
    public void setMovieNativeAdView(float x, float y, float width, float height) => ViewRect = new Rect(x, y, width, height);
}
