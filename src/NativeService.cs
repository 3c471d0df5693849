using UnityEngine;

/// <summary>
/// The game's bridge to the phone's store pages and share sheet. Lazily created singleton, like
/// DataModel.
/// </summary>
public class NativeService
{
    private static NativeService instance;
    private NativeService()
    {
    }
    public static NativeService Instance
    {
        get { return instance ?? (instance = new NativeService()); }
    }

    private string reviewUrl;
    private string publisherUrl;

    /// <summary>
    /// ストアページのURLを用意するメソッド
    /// </summary>
    public void Initialize()
    {
#if UNITY_IOS
        reviewUrl = $"itms-apps://itunes.apple.com/app/id{Constants.APPLICATION_ID_IOS}?action=write-review";
        publisherUrl = $"itms-apps://itunes.apple.com/developer/id{Constants.PUBLISHER_ID_IOS}";
#elif UNITY_ANDROID
        reviewUrl = $"market://details?id={Constants.APPLICATION_ID_ANDROID}";
        publisherUrl = $"market://search?q=pub:{Constants.PUBLISHER_ID_ANDROID}";
#else
        reviewUrl = $"ms-windows-store://review/?PFN={Constants.APPLICATION_ID_UWP}";
        publisherUrl = $"ms-windows-store://publisher/?name={Constants.PUBLISHER_ID_UWP}";
#endif
    }

    /// <summary>
    /// 端末の共有シートに文章と画像を渡すメソッド
    /// </summary>
    public void Share(string text, string subject, string imagePath)
    {
        DeviceShareSheet.Show(text, subject, imagePath);
    }

    public void OpenReviewPage()
    {
        Application.OpenURL(reviewUrl);
    }

    public void OpenPublisherPage()
    {
        Application.OpenURL(publisherUrl);
    }
}
