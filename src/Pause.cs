/*
 * One settings and pause view serves both the start scene and the level. E_Pause toggles it, and
 * only the data "Level" freezes time on show, while Hide always sets timeScale back to 1. The
 * music and sound switches are saved as the strings "true" and "false" and mirrored in the volumes
 * and on-marks. Restart and Home hide first, so time runs again before the scene changes.
 */
using UnityEngine;

/// <summary>
/// 设置界面（开始场景）与关卡中的暂停界面
/// </summary>
public class Pause : View
{
    public GameObject musicOn; // 音乐开启标记
    public GameObject soundOn; // 音效开启标记

    public override string Name
    {
        get { return Consts.V_Pause; }
    }

    // 继续（开始场景中即关闭）
    public void Resume()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Hide();
    }

    public void Restart()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Hide();
        // The current golds are saved as TempGolds before the level reloads.
        PlayerPrefs.SetInt("TempGolds", Saver.GetGolds());
        Singleton<Game>.Instance.LoadScene(3);
    }

    public void Home()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        Hide();
        Singleton<Game>.Instance.LoadScene(2);
    }

    // 音乐开关
    public void OnClickMusic()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        // Any saved value other than "true", unset included, counts as off, so the click turns it
        // on.
        bool on = Saver.GetMusicSwitch() != "true";
        Saver.SetMusicSwitch(on ? "true" : "false");
        Singleton<Game>.Instance.Sound.MusicVolume = on ? 1f : 0f;
        musicOn.SetActive(on);
    }

    // 音效开关
    public void OnClickSound()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        bool on = Saver.GetVolumeSwitch() != "true";
        Saver.SetVolumeSwitch(on ? "true" : "false");
        Singleton<Game>.Instance.Sound.EffectVolume = on ? 1f : 0f;
        // The sound switch also sets the car volume.
        Singleton<Game>.Instance.Sound.CarVolume = on ? 1f : 0f;
        soundOn.SetActive(on);
    }

    /// <summary>
    /// isLevel: 关卡中暂停，停止时间
    /// </summary>
    public void Show(bool isLevel)
    {
        if (isLevel)
        {
            Time.timeScale = 0;
        }
        gameObject.SetActive(true);
        // The marks are read from the saved switches each time the view opens.
        musicOn.SetActive(Saver.GetMusicSwitch() == "true");
        soundOn.SetActive(Saver.GetVolumeSwitch() == "true");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_Pause);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_Pause);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_Pause:
                // LevelCanvas.Pausing 发送 "Level"，开始界面的设置按钮不带数据
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show("Level".Equals(data));
                }
                break;
        }
    }
}
