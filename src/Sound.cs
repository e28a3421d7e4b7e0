/*
 * Adds two AudioSources in Awake, a looping one for music and one for effects, and loads clips
 * from Resources "Sounds/<name>" on each call. CarVolume is only a stored number here, not tied to
 * either source.
 */
using UnityEngine;

/// <summary>
/// 声音：背景音乐与音效各用一个音源，音量即音源音量
/// </summary>
public class Sound : Singleton<Sound>
{
    private AudioSource m_Music;
    private AudioSource m_Effect;

    public float MusicVolume
    {
        get { return m_Music.volume; }
        set { m_Music.volume = value; }
    }

    public float EffectVolume
    {
        get { return m_Effect.volume; }
        set { m_Effect.volume = value; }
    }

    // 汽车声音音量
    public float CarVolume { get; set; }

    protected override void Awake()
    {
        base.Awake();
        m_Music = gameObject.AddComponent<AudioSource>();
        m_Music.loop = true;
        m_Effect = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    public void PlayMusic(string name)
    {
        // A new clip replaces the old one, and playback restarts.
        m_Music.clip = Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip;
        m_Music.Play();
    }

    /// <summary>
    /// 播放一次音效
    /// </summary>
    public void PlayEffect(string name)
    {
        m_Effect.PlayOneShot(Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip);
    }

    /// <summary>
    /// 停止关卡中的音乐（bg_music2）
    /// </summary>
    public void StopCarMusic()
    {
        // Stops the single music source, whichever clip it holds.
        m_Music.Stop();
    }
}
