/*
 * Runs the ending screen. On wake it loads saved progress, writes how many hints were used into
 * the result label and builds a share message around that label's text; on start it plays a
 * lens-flare fade and a closing sound. Button handlers open and close an explanation panel,
 * capture the screen and pass the image to the native service's share call, or open the review and
 * publisher pages. The main camera spins continuously while the scene is active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EndingScene : MonoBehaviour
{
    [SerializeField]
    private LensFlare flate;
    private DataModel data;
    [SerializeField]
    private Transition transition;
    [SerializeField]
    private SoundMixer sound;
    [SerializeField]
    private Text hintResult;
    [SerializeField]
    private AdController adController;
    [SerializeField]
    private GameObject explanationView;
    private string message;

    public void Awake()
    {
        this.data = DataModel.Instance;
        this.data.Load();

        // Counts only the true entries of ShowHints, so zero of them selects the no-hint message.
        var hintCount = this.data.ShowHints.Where(h => h).Count();
        if (hintCount < 1)
        {
            LocalizeText.SetMessage(hintResult, "(ノーヒントでクリア)", "(Clear with No Hint)");

        }
        else
        {
            LocalizeText.SetMessage(hintResult, $"({hintCount}ヒントでクリア)", $"(Clear with {hintCount} Hint)");
        }

        var language = Application.systemLanguage.ToString().ToLower();
        switch (language)
        {
            case LocalizeText.Japanese:
                // Reads hintResult.text, so the label must be set first; any cat-style suffix
                // added there is carried into the shared message.
                this.message = $"器用すぎるねことなって隠されたおやつを発見！{this.hintResult.text}\n【iOS】{"https://ios.app.example/"}\n【Android】{"https://android.app.example/"}\n#謎解きにゃんこ";
                break;
            default:
                this.message = $"Cat's treats Get!{this.hintResult.text}\n【iOS】{"https://ios.app.example/"}\n【Android】{"https://android.app.example/"}";
                break;
        }

        NativeService.Instance.Initialize();
    }

    public void Start()
    {
        this.sound.Initialize();
        StartCoroutine(Flate());
    }

    public void Update()
    {
        Camera.main.transform.Rotate(Vector3.forward * Time.deltaTime * 20);
    }

    public void InvokeAnalyticsEvent(string eventName)
    {
    }

    public IEnumerator Flate()
    {
        this.flate.brightness = 0;
        // Steps i by 4 from 0 to 252, 64 frames in all, so brightness falls from 32 to about 2.3
        // before the music stops.
        for (var i = 0; i < 256; i += 4)
        {
            this.flate.brightness = 32 - i / 8.475f;
            yield return new WaitForEndOfFrame();
        }
        this.sound.StopMusic();
        this.sound.PlaySound("dora");
        yield return new WaitForSeconds(0.1f);
    }

    public void OnSeeExplanationButtonClicked()
    {
        this.InvokeAnalyticsEvent("explanation");
        this.flate.enabled = false;
        this.sound.PlaySound("hint");

        this.explanationView.SetActive(true);
    }

    public void OnCloseExplanationButtonClicked()
    {
        this.sound.PlaySound("knock");
        this.explanationView.SetActive(false);
        this.flate.enabled = true;
    }

    public void OnShareButtonClicked()
    {
        this.InvokeAnalyticsEvent("share");

        string path = "image.png";
        AdController.Instance.HideHEaderBanner();
        AdController.Instance.HideFooterBanner();
        try
        {
            path = System.IO.Path.Combine(Application.persistentDataPath, path);
            // Removes the previous capture so Share does not send an old image; file errors are
            // swallowed and the capture still proceeds.
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
        }
        catch (System.Exception)
        {
        }
        ScreenCapture.CaptureScreenshot("image.png");
        // Invoked by name after 0.7 seconds to give the capture time to be written, so renaming
        // Share breaks this call. The banners stay hidden until then so they are not in the image.
        this.Invoke("Share", 0.7f);
    }

    public void Share()
    {
        AdController.Instance.ShowFooterBanner();
        AdController.Instance.ShowHeaderBanner();
        NativeService.Instance.Share(this.message, string.Empty, $"{Application.persistentDataPath.TrimEnd('/', '\\')}/image.png");
    }

    public void OnReviewButtonClicked()
    {
        this.InvokeAnalyticsEvent("review");
        NativeService.Instance.OpenReviewPage();
    }

    public void OnOtherAppsButtonClicked()
    {
        this.InvokeAnalyticsEvent("otherApps");
        NativeService.Instance.OpenPublisherPage();
    }
}
