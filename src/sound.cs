using UnityEngine;

/// <summary>
/// The game's sound player. The first copy lives across scenes and every script plays through sd;
/// mute silences every sound, and its state carries into the next scene.
/// </summary>
public class sound : MonoBehaviour
{
    public static sound sd;
    public static bool mute;
    public AudioClip click, startsd, winsd, oversd, eatsd, clearsd, achivesd, popsd, expsd, firesd;
    AudioSource source;

    void Awake()
    {
        // A singleton like promoads: later copies from reloaded scenes remove themselves.
        if (sd == null)
        {
            DontDestroyOnLoad(gameObject);

            sd = this;
        }
        else if (sd != this)
        {
            Destroy(gameObject);
        }

        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Flips mute; the listener's volume silences or restores every source, the pour loop included.
    /// </summary>
    public void ChangeSound()
    {
        mute = !mute;

        if (mute)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    public void PlayClick()
    {
        source.PlayOneShot(click);
    }

    public void PlayStartSd()
    {
        source.PlayOneShot(startsd);
    }

    public void PlayWinSd()
    {
        source.PlayOneShot(winsd);
    }

    public void PlayOverSd()
    {
        source.PlayOneShot(oversd);
    }

    public void PlayEatSd()
    {
        source.PlayOneShot(eatsd);
    }

    public void PlayClearSd()
    {
        source.PlayOneShot(clearsd);
    }

    public void PlayAchiveSd()
    {
        source.PlayOneShot(achivesd);
    }

    public void PlayPopSd()
    {
        source.PlayOneShot(popsd);
    }

    public void PlayExpSd()
    {
        source.PlayOneShot(expsd);
    }

    public void PlayFireSd()
    {
        source.PlayOneShot(firesd);
    }
}
