/*
 * Holds the game's music and sound-effect clips and plays them on two AudioSources, one for music
 * and one for effects. Awake keeps the first instance in a static field, destroys later copies,
 * and keeps the object across scene loads. Start sets both volumes to full and plays the main-menu
 * music. PlayMusic and PlaySound choose a clip by integer id. The toggle methods flip each volume
 * between 0 and 1 and report the new state.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
    public static SoundManager soundManager;

    //List of All Sounds
    public AudioClip mainMenuMusic;
    public AudioClip gamePlayMusic;
    public AudioClip buttonSound;
    public AudioClip levelCompleteSound; //player won game music
    public AudioClip levelFailSound;
    public AudioClip doorOpenSound;
    public AudioClip doorCloseSound;

    public AudioSource musicAudioSource;
    public AudioSource soundAudioSource;
    private float musicVol;
    private float soundVol;
    private bool isMusicON;
    private bool isSoundON;

    private SoundManager()
    {
    }
    
    public static SoundManager Instance
    {
        get
        {
            // Returns whatever Awake stored, and is null until an instance's Awake has run.
            return soundManager;
        }
    }

    void Awake()
    {
        if (soundManager == null)
        {
            soundManager = this;
        }
        else if (soundManager != this)
        {
            Destroy(gameObject);
        }

        // Keeps the object alive when a new scene loads, so the music does not restart.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        musicVol = 1.0f;
        soundVol = 1.0f;
        isMusicON = true;
        isSoundON = true;
        PlayMusic(0);
    }

    public void PlayMusic(int musicID)
    {       
        // Only ids 0 and 1 set a clip. Any other id leaves the clip as it was, but Play still
        // restarts it.
        switch (musicID)
        {
            case 0:
                musicAudioSource.clip = mainMenuMusic;
				musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;                
                break;

            case 1:
                musicAudioSource.clip = gamePlayMusic;
				musicAudioSource.mute = false;
                musicAudioSource.volume = musicVol;
                break;
        }
        musicAudioSource.Play();
    }

    /// <summary>
    /// Ids are 0 button, 1 level fail, 2 level complete, 3 door open and 4 door close. Ids 1 and 2
    /// mute the music, and only PlayMusic unmutes it. Any other id plays nothing.
    /// </summary>
    public void PlaySound(int soundID)
    {       
        switch (soundID)
        {
            case 0:
                StartCoroutine(PlaySoundWithDelay(buttonSound, 0, 1, soundVol));
                break;
            case 1:
				musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelFailSound, 0, 1, soundVol));
                break;
            case 2:
                musicAudioSource.mute = true;
                StartCoroutine(PlaySoundWithDelay(levelCompleteSound, 0, 1, soundVol));
                break;
            case 3:
                StartCoroutine(PlaySoundWithDelay(doorOpenSound, 0, 1, soundVol));
                break;
            case 4:
                StartCoroutine(PlaySoundWithDelay(doorCloseSound, 0, 1, soundVol));
                break;

        }

    }

    IEnumerator PlaySoundWithDelay(AudioClip pAudioClip, float delay, float pitch, float vol)
    {
        yield return new WaitForSeconds(delay);
        // Every effect shares soundAudioSource, so a new effect cuts off one still playing.
        soundAudioSource.clip = pAudioClip;
        soundAudioSource.pitch = pitch;
        soundAudioSource.volume = vol;
        soundAudioSource.Play();

    }

    public int ToggleMusicVolum()
    {
        // Returns 0 after muting and 1 after turning music on. PlayMusic reads musicVol too, so
        // the setting holds for later tracks.
        if (musicVol > 0)
        {
            musicVol = 0;
            isMusicON = false;
            musicAudioSource.volume = musicVol;
            return 0;
        }
        else
        {
            musicVol = 1.0f;
            isMusicON = true;
            musicAudioSource.volume = musicVol;
            return 1;
        }
    }

    public int ToggleSoundVolum()
    {
        if (soundVol > 0)
        {
            soundVol = 0;
            isSoundON = false;
        }
        else
        {
            soundVol = 1;
            isSoundON = true;
        }
        soundAudioSource.volume = soundVol;
        // soundVol is always 0 or 1 here, so the cast gives the new state. PlaySound also passes
        // soundVol to each effect.
        return (int)soundVol;
    }

    public bool isSoundOnOff()
    {
        return isSoundON;
    }

    public bool isMusicOnOff()
    {
        return isMusicON;
    }

}
