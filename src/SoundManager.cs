using UnityEngine;

public enum GameSound
{
    Click,
    Star
}

/// <summary>
/// Persistent singleton that plays each game sound's clip, indexed by GameSound, through its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource m_pAudioSource;
    public AudioClip[] m_arrayClips;

    private static SoundManager m_instance = null;

    public static SoundManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance == null)
            m_instance = this;
        else if (m_instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    public void PlayGameSound(GameSound eSound, float fVolume)
    {
        m_pAudioSource.PlayOneShot(m_arrayClips[(int)eSound], fVolume);
    }
}
