/*
 * Static front for player settings: four volume properties read and write exposed parameters of
 * the mixer loaded from Resources as "Main", converting between a 0–1 scale and mixer values with
 * ToVolumeNormalize and ToVolumeFloat. The screen, frame-rate and vsync properties pass straight
 * through to Screen, Application and QualitySettings. BackgroundPaused is a shared flag that the
 * sound and effect coroutines in IEanimation_Script wait on before destroying their objects.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 这个脚本用于游戏的保存设定。
/// </summary>
public static class SettingControl_Script
{
    /// <summary>
    /// 所有声音渠道的MixerAsset
    /// </summary>
    public static AudioMixer MainMixer = Resources.Load<AudioMixer>("Main");
    /// <summary>
    /// 主声音渠道的声音大小[0,1]
    /// </summary>
    public static float MasterVolume
    {
        get
        {
            float a = 0;
            // If the mixer has no exposed parameter by this name, GetFloat returns false and a
            // stays 0, which is then converted as if it were the stored value.
            MainMixer.GetFloat("MasterVolume", out a);
            return a.ToVolumeNormalize();
        }
        set
        {
            // The write only reaches the mixer when a parameter with this exact name is exposed on
            // it.
            MainMixer.SetFloat("MasterVolume", value.ToVolumeFloat());
        }
    }
    /// <summary>
    /// 音乐声音渠道的声音大小[0,1]
    /// </summary>
    public static float MusicVolume
    {
        get
        {
            float a = 0;
            MainMixer.GetFloat("MusicVolume", out a);
            return a.ToVolumeNormalize();
        }
        set
        {
            MainMixer.SetFloat("MusicVolume", value.ToVolumeFloat());
        }
    }
    /// <summary>
    /// 音效声音渠道的声音大小[0,1]
    /// </summary>
    public static float SoundVolume
    {
        get
        {
            float a = 0;
            MainMixer.GetFloat("SoundVolume", out a);
            return a.ToVolumeNormalize();
        }
        set
        {
            MainMixer.SetFloat("SoundVolume", value.ToVolumeFloat());
        }
    }
    /// <summary>
    /// 语音声音渠道的声音大小[0,1]
    /// </summary>
    public static float VoiceVolume
    {
        get
        {
            float a = 0;
            MainMixer.GetFloat("VoiceVolume", out a);
            return a.ToVolumeNormalize();
        }
        set
        {
            MainMixer.SetFloat("VoiceVolume", value.ToVolumeFloat());
        }
    }
    /// <summary>
    /// 游戏画面分辨率
    /// </summary>
    public static Resolution Resolution
    {
        get => Screen.currentResolution;
        // Passes the current FullScreen state, so changing resolution does not toggle full screen.
        set => Screen.SetResolution(value.width, value.height, FullScreen, value.refreshRate);
    }
    /// <summary>
    /// 游戏画面是否进入全屏模式
    /// </summary>
    public static bool FullScreen
    {
        get => Screen.fullScreen;
        set => Screen.fullScreen = value;
    }
    /// <summary>
    /// 游戏画面的全屏模式
    /// </summary>
    public static FullScreenMode FullScreenMode
    {
        get => Screen.fullScreenMode;
        set => Screen.fullScreenMode = value;
    }
    /// <summary>
    /// 游戏FPS的上限，在VSync为0时有效
    /// </summary>
    public static int FPSLimit
    {
        get => Application.targetFrameRate;
        set => Application.targetFrameRate = value;
    }
    /// <summary>
    /// 游戏画面的VSync值
    /// </summary>
    public static int VSyncCount
    {
        get => QualitySettings.vSyncCount;
        set => QualitySettings.vSyncCount = value;
    }
    /// <summary>
    /// 游戏是否进入暂停状态，暂停指有关的一些动画效果
    /// </summary>
    public static bool BackgroundPaused;
}
