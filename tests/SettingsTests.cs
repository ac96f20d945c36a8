/*
 * Starts scene 1 and tests the cloud save, Steam achievements, the volume slider, the full-screen
 * toggle, the store button and Quit through the player's clicks. The state set by these actions is
 * checked in memory, in the local save file and in the cloud folder that Game points
 * STEAM_CLOUD_DIR at. The last test calls the volume and rounding conversions directly and moves
 * the slider's handle at its two ends.
 */
using System;
using System.IO;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// The cloud save, achievements, settings and Steam through the player's scene 1; then the
/// conversions they rest on.
/// </summary>
public class SettingsTests
{
    const string UI = "Scene/MainPage/UI/";

    [Fact]
    public void CloudSaveWinsAndIsCopiedToTheLocalFile()
    {
        using var g = new Game();
        File.WriteAllText(g.SaveFile, Game.SaveJson(1));
        File.WriteAllText(g.CloudFile, Game.SaveJson(3));
        g.Started();
        Assert.True(Game.Save.OverAllSD.GameSD.LevelSD[2].ClearedSD);
        Assert.True(Game.Get<Collider2D>("Scene/MainPage/LevelController/Level3").enabled);
        Assert.True(File.ReadAllText(g.SaveFile).JsonToClass<OverAllSaveData>().GameSD.LevelSD[2].ClearedSD);
    }

    [Fact]
    public void Achievements_AreSetAndStoredOnce()
    {
        using var g = new Game();
        // The second unlock of the same id must not add a second line to the achievements file.
        SteamController_Script.AchUnlock("NEW_ACHIEVEMENT_1_5");
        SteamController_Script.AchUnlock("NEW_ACHIEVEMENT_1_5");
        SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_5", out bool unlocked);
        Assert.True(unlocked);
        Assert.Equal(new[] { "NEW_ACHIEVEMENT_1_5" }, File.ReadAllLines(Path.Combine(g.Dir, "Cloud", "achievements.txt")));
    }

    [Fact]
    public void TheSliderSetsMasterVolumeAndTheDragEndSaves()
    {
        using var g = new Game();
        // A saved volume of 0.5 puts the handle at local x 0, because the slider runs from -0.5 to
        // 0.5.
        File.WriteAllText(g.SaveFile, Game.SaveJson(0, "", "\"MasterVolumeSD\":0.5"));
        g.Started();
        Transform sound = Game.Find(UI + "Sound");
        Transform slider = sound.Find("Slider");
        g.Click(sound);
        g.Player.Wait(1);
        Assert.True(slider.gameObject.activeSelf);
        Assert.Equal(sound.position.x - 1.5f, slider.position.x, 2);
        Assert.Equal(0, slider.Find("Circle").localPosition.x, 3);

        // Dragging the handle to local -0.25 sets the volume to 0.25. The new value is in the
        // in-memory save, in SettingControl_Script.MasterVolume and in the save file once the drag
        // ends.
        g.Drag(slider.Find("Circle").position, slider.TransformPoint(new Vector3(-0.25f, 0)));
        Assert.Equal(0.25f, Game.Save.OverAllSD.DefaultSD.SoundSD.MasterVolumeSD, 3);
        Assert.Equal(0.25f, SettingControl_Script.MasterVolume, 3);
        Assert.Equal(0.25f, File.ReadAllText(g.SaveFile).JsonToClass<OverAllSaveData>().DefaultSD.SoundSD.MasterVolumeSD, 3);

        g.Click(sound);
        g.Player.Wait(1);
        Assert.False(slider.gameObject.activeSelf);
    }

    [Fact]
    public void FullScreenTogglesSavesAndIsAppliedOnTheNextStart()
    {
        using var g = new Game().Started();
        // A start with no saved video settings leaves the screen windowed, even though Game set it
        // to full screen before the start.
        Assert.False(Screen.fullScreen);
        Directory.Delete(Path.GetDirectoryName(g.SaveFile));    // the first save makes the folder
        g.Click(UI + "FullScreen");
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        g.Player.Wait(1);
        g.Click(UI + "FullScreen");
        // The second click goes windowed at 1600x900 and writes that to the cloud save. The next
        // start applies it over the 1920x1080 full screen set just before.
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        var saved = File.ReadAllText(g.CloudFile).JsonToClass<OverAllSaveData>().DefaultSD.VideoSD;
        Assert.Equal((1600f, 900f, false), (saved.ResolutionSD.x, saved.ResolutionSD.y, saved.FullScreenSD));

        Screen.SetResolution(1920, 1080, true, 60);
        g.Started();
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void StoreOpensTheStorePageInTheOverlay()
    {
        using var g = new Game().Started();
        string output = Game.Output(() => g.Click(UI + "Store"));
        Assert.Contains("Steam overlay: " + DataPlaceHolder_Script.odata.WebUrp, output);
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        using var g = new Game().Started();
        g.Click(UI + "Quit");
        Assert.True(PlayerLoop.QuitRequested);
        float time = Time.time;
        g.Player.Wait(1);
        // After Quit, play time no longer advances while the player waits.
        Assert.Equal(time, Time.time);
    }

    [Fact]
    public void Rules_VolumeConversionsRoundingAndSliderEnds()
    {
        // These values agree with 20 × log10 of the volume (0.5 gives -6.0206 dB), with 0 giving a
        // floor of -144. ToVolumeNormalize inverts this, and -144 comes back as 0 within 5 places.
        // ToFloatingPoint rounds to the given number of places.
        Assert.Equal(-144, 0f.ToVolumeFloat());
        Assert.Equal(-6.0206f, 0.5f.ToVolumeFloat(), 3);
        Assert.Equal(0, 1f.ToVolumeFloat());
        Assert.Equal(1, 0f.ToVolumeNormalize());
        Assert.Equal(0.5f, (-6.0206f).ToVolumeNormalize(), 3);
        Assert.Equal(0, (-144f).ToVolumeNormalize(), 5);
        Assert.Equal(0.26f, 0.256f.ToFloatingPoint(2));
        Assert.Equal(0.25f, 0.254f.ToFloatingPoint(2));

        using var g = new Game().Started();
        var slider = Game.Get<InteractSliderFunction_Script>(UI + "Sound/Slider");
        slider.value = 0;
        // Value 0 puts the handle at local x -0.5 and value 1 puts it at 0.5. A handle placed past
        // the end, at 0.9, still reads as 1.
        Assert.Equal(-0.5f, slider.SliderChildObject.localPosition.x);
        slider.value = 1;
        Assert.Equal(0.5f, slider.SliderChildObject.localPosition.x);
        slider.SliderChildObject.localPosition = new Vector3(0.9f, 0);
        Assert.Equal(1, slider.value);
    }
}
