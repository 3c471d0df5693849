/*
 * Runs the title screen. It loads saved data, shows the title image for the system language,
 * enables Continue only when a saved spot exists, and initializes sound. Buttons fade to the
 * opening or main scene, open the review and publisher pages, or capture the screen and share it
 * with a fixed message.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleScene : MonoBehaviour
{
    [SerializeField]
    private RawImage japaneseTitle;
    [SerializeField]
    private RawImage englishTitle;
    [SerializeField]
    private ButtonBase continueButton;
    [SerializeField]
    private GameObject BGMToggles;
    [SerializeField]
    private GameObject SEToggles;
    [SerializeField]
    private Transition transition;

    private DataModel data;

    public void Awake()
    {
        this.data = DataModel.Instance;
        this.data.Load();

        var language = Application.systemLanguage.ToString().ToLower();
        switch (language)
        {
            // Only a system language of Japanese shows the Japanese title; every other language
            // gets the English one.
            case LocalizeText.Japanese:
                this.englishTitle.gameObject.SetActive(false);
                this.japaneseTitle.gameObject.SetActive(true);
                break;
            default:
                this.japaneseTitle.gameObject.SetActive(false);
                this.englishTitle.gameObject.SetActive(true);
                break;
        }

        NativeService.Instance.Initialize();
    }

    public void Start()
    {
        // The key is checked once on Start, so the button does not change while the title is
        // shown.
        this.continueButton.Interactable = PlayerPrefs.HasKey("spot");
        AdController.Instance.HideFooterBanner();
        SoundMixer.Instance.Initialize();
    }

    public void OnNewGameButtonClicked()
    {
        StartCoroutine(this.transition.FadeOut("Opening", new Color32(), 16));
    }

    public void OnContinueButtonClicked()
    {
        StartCoroutine(this.transition.FadeOut("Main", new Color32(), 16));
    }

    public void OnShareButtonClicked()
    {
        this.InvokeAnalyticsEvent("share_Title");

        // The audio toggles are hidden so they are not in the screenshot, and Share shows them
        // again.
        this.BGMToggles.SetActive(false);
        this.SEToggles.SetActive(false);

        string path = "image.png";
        try
        {
            path = System.IO.Path.Combine(Application.persistentDataPath, path);
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }
        catch (System.Exception)
        {
        }
        AdController.Instance.HideHEaderBanner();
        ScreenCapture.CaptureScreenshot("image.png");
        // Called by name after 0.7 seconds so the capture can finish first. Invoke reaches Share
        // even though it is private, and renaming Share breaks this call.
        this.Invoke("Share", 0.7f);
    }

    private void Share()
    {
        AdController.Instance.ShowHeaderBanner();

        var message = $"脱出ゲーム {Constants.APPLICATION_SHORT_NAME}\n【iOS】{"https://ios.app.example/"}\n【Android】{"https://android.app.example/"}\n【Win10】{"https://windows.app.example/"}\n#謎解きにゃんこ";
        NativeService.Instance.Share(message, string.Empty, $"{Application.persistentDataPath.TrimEnd('/', '\\')}/image.png");
        this.BGMToggles.SetActive(true);
        this.SEToggles.SetActive(true);
    }

    public void OnReviewButtonClicked()
    {
        this.InvokeAnalyticsEvent("review");
        NativeService.Instance.OpenReviewPage();
    }

    public void OnOtherAppsButtonClicked()
    {
        this.InvokeAnalyticsEvent("otherApps_Title");
        NativeService.Instance.OpenPublisherPage();
    }

    public void InvokeAnalyticsEvent(string eventName)
    {
    }
}
