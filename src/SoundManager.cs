using UnityEngine;

/// <summary>
/// Plays the music and the effects on their own channels, at the volumes saved in GameDataSingleton.
/// The first one made is kept across scenes; a later copy removes itself.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private AudioSource bgmSource;
    private AudioSource otherSource;
    private AudioSource playerSource;
    private AudioSource enemySource;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        otherSource = gameObject.AddComponent<AudioSource>();
        playerSource = gameObject.AddComponent<AudioSource>();
        enemySource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// A null clip stops the music.
    /// </summary>
    public void PlayBGM(AudioClip clip)
    {
        if (clip == null)
        {
            bgmSource.Stop();
            return;
        }
        bgmSource.clip = clip;
        bgmSource.volume = Singleton<GameDataSingleton>.Instance.getMusicVolume();
        bgmSource.Play();
    }

    public void PlayOtherEfx(AudioClip clip)
    {
        if (clip != null)
            otherSource.PlayOneShot(clip, Singleton<GameDataSingleton>.Instance.getEfxVolume());
    }

    /// <summary>
    /// A null clip stops the player channel; the last clip stays set, so getPlayerEfxClip still
    /// names it.
    /// </summary>
    public void PlayPlayerEfx(AudioClip clip, bool loop)
    {
        if (clip == null)
        {
            playerSource.Stop();
            return;
        }
        playerSource.clip = clip;
        playerSource.loop = loop;
        playerSource.volume = Singleton<GameDataSingleton>.Instance.getEfxVolume();
        playerSource.Play();
    }

    public void playEnemyEfx(AudioClip clip)
    {
        if (clip != null)
            enemySource.PlayOneShot(clip, Singleton<GameDataSingleton>.Instance.getEfxVolume());
    }

    public AudioClip getPlayerEfxClip()
    {
        return playerSource.clip;
    }
}
