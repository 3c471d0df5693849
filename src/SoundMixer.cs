/*
 * Holds the music and sound-effect audio sources, their mute flags and the buttons that show those
 * flags. Initialize must run before playback. It reads the mute flags from player preferences,
 * applies them to the sources and buttons, and builds the name-to-clip table that PlayMusic and
 * PlaySound look up. Each setter updates its flag, swaps the visible mute or unmute button of each
 * pair, saves the preference and mutes the source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SoundMixer : MonoBehaviour
{
    public const string MusicMuteKey = "music-mute";
    public const string SoundMuteKey = "sound-mute";

    public AudioSource MusicSource;
    public AudioSource SoundSource;

    public Button MuteButton;
    public Button UmmuteButton;
    public Button MusicMuteButton;
    public Button MusicUmmuteButton;
    public Button SoundMuteButton;
    public Button SoundUmmuteButton;
    [SerializeField]
    public AudioClip[] audioClips;
    private Dictionary<string, AudioClip> clips;

    /// <summary>
    /// Set in Awake, so the last SoundMixer to wake is the one held here.
    /// </summary>
    public static SoundMixer Instance;

    public bool IsMusicMute { get; protected set; }

    public bool IsSoundMute { get; protected set; }

    public bool IsMute
    {
        get
        {
            // True only when both music and sound are muted, so the combined mute button still
            // shows when just one of them is muted.
            return this.IsMusicMute && this.IsSoundMute;
        }
        protected set
        {
            // Sets both flags, so SetMute(false) unmutes music and sound together.
            this.IsMusicMute = value;
            this.IsSoundMute = value;
        }
    }

    public void Awake()
    {
    	Instance = this;
    }

    public void Initialize()
    {
        try
        {
            // Flags are stored as bool.ToString text, and a missing key counts as unmuted. Text
            // that bool.Parse rejects lands in the catch, which resets both flags to unmuted.
            this.IsMusicMute = PlayerPrefs.HasKey(MusicMuteKey) ? bool.Parse(PlayerPrefs.GetString(MusicMuteKey)) : false;
            this.IsSoundMute = PlayerPrefs.HasKey(SoundMuteKey) ? bool.Parse(PlayerPrefs.GetString(SoundMuteKey)) : false;

            this.MusicSource.mute = this.IsMusicMute;
            this.SoundSource.mute = this.IsSoundMute;

            this.UpdateButtonEnable();
        }
        catch (Exception ex)
        {
            Debug.LogError("Load player prefs failed.");
            Debug.LogError(ex);
            PlayerPrefs.SetString(MusicMuteKey, "false");
            PlayerPrefs.SetString(SoundMuteKey, "false");

            this.SetMute(false);
        }
        
        // Rebuilt on every call, and two clips with the same name make Add throw.
        this.clips = new Dictionary<string, AudioClip>();
        foreach (var clip in this.audioClips)
        {
            this.clips.Add(clip.name, clip);
        }
    }

    private void UpdateButtonEnable()
    {
        // Each pair is switched only when both of its buttons are assigned, so a scene may leave
        // out any pair.
        if (this.MuteButton != null && this.UmmuteButton != null)
        {
            this.MuteButton.gameObject.SetActive(!this.IsMute);
            this.UmmuteButton.gameObject.SetActive(this.IsMute);
        }

        if (this.MusicMuteButton != null && this.MusicUmmuteButton != null)
        {
            this.MusicMuteButton.gameObject.SetActive(!this.IsMusicMute);
            this.MusicUmmuteButton.gameObject.SetActive(this.IsMusicMute);
        }

        if (this.SoundMuteButton != null && this.SoundUmmuteButton != null)
        {
            this.SoundMuteButton.gameObject.SetActive(!this.IsSoundMute);
            this.SoundUmmuteButton.gameObject.SetActive(this.IsSoundMute);
        }
    }

    public void SetMute(bool isMuting = true)
    {
        this.IsMute = isMuting;
        this.UpdateButtonEnable();

        PlayerPrefs.SetString(MusicMuteKey, this.IsMusicMute.ToString());
        PlayerPrefs.SetString(SoundMuteKey, this.IsSoundMute.ToString());
        // Save writes the preferences out immediately instead of waiting for the application to
        // quit.
        PlayerPrefs.Save();

        this.MusicSource.mute = this.IsMusicMute;
        this.SoundSource.mute = this.IsSoundMute;
    }

    public void SetMusicMute(bool isMuting = true)
    {
        this.IsMusicMute = isMuting;
        this.UpdateButtonEnable();

        PlayerPrefs.SetString(MusicMuteKey, this.IsMusicMute.ToString());
        PlayerPrefs.Save();

        this.MusicSource.mute = this.IsMusicMute;
    }

    public void SetSoundMute(bool isMuting = true)
    {
        this.IsSoundMute = isMuting;
        this.UpdateButtonEnable();

        PlayerPrefs.SetString(SoundMuteKey, this.IsSoundMute.ToString());
        PlayerPrefs.Save();

        this.SoundSource.mute = this.IsSoundMute;
    }

    public void PlayMusic(string name = "")
    {
        // An empty or unknown name restarts whatever clip is already on the music source.
        if (!string.IsNullOrEmpty(name) && this.clips.ContainsKey(name))
        {
            this.MusicSource.clip = this.clips[name];
        }
        this.MusicSource.Play();
    }

    public void StopMusic()
    {
        this.MusicSource.Stop();
    }

    public void PlaySound(string name)
    {
        // Unknown names are ignored without error.
        if (this.clips.ContainsKey(name))
        {
            this.SoundSource.PlayOneShot(this.clips[name]);
        }
    }

    public void OnMuteButtonClicked()
    {
        this.SetMute(true);
    }

    public void OnUmmuteButtonClicked()
    {
        // Unmutes through the two separate setters, each of which saves its own preference.
        this.SetMusicMute(false);
        this.SetSoundMute(false);
    }

    public void OnMusicMuteButtonClicked()
    {
        this.SetMusicMute(true);
    }

    public void OnMusicUmmuteButtonClicked()
    {
        this.SetMusicMute(false);
    }

    public void OnSoundMuteButtonClicked()
    {
        this.SetSoundMute(true);
    }

    public void OnSoundUmmuteButtonClicked()
    {
        this.SetSoundMute(false);
    }
}
