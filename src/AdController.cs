using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using GoogleMobileAds.Api;
using Debug = UnityEngine.Debug;

public class AdController : MonoBehaviour
{
    static AdController Controller = null;
    public static AdController Instance { get { return Controller; } }
    public string[] TestDeviceIds = new string[] { };
    private string _movieRewardAdKey = null;
    private string _movieInterstitialAdKey = null;
    private bool _movieRewardFinisihed = false;
    private bool _movieInterstitialFinisihed = false;
    private Action _interstitialCallback;
    private Action _movieRewardCallback;
    private Action _moveInterstitialCallback;
    private int _interstitialCount = -1;
    const int MaxRetryCount = 5;
    int _nativeMovieRetryCount = MaxRetryCount;
    private Stopwatch _stopWatch = new Stopwatch();

    private static readonly AdfurikunBannerAd[] BannerAd = new AdfurikunBannerAd[]
    {
        new AdfurikunBannerAd()
        {
            position = AdfurikunBannerAd.Position.Top,
            transition = AdfurikunBannerAd.AndroidTransition.defaultTransition,
            visible = true,
            androidAppID = Constants.AdfurikunHeaderBannerId_Android,
            iPhoneAppID = Constants.AdfurikunHeaderBannerId_iOS
        }
    };
    private static readonly AdfurikunMovieRewardAdConfig MovieRewardConfig = new AdfurikunMovieRewardAdConfig
    {
        androidAppID = Constants.AdfurikunIMovieRewardId_Android,
        iPhoneAppID = Constants.AdfurikunIMovieRewardId_iOS
    };
    private static readonly AdfurikunMovieInterstitialAdConfig MovieInterstitialConfig = new AdfurikunMovieInterstitialAdConfig
    {
        androidAppID = Constants.AdfurikunInterstitialId_Android,
        iPhoneAppID = Constants.AdfurikunInterstitialId_iOS
    };
    private static readonly AdfurikunMovieNativeAdViewAdConfig NativeMovieConfig = new AdfurikunMovieNativeAdViewAdConfig
    {
        androidAppID = Constants.AdfurikunNativeId_Android,
        iPhoneAppID = Constants.AdfurikunNativeId_iOS
    };

    void Awake()
    {
        if (Controller == null)
        {
            Controller = this;
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
            CreateAdMobRequest();
            RequestAdMobBanner();
            RequestAdMobInterstitial();
        }
        else
        {
            Destroy(gameObject);
        }
    }

	void Start () {
        InitializeAdfullyMovie();
    }

    private AdRequest _adMobRequest;
    private BannerView _footerBannerView;
    private BannerView _headerBannerView;
    private InterstitialAd _interstitial;
    private AdfurikunUtility _adfurikunUtility = null;
    private AdfurikunMovieRewardUtility _movieRewardUtility = null;
    private AdfurikunMovieInterstitialUtility _movieInterstitialUtility = null;
    private AdfurikunMovieNativeAdViewUtility _nativeMovieUtility = null;
    private AndroidJavaObject _nativeMovieAdView = null;
    bool _IsAdfurilyNativeMoviePrepared = false;
    bool _IsAdfurilyNativeMoviePlaying = false;
    bool _IsAdfurilyNativeMovieShowing = false;

    void CreateAdMobRequest()
    {
        var builder = new AdRequest.Builder();
        foreach (var id in TestDeviceIds)
        {
            builder = builder.AddTestDevice(id);
        }
        _adMobRequest = builder.Build();
    }

    void RequestAdMobBanner()
    {
        var bannerId = "unexpected_platform";
        var headerBannerId = "unexpected_platform";

#if UNITY_IOS
        bannerId = Constants.AdMobFooterBannerId_iOS;
        headerBannerId = Constants.AdMobHeaderBannerId_iOS;
#elif UNITY_ANDROID
        bannerId = Constants.AdMobFooterBannerId_Android;
        headerBannerId = Constants.AdMobHeaderBannerId_Android;
#endif

        // バナー.下枠
        _footerBannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);

        // バナー.上枠
        _headerBannerView = new BannerView(headerBannerId, AdSize.Banner, AdPosition.Top);

