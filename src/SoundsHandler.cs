using UnityEngine;

public class SoundsHandler : MonoBehaviour {

    /// <summary>
    /// Used to make the SC Class being a singlton class.
    /// To Access any thing externally call this class using SoundsHandler.Instance.
    /// </summary>
    public static SoundsHandler Instance;

    /// <summary>
    /// The background sound source.
    /// This will play the different different background sounds for the game.
    /// </summary>
    [SerializeField]
    private AudioSource _BGSoundsource;
    /// <summary>
    /// The effects soundssource.
    /// This will play the sound effect like sound effect will be play in Button clicks, Music plzz.
    /// </summary>
    [SerializeField]
    private AudioSource _EffectsSoundssource;

    /// <summary>
    /// Array of clip, Just put all the background clips in this array.
    /// </summary>
    public AudioClip[] _BGSounds;
    public AudioClip _ButtonSound;
    public AudioClip _LFSound;
    public AudioClip _LCSound;
    public AudioClip _LF_RESUMESound;
    public AudioClip _ArrowPull;
    public AudioClip[] _ArrowHit;
    public AudioClip _ArrowRelease;

    private float BGVolume = 0.5f;
    private eBGSoundSource mState = eBGSoundSource.NOSound;

    /// <summary>
    /// Awake this instance.
    /// Primarly Register  the static veriable SoundsHandler is used to make the SC Class being a singlton class.
    /// To Access any thing externally call this class using SoundsHandler.Instance.
    /// </summary>
    void Awake()
    {
        // The last instance to wake replaces Instance, and DontDestroyOnLoad keeps it across scene
        // loads.
        Instance = this;
        DontDestroyOnLoad(this);
        SetSoundOnAwake();
    }

    /// <summary>
    /// Toggles between 1 and 0, which is stored in player preferences and used directly as a
    /// volume.
    /// </summary>
    public void ChangeSoundState()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }

        _EffectsSoundssource.volume = StaticVariables.iSoundStatus;


        // Background music keeps the cap of the track playing: 0.25 in gameplay, else 0.5.
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, mState == eBGSoundSource.GamePlay ? 0.25f : 0.5f);
        updateVolumeItween(BGVolume);
        // The listener volume mutes or unmutes all audio at once, whatever each source is set to.
        AudioListener.volume = StaticVariables.iSoundStatus;

    }

    private void SetSoundOnAwake()
    {
        _EffectsSoundssource.volume = StaticVariables.iSoundStatus;
        // Caps background music at 0.5, so a status of 1 gives 0.5 and a status of 0 gives 0.
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.5f);
        updateVolumeItween(BGVolume);
    }
    /****************************************************
    *  Background Music
    ****************************************************/
    public void OnChangeBGSound(eBGSoundSource mSource)
    {
        // Asking for the track already playing does nothing, so the music is not restarted.
        if (mState == mSource)
            return;

        mState = mSource;
        if (mSource == eBGSoundSource.NOSound)
        {
            _BGSoundsource.Stop();
            return;
        }
        // The enum value is used as the index into _BGSounds, so the array order must match the
        // enum order.
        _BGSoundsource.clip = _BGSounds[(int)mSource];
        _BGSoundsource.Play();
        // Volume starts at 0 so the fade below ramps it up from silence.
        _BGSoundsource.volume = 0.0f;
        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.5f);
        if (mSource == eBGSoundSource.GamePlay)
        {
            // Gameplay music is capped lower, at 0.25, than the other tracks.
            BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.25f);
        }
        FadeVolumeOfBG(false);
    }

    public void FadeVolumeOfBG(bool FadeOut)
    {
        float targetVolume = 0;
        if (FadeOut)
        {
            targetVolume = 0.0f;
        }
        else
        {
            targetVolume = BGVolume;
        }
        // The fade goes from the current volume over 3 s, so a fade started midway continues from
        // where the last one stopped.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", targetVolume, "time", 3.0f,
                                  "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween", "onupdatetarget", gameObject));
    }

    public void updateVolumeItween(float volume)
    {
        _BGSoundsource.volume = volume;
    }

    public void OnPlayEffect(eEffectSoundSource mEffects)
    {
        switch (mEffects)
        {
            case eEffectSoundSource.Button:
                PlayButtonSound();
                break;
            case eEffectSoundSource.LevelFail:
                PlayLevelFail();
                break;
            case eEffectSoundSource.LevelFailResume:
                PlayLevelFailResume();
                break;
            case eEffectSoundSource.LevelComplete:
                PlayLevelComplete();
                break;
            case eEffectSoundSource.ArrowHit:
                PlayArrowHit();
                break;
            case eEffectSoundSource.ArrowPull:
                PlayArrowPull();
                break;
            case eEffectSoundSource.ArrowRelease:
                PlayArrowRelease();
                break;

        }
    }

    private void PlayButtonSound()
    {
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    private void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }

    private void PlayLevelFail()
    {
        _EffectsSoundssource.PlayOneShot(_LFSound);
    }

    private void PlayLevelFailResume()
    {
        _EffectsSoundssource.PlayOneShot(_LF_RESUMESound);
    }

    private void PlayArrowPull()
    {
        _EffectsSoundssource.PlayOneShot(_ArrowPull);
    }

    private void PlayArrowRelease()
    {
        _EffectsSoundssource.PlayOneShot(_ArrowRelease);
    }

    private void PlayArrowHit()
    {
        // The int overload of Random.Range excludes the maximum, so every index stays within
        // _ArrowHit.
        int ind = Random.Range(0, _ArrowHit.Length);
        _EffectsSoundssource.PlayOneShot(_ArrowHit[ind]);
    }

}
