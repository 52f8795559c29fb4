/*
 * Plays one background track at a time from the AudioSource children, matching each child's
 * GameObject name to a BGMType value. Both the on/off switch and the last track played persist in
 * PlayerPrefs. Turning music off stops every source and mutes the AudioListener; turning it on
 * unmutes and replays the last track.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<BGMManager> finder = new ComponentFinderWithTag<BGMManager>("BGMManager");

    static bool bgmEnabled
    {
        // The value is stored as the string bool.ToString produces and defaults to true; a stored
        // string that bool.Parse cannot read throws.
        get { return bool.Parse(PlayerPrefs.GetString("bgmEnabled", bool.TrueString)); }
        set { PlayerPrefs.SetString("bgmEnabled", value.ToString()); }
    }

    static BGMType lastBGM
    {
        get { return (BGMType)System.Enum.Parse(typeof(BGMType), PlayerPrefs.GetString("lastBGM", BGMType.Main.ToString())); }
        set { PlayerPrefs.SetString("lastBGM", value.ToString()); }
    }

    AudioSource[] _bgms;
    BGMType? _currentBGM;

    public bool GetBGMEnabled()
    {
        return bgmEnabled;
    }

    public void SetBGMEnabled(bool value)
    {
        bgmEnabled = value;
        if(bgmEnabled)
        {
            PlayLastBGM();
            AudioListener.volume = 1;
        }
        else
        {
            StopAllBGMs();
            AudioListener.volume = 0;
        }
    }

    public void PlayBGM(BGMType bgmType)
    {
        // Skips when music is off or the track is already current. Otherwise it plays the matching
        // source, stops all others and records the track as both current and last. StopAllBGMs
        // clears current, so the same track can start again afterwards.
        if(bgmEnabled && _currentBGM != bgmType)
        {
            foreach(var bgm in _bgms)
            {
                if(bgm.name == bgmType.ToString())
                {
                    bgm.Play();
                }
                else
                {
                    bgm.Stop();
                }
            }
            _currentBGM = lastBGM = bgmType;
        }
    }

    void Awake()
    {
        _bgms = GetComponentsInChildren<AudioSource>();
        if(bgmEnabled)
        {
            // Overwriting lastBGM makes every launch begin with Main; _currentBGM is still null
            // here, so PlayBGM does not skip it.
            lastBGM = BGMType.Main; // 強制的にメインBGMから再生
            PlayLastBGM();
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    void StopAllBGMs()
    {
        foreach(var bgm in _bgms)
        {
            bgm.Stop();
        }

        _currentBGM = null;
    }

    void PlayLastBGM()
    {
        PlayBGM(lastBGM);
    }
}