        _footerBannerView.OnAdLoaded += OnAdMobBannerLoaded;
        _footerBannerView.LoadAd(_adMobRequest);
    }

    void RequestAdMobInterstitial()
    {
        var interstitialId = "unexpected_platform";

#if UNITY_IOS
        interstitialId = Constants.AdMobInterstitialId_iOS;
#elif UNITY_ANDROID
        interstitialId = Constants.AdMobInterstitialId_Android;
#endif

        _interstitial = new InterstitialAd(interstitialId);
        _interstitial.OnAdFailedToLoad += OnAdMobInterstitialLoadFailed;
        _interstitial.OnAdClosed += OnAdMobInterstitialClosed;
        _interstitial.LoadAd(_adMobRequest);
    }
    
    void AddTestDevice()
    {
#if UNITY_EDITOR
#elif UNITY_ANDROID
        try
        {
            var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = up.GetStatic<AndroidJavaObject>("currentActivity");

            var contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
            var secure = new AndroidJavaClass("android.provider.Settings$Secure");
            var androidID = secure.CallStatic<string>("getString", contentResolver, "android_id");
            var hash = MD5(androidID).ToUpper();
            Debug.Log(String.Format("============= This device ID={0}, AndroidID={1}", hash, androidID));
            AddDeviceId(hash);
        }
        catch (Exception)
        {
        }
#endif
    }

    void AddDeviceId(string id)
    {
        if (!TestDeviceIds.Contains(id))
        {
            TestDeviceIds = TestDeviceIds.ToList().Concat(new[] { id }).ToArray();
        }
    }

    string MD5(string source)
    {
        var md5 = MD5CryptoServiceProvider.Create();
        var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
        md5.Clear();
        return BitConverter.ToString(hash).Replace("-", string.Empty);
    }

    void OnAdMobBannerLoaded(object sender, EventArgs e)
    {
        _footerBannerView.OnAdLoaded -= OnAdMobBannerLoaded;
        HideFooterBanner();
    }

    public void ShowFooterBanner()
    {
        if (_footerBannerView == null)
            return;

        _footerBannerView.Show();
    }

    public void HideFooterBanner()
    {
        if (_footerBannerView == null)
            return;

        _footerBannerView.Hide();
    }

    public void ShowHeaderBanner()
    {
        if (_adfurikunUtility == null)
            return;

        _adfurikunUtility.showBannerAd(0);
    }

    public void HideHEaderBanner()
    {
        if (_adfurikunUtility == null)
            return;

        _adfurikunUtility.hideBannerAd(0);
    }

    public void ShowAdMobInterstitialAsync(Action callback)
    {
        _interstitialCallback = callback;
        if (_interstitial == null || !_interstitial.IsLoaded())
        {
            _interstitialCallback();
            return;
        }
        _interstitialCount = (_interstitialCount + 1) % Constants.AdMobInterstitialFrequencyCap;
        if (_interstitialCount == 0)
        {
            _interstitial.Show();
        }
        else
        {
            _interstitialCallback();
        }
    }

    void OnAdMobInterstitialLoadFailed(object sender, AdFailedToLoadEventArgs e)
    {
        StartCoroutine(AdMobLoadRetryIterator());
    }

    IEnumerator AdMobLoadRetryIterator()
    {
        while (true)
        {
            yield return new WaitForSeconds(Constants.AdMobInterstitialLoadRetryIntervalSeconds);
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (_interstitial != null) _interstitial.Destroy();
                RequestAdMobInterstitial();
                yield break;
            }
        }
    }

    void OnAdMobInterstitialClosed(object sender, EventArgs e)
    {
        if (_interstitialCallback != null)
        {
            _interstitialCallback();
        }

        if (_interstitial != null) _interstitial.Destroy();
        RequestAdMobInterstitial();
    }

    void InitializeAdfullyMovie()
    {
        _adfurikunUtility = gameObject.GetComponentInChildren<AdfurikunUtility>();
        _movieRewardUtility = gameObject.GetComponentInChildren<AdfurikunMovieRewardUtility>();
        _movieInterstitialUtility = gameObject.GetComponentInChildren<AdfurikunMovieInterstitialUtility>();
        _nativeMovieUtility = gameObject.GetComponentInChildren<AdfurikunMovieNativeAdViewUtility>();

        if (_adfurikunUtility != null)
        {
            _adfurikunUtility.bannerAd = BannerAd;
            _adfurikunUtility.testMode = AdfurikunUtility.TestMode.kAdfurikunUtilityTestModeOnlyInTestLaunch;
        }
        if (_movieRewardUtility != null)
        {
            _movieRewardUtility.config = MovieRewardConfig;
            _movieRewardUtility.setMovieRewardSrcObject(this.gameObject);
        }
        if (_movieInterstitialUtility != null)
        {
            _movieInterstitialUtility.config = MovieInterstitialConfig;
            _movieInterstitialUtility.setMovieInterstitialSrcObject(this.gameObject);
        }
        if (_nativeMovieUtility != null)
        {
            _nativeMovieUtility.config = NativeMovieConfig;
            _nativeMovieUtility.setMovieNativeAdViewSrcObject(this.gameObject);
            StartCoroutine(LoadNativeMovieAdIterator());
        }
    }

    IEnumerator LoadNativeMovieAdIterator(float wait = 2f)
    {
        yield return new WaitForSeconds(wait);
        _nativeMovieUtility.loadMovieNativeAdView();
        Debug.Log("Loading native ad start");
    }

    public bool IsMovieRewardReady { get { return _movieRewardUtility != null && _movieRewardUtility.isPreparedMovieReward(); } }
    public void ShowAdfullyMovieReward(Action callback) {
        _movieRewardCallback = callback;
        if (_movieRewardUtility != null) {
            _movieRewardFinisihed = false;
            if (!_movieRewardUtility.isPreparedMovieReward())
                return;

            _stopWatch.Reset();
            _stopWatch.Start();

            _movieRewardUtility.playMovieReward();
        }
    }

    IEnumerator MovieRewardCallback()
    {
        yield return new WaitForSeconds(1f);
        _movieRewardFinisihed = true;

        var args = new ArrayList();
        args.Add(AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusAppClose);
        MovieRewardCallback(args);
    }

    public void MovieRewardCallback(ArrayList args)
    {
        AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)args[0];
        Debug.LogFormat("MovieRewardCallback={0}", Enum.GetName(typeof(AdfurikunMovieRewardUtility.ADF_MovieStatus), status));
        switch (status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusPrepareSuccess: // 広告準備完了
                _movieRewardAdKey = args[2] as string;
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusReward: // リワード条件達成
                _movieRewardFinisihed = true;
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusAppClose: // 動画終了
                {
                    _stopWatch.Stop();
                    var elapsed = (float)_stopWatch.Elapsed.TotalSeconds;
                    if (elapsed < 3)
                    {
                        _stopWatch.Start();
                        return;
                    }
                    if (_movieRewardCallback != null && _movieRewardFinisihed) {
                        _movieRewardCallback();
                        _movieRewardFinisihed = false;
                        _movieRewardCallback = null;
                    }
                }
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusPlayFail: // 動画失敗
                if (_movieRewardCallback != null && _movieRewardFinisihed)
                {
                    _stopWatch.Stop();
                    _movieRewardCallback();
                    _movieRewardFinisihed = false;
                    _movieRewardCallback = null;
                }
                break;
            default:
                break;
        }
    }

    public bool IsMovieInterstitialReady { get { return _movieInterstitialUtility != null && _movieInterstitialUtility.isPreparedMovieInterstitial(); } }
    public void ShowAdfullyMovieInterstitial(Action callback) {
        _moveInterstitialCallback = callback;
        if (_movieRewardUtility != null) {
            _movieInterstitialFinisihed = false;
            if (!_movieInterstitialUtility.isPreparedMovieInterstitial())
                return;

            _movieInterstitialUtility.playMovieInterstitial();
        }
    }

    IEnumerator MovieInterstitialCallback()
    {
        yield return new WaitForSeconds(1f);
        _movieRewardFinisihed = true;

        var args = new ArrayList();
        args.Add(AdfurikunMovieRewardUtility.ADF_MovieStatus.kAdfurikunMovieRewardStatusAppClose);
        MovieRewardCallback(args);
    }

    public void MovieInterstitialCallback(ArrayList args)
    {
        AdfurikunMovieInterstitialUtility.ADF_MovieStatus status = (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)args[0];
        switch (status)
        {
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.kAdfurikunMovieInterstitialStatusPrepareSuccess: // 広告準備完了
                _movieInterstitialAdKey = args[2] as string;
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.kAdfurikunMovieInterstitialStatusReward: // リワード条件達成
                _movieInterstitialFinisihed = true;
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.kAdfurikunMovieInterstitialStatusAppClose: // 動画終了
                if (_moveInterstitialCallback != null && _movieInterstitialFinisihed)
                {
                    _moveInterstitialCallback();
                    _movieInterstitialFinisihed = false;
                    _moveInterstitialCallback = null;
                }
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.kAdfurikunMovieInterstitialStatusPlayFail: // 動画失敗
                break;
            default:
                break;
        }
    }

    public bool IsAdfurilyNativeMoviePrepared { get { return _IsAdfurilyNativeMoviePrepared; } }
    public bool IsAdfurilyNativeMoviePlaying { get { return _IsAdfurilyNativeMoviePlaying; } }
    public bool IsAdfurilyNativeMovieShowing { get { return _IsAdfurilyNativeMovieShowing; } }
    public bool IsAdfurilyNativeMoviePaused { get; private set; }

    public void SetAdfurilyNativeMoviePause(bool value)
    {
        if (value && IsAdfurilyNativeMoviePaused)
        {
            ShowAdfurilyNativeMovie();
        }
        if (!value && IsAdfurilyNativeMovieShowing)
        {
            PauseAdfurilyNativeMovie();
        }
    }

    int[] _curentRect = new int[4];
    public void ShowAdfurilyNativeMovie() {
        IsAdfurilyNativeMoviePaused = false;
        if (!IsAdfurilyNativeMoviePrepared || (IsAdfurilyNativeMovieShowing && !IsAdfurilyNativeMoviePaused)
            || ViewModelBase.ViewModels.Main.CurrentSpot.NativeMovieAdArea == default(Rect))
            return;
        setConvertMovieNativeAdView(_curentRect[0], _curentRect[1], _curentRect[2], _curentRect[3]);
        _nativeMovieUtility.playMovieNativeAdView();
        _IsAdfurilyNativeMovieShowing = true;
    }

    public void PauseAdfurilyNativeMovie()
    {
        if (!IsAdfurilyNativeMovieShowing) return;

        IsAdfurilyNativeMoviePaused = true;
        _nativeMovieUtility.hideMovieNativeAdView();
        _IsAdfurilyNativeMovieShowing = false;
    }

    public void ShowAdfurilyNativeMovie(int x, int y, int width, int height) {
        IsAdfurilyNativeMoviePaused = false;
        if (!IsAdfurilyNativeMoviePrepared)
            return;

        _nativeMovieUtility.playMovieNativeAdView();
        setConvertMovieNativeAdView(x, y, width, height);
        if (!IsAdfurilyNativeMoviePlaying)
            StartCoroutine(LazyNativeMovieShowing(x, y, width, height));
        _IsAdfurilyNativeMovieShowing = true;
        _curentRect = new[] { x, y, width, height };
    }

    IEnumerator LazyNativeMovieShowing(int x, int y, int width, int height)
    {
        yield return new WaitForSeconds(2f);
        _nativeMovieUtility.playMovieNativeAdView();
        _IsAdfurilyNativeMoviePlaying = true;
    }

    public void HideAdfurilyNativeMovie() {
        IsAdfurilyNativeMoviePaused = false;
        if (!IsAdfurilyNativeMoviePrepared || !IsAdfurilyNativeMovieShowing)
            return;

        _nativeMovieUtility.hideMovieNativeAdView();
        _IsAdfurilyNativeMovieShowing = false;
    }

    public void HideAdfurilyNativeMovie(int x, int y, int width, int height) {
        IsAdfurilyNativeMoviePaused = false;
        if (!IsAdfurilyNativeMoviePrepared || !IsAdfurilyNativeMovieShowing)
            return;

        _nativeMovieUtility.hideMovieNativeAdView(); 
        setConvertMovieNativeAdView(x, y, width, height);
        _IsAdfurilyNativeMovieShowing = false;
        _curentRect = new[] { x, y, width, height };
    }

    private void MovieNativeAdViewCallback(ArrayList vars)
    {
        switch((AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus)vars[0])
        {
            case AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus.kAdfurikunMovieNativeAdViewStatusPrepareSuccess:
                _IsAdfurilyNativeMoviePrepared = true;
                _nativeMovieRetryCount = MaxRetryCount;
                Debug.Log("Movie native ad load finished");
                break;
            case AdfurikunMovieNativeAdViewUtility.ADF_MovieStatus.kAdfurikunMovieNativeAdViewStatusPrepareFail:
                Debug.LogFormat("Movie native ad load failed, appId={0}, errorCode={1}", vars[1], vars[2]);
                if(_nativeMovieRetryCount > 0)
                {
                    _nativeMovieRetryCount--;
                    // retry
                    StartCoroutine(LoadNativeMovieAdIterator(2f + (Application.internetReachability == NetworkReachability.NotReachable ? 28f : 0f)));
                }
                else
                {
                    _nativeMovieRetryCount = MaxRetryCount;
                }
                break;
            default:
                break;
        }
    }

    public void setConvertMovieNativeAdView(float x, float y, float width, float height)
    {
        var curWidth = Screen.currentResolution.width;
        var curHeight = Screen.currentResolution.height;
        var changeRate = curHeight / 1136d;
        var widthOffset = Math.Max(0d, (curWidth / 2d) - (320d * changeRate));
        _nativeMovieUtility.setMovieNativeAdView(
            (float)Math.Round(x * changeRate + widthOffset),
            (float)Math.Round(y * changeRate),
            (float)Math.Round(width  * changeRate),
            (float)Math.Round(height * changeRate));
    }
}
