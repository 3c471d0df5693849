/*
 * Drives the main play scene. On wake it loads saved data, starts the session clock, prepares
 * sound and hands the shared sound, data and view-model references to the view-model and spot base
 * classes before initializing each state model. Start restores the saved spot state and views,
 * shows the tutorial once, and starts music and the footer banner. Pause and resume add elapsed
 * seconds to the saved play time, and Clear plays the ending sequence before fading to the ending
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MainScene : MonoBehaviour
{
    [SerializeField]
    protected Transition transition;
    [SerializeField]
    private ViewModelLocator viewModels;
    [SerializeField]
    private Texture[] clearImages;
    [SerializeField]
    private RawImage clearMovieView;
    [SerializeField]
    private Text fps;
    private DataModel data;
    private SoundMixer sound;
    private int frameCount;
    private float nextTime;

    public void Awake()
    {
        Application.targetFrameRate = 60;

        this.data = DataModel.Instance;
        this.data.Load();
        this.data.StartTime = Mathf.RoundToInt(Time.realtimeSinceStartup);

        this.sound = SoundMixer.Instance;
        this.sound.Initialize();

        // These statics must be set before States.Models are initialized, because spot code reads
        // them, for example when a spot's state changes.
        ViewModelBase.Sound = SoundMixer.Instance;
        ViewModelBase.ViewModels = this.viewModels;
        ViewModelBase.Data = this.data;

        SpotBase.Sound = SoundMixer.Instance;
        SpotBase.ViewModels = this.viewModels;
        SpotBase.Data = this.data;

        foreach (var state in States.Models)
        {
            state.Initialize();
        }
    }

    public void Start()
    {
        this.viewModels.Main.CurrentSpot.CurrentState = this.data.CurrentSpotState;
        this.viewModels.Main.CurrentPuzzle = 0;
        this.viewModels.Main.UpdateItemList();
        this.viewModels.Main.UpdateMainView(true, 0);
        this.viewModels.InGameCamera.UpdateSavedImages();

        if (!this.data.SeeTutorial)
        {
            this.viewModels.Dialog.ShowTutorial();
            this.data.SeeTutorial = true;
        }

        this.nextTime = Time.time + 1;

        this.sound.PlayMusic("brightening");

        AdController.Instance.ShowFooterBanner();
    }

    public void OnApplicationPause(bool isPaused)
    {
        try
        {
            if (isPaused)
            {
                // On pause, the whole seconds since StartTime are added, and the clamp keeps a
                // negative difference from reducing SpendTime. On resume, StartTime restarts so
                // paused time is not counted.
                var time = Mathf.RoundToInt(Time.realtimeSinceStartup) - this.data.StartTime;
                if (time < 0)
                {
                    time = 0;
                }
                this.data.SpendTime += time;
            }
            else
            {
                this.data.StartTime = Mathf.RoundToInt(Time.realtimeSinceStartup);
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void Clear()
    {
        StartCoroutine(Ending());
    }

    private IEnumerator Ending()
    {
        this.sound.PlaySound("clear");
        yield return new WaitForSeconds(0.85f);
        this.sound.PlaySound("bingo");
        yield return new WaitForSeconds(2.25f);
        this.sound.PlayMusic("roll");
        this.sound.MusicSource.volume = 0.2f;

        var count = 0;
        this.viewModels.Puzzles.Last().gameObject.SetActive(false);
        var wait = new WaitForEndOfFrame();
        foreach (var image in this.clearImages)
        {
            this.clearMovieView.texture = image;
            for (var i = 0; i < 6; i++)
            {
                yield return wait;
            }
            count++;
            // The fade starts once the image count minus three have been shown, so it overlaps the
            // last three images; with 20 images it starts after the 17th. With three or fewer
            // images no count matches, and no fade starts.
            if (count == (this.clearImages.Count() - 3))
            {
                StartCoroutine(transition.FadeOut("Ending", new Color32(255, 255, 255, 255), 3));
            }
        }
    }
}
