/*
 * Serializable settings records that copy their stored video and sound values into static fields
 * on SettingControl_Script when SDInstall is called. DefaultSaveData holds one record of each kind
 * and installs video before sound. The field initializers give the values a freshly constructed
 * record starts with: 60 FPS limit, VSync 1, 1920x1080 at 60 Hz, windowed, and full volume on
 * every channel.
 */
using UnityEngine;

[System.Serializable]
public class VideoSaveData : ISDInstall
{
    //FullScreen 是一個特別值，如果有寫進這邊的話就從ISDInstall去強制初始化全螢幕。
    public int FPSLimitSD = 60;
    public int VSyncCountSD = 1;
    public Vector2 ResolutionSD = new Vector2(1920, 1080);
    public int RefreshRateSD = 60;
    public bool FullScreenSD;
    public VideoSaveData()
    {

    }
    public void SDInstall()
    {
        // The stored Vector2 is turned into a Unity Resolution by rounding each axis, so 1919.6
        // becomes 1920.
        Resolution RS = new Resolution();
        RS.width = Mathf.RoundToInt(ResolutionSD.x);
        RS.height = Mathf.RoundToInt(ResolutionSD.y);
        RS.refreshRate = RefreshRateSD;
        SettingControl_Script.FPSLimit = FPSLimitSD;
        SettingControl_Script.VSyncCount = VSyncCountSD;
        SettingControl_Script.Resolution = RS;
        SettingControl_Script.FullScreen = FullScreenSD;
    }
}
[System.Serializable]
public class SoundSaveData : ISDInstall
{
    public float MasterVolumeSD = 1;
    public float MusicVolumeSD = 1;
    public float SoundVolumeSD = 1;
    public float VoiceVolumeSD = 1;
    public SoundSaveData()
    {

    }
    public void SDInstall()
    {
        SettingControl_Script.MasterVolume = MasterVolumeSD;
        SettingControl_Script.MusicVolume = MusicVolumeSD;
        SettingControl_Script.SoundVolume = SoundVolumeSD;
        SettingControl_Script.VoiceVolume = VoiceVolumeSD;
    }
}
[System.Serializable]
public class DefaultSaveData : ISDInstall
{
    public VideoSaveData VideoSD;
    public SoundSaveData SoundSD;
    public void SDInstall()
    {
        // Both members must be assigned before this runs; a null VideoSD throws before any sound
        // value is installed.
        VideoSD.SDInstall();
        SoundSD.SDInstall();
    }
}
