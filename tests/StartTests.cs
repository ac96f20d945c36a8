/*
 * Drives the game through its player to check the start-up path: the logo scene's timed effects
 * and its hand-off to the game scene, loading a local save and applying its settings, and the
 * level choose page's clickable levels and paging. The tests end by entering a level, either as
 * shuffled shards or as the whole picture. Static state such as Game.Save,
 * SubFunction.currentlevelshow and PuzzleController_Script is read right after each Game is built.
 * So each assertion relies on the most recently created Game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.VFX;
using Xunit;

/// <summary>
/// The logo, start-up, the level choose page, paging and entering a level, through the player.
/// </summary>
public class StartTests
{
    /// <summary>
    /// The waits add up: nothing has burst at 0.2 s, and the burst and sound are there at 0.4 s.
    /// The logo is fully on at 0.9 s and r18 still hidden. r18 is fully shown at 2.6 s. At 4.4 s
    /// the logo has faded but the game is not loaded, and by 4.6 s it is.
    /// </summary>
    [Fact]
    public void LogoFadesInBurstsAndLoadsTheGameAt4_5Seconds()
    {
        using var g = new Game();
        g.Player.Scene(0);
        var logo = GameObject.Find("Logo").GetComponent<SpriteRenderer>();
        var r18 = GameObject.Find("r18").GetComponent<SpriteRenderer>();
        var vfx = GameObject.Find("VFX").GetComponent<VisualEffect>();
        g.Player.Wait(0.2f);
        Assert.Empty(vfx.SentEvents);
        g.Player.Wait(0.2f);
        Assert.Equal(new[] { "OneShotBurst" }, vfx.SentEvents);
        Assert.True(GameObject.Find("Sound").GetComponent<AudioSource>().isPlaying);
        g.Player.Wait(0.5f);
        Assert.Equal(1, logo.material.GetFloat("_State"), 3);
        Assert.Equal(0, r18.color.a);
        g.Player.Wait(1.7f);
        Assert.Equal(1, r18.color.a, 3);
        g.Player.Wait(1.8f);
        Assert.Null(GameObject.Find("SaveLoadData"));
        Assert.True(logo.color.a < 0.01f);
        g.Player.Wait(0.2f);
        Assert.NotNull(GameObject.Find("SaveLoadData"));
        // Unity's == on a destroyed object compares equal to null, so this checks that the logo
        // was destroyed, not just dropped.
        Assert.True(logo == null);
    }

    /// <summary>
    /// The first SaveJson argument 2 shows up as levels 0 and 1 cleared and level 2 not, checked
    /// only over the first three entries.
    /// </summary>
    [Fact]
    public void LocalSaveIsLoadedAndItsSettingsApplied()
    {
        using var g = new Game();
        File.WriteAllText(g.SaveFile, Game.SaveJson(2,
            "\"FPSLimitSD\":30,\"VSyncCountSD\":0,\"ResolutionSD\":{\"x\":1600,\"y\":900},\"RefreshRateSD\":50,\"FullScreenSD\":false",
            "\"MasterVolumeSD\":0.5,\"MusicVolumeSD\":0.25,\"SoundVolumeSD\":1,\"VoiceVolumeSD\":0"));
        g.Player.Scene(1);
        g.Player.Wait(0.1f);
        Assert.Equal(new[] { true, true, false }, Game.Save.OverAllSD.GameSD.LevelSD.Take(3).Select(l => l.ClearedSD));
        Assert.Equal((1600, 900, 50, false), (Screen.width, Screen.height, Screen.currentResolution.refreshRate, Screen.fullScreen));
        Assert.Equal((30, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
        SettingControl_Script.MainMixer.GetFloat("MasterVolume", out float master);
        SettingControl_Script.MainMixer.GetFloat("VoiceVolume", out float voice);
        // A volume of 0.5 reaches the mixer as about -6.02 dB, which is 20·log10(0.5).
        Assert.Equal(-6.02f, master, 2);
        Assert.Equal(-144, voice);
        Assert.Equal(0.25f, SettingControl_Script.MusicVolume, 3);
        // Loading a local save also writes the cloud file, whose copy keeps level 1 cleared.
        Assert.True(File.ReadAllText(g.CloudFile).JsonToClass<OverAllSaveData>().GameSD.LevelSD[1].ClearedSD);
    }

    /// <summary>
    /// With no save file, the level list is still sized to Scenes.LevelCount with nothing cleared,
    /// and no cloud file is written.
    /// </summary>
    [Fact]
    public void FreshStartKeepsTheSceneDefaults()
    {
        using var g = new Game();
        g.Player.Scene(1);
        g.Player.Wait(0.1f);
        Assert.Equal(Scenes.LevelCount, Game.Save.OverAllSD.GameSD.LevelSD.Length);
        Assert.DoesNotContain(Game.Save.OverAllSD.GameSD.LevelSD, l => l.ClearedSD);
        Assert.Equal((1920, 1080, 60, 1), (Screen.width, Screen.height, Application.targetFrameRate, QualitySettings.vSyncCount));
        Assert.Equal(1, SettingControl_Script.MasterVolume, 3);
        Assert.False(File.Exists(g.CloudFile));
    }

    /// <summary>
    /// With nothing cleared, only Level0 takes clicks. Level1 is desaturated at scale 1.2, and a
    /// click on it leaves the level page closed. After one cleared level, Level1 opens as
    /// PuzzleIndex 1 while Level2 stays locked.
    /// </summary>
    [Fact]
    public void OnlyClearedAndTheNextPlayableLevelTakeAClick()
    {
        using var g = new Game().Started();
        Transform level1 = Game.Find("Scene/MainPage/LevelController/Level1");
        Assert.True(Game.Get<Collider2D>("Scene/MainPage/LevelController/Level0").enabled);
        Assert.False(level1.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, level1.GetComponent<SpriteRenderer>().material.GetFloat("_Saturation"));
        Assert.Equal(1.2f, level1.localScale.x, 3);
        Assert.Equal(0, Game.Find("Scene/MainPage/NameSign").position.y + 4.8f, 3);
        g.Click(level1);
        g.Player.Wait(1);
        Assert.False(Game.Find("Scene/LevelPage").gameObject.activeSelf);

        using var cleared = new Game();
        File.WriteAllText(cleared.SaveFile, Game.SaveJson(1));
        cleared.Started();
        level1 = Game.Find("Scene/MainPage/LevelController/Level1");
        Assert.True(level1.GetComponent<Collider2D>().enabled);
        Assert.Equal(1, level1.GetComponent<SpriteRenderer>().material.GetFloat("_Saturation"));
        Assert.False(Game.Get<Collider2D>("Scene/MainPage/LevelController/Level2").enabled);
        cleared.Click(level1);
        cleared.Player.Wait(1);
        Assert.True(Game.Find("Scene/LevelPage").gameObject.activeSelf);
        Assert.Equal(1, PuzzleController_Script.PuzzleIndex);
    }

    /// <summary>
    /// Next and RightArrow move one page. Shown levels sit at their Dpos, while the other page is
    /// pushed aside (level0 to x -22, level12 to x 10). At the last page the Next collider turns
    /// off.
    /// </summary>
    [Fact]
    public void PagesMoveByButtonAndArrowsAndStopAtTheEnds()
    {
        using var g = new Game().Started();
        Transform level0 = Game.Find("Scene/MainPage/LevelController/Level0");
        Transform level12 = Game.Find("Scene/MainPage/LevelController/Level12");
        g.Click("Scene/MainPage/LevelChoose_Next");
        g.Player.Wait(1);
        Assert.Equal(1, SubFunction.currentlevelshow);
        Assert.Equal(level12.GetComponent<ObjectDefault_Script>().Dpos, level12.position);
        Assert.Equal(-22, level0.position.x, 3);
        Assert.False(Game.Get<Collider2D>("Scene/MainPage/LevelChoose_Next").enabled);

        // Both the key and the direct call are tried at the last page. The page stays at 1 and the
        // call logs that Next is not available.
        string log = Game.Output(() =>
        {
            g.Player.Key("RightArrow");
            InteractStaticFunction_Script.LevelChoose_Next();
        });
        Assert.Equal(1, SubFunction.currentlevelshow);
        Assert.Contains("LevelChoose Next is not available!", log);

        g.Player.Key("LeftArrow");
        g.Player.Wait(1);
        Assert.Equal(0, SubFunction.currentlevelshow);
        Assert.Equal(level0.GetComponent<ObjectDefault_Script>().Dpos, level0.position);
        Assert.Equal(10, level12.position.x, 3);
        g.Player.Key("RightArrow");
        g.Player.Wait(1);
        Assert.Equal(1, SubFunction.currentlevelshow);

        // With 15 levels the pages hold 12 and 3. Leaving page 0 sends level11 to x -10, and going
        // back sends level14 to x 18, not the 10 seen with a full page.
        using var odd = new Game(15).Started();     // the last page holds three levels
        Transform level11 = Game.Find("Scene/MainPage/LevelController/Level11");
        Transform level14 = Game.Find("Scene/MainPage/LevelController/Level14");
        odd.Player.Key("RightArrow");
        odd.Player.Wait(1);
        Assert.Equal(level14.GetComponent<ObjectDefault_Script>().Dpos, level14.position);
        Assert.Equal(-10, level11.position.x, 3);
        odd.Player.Key("LeftArrow");
        odd.Player.Wait(1);
        Assert.Equal(level11.GetComponent<ObjectDefault_Script>().Dpos, level11.position);
        Assert.Equal(18, level14.position.x, 3);
    }

    /// <summary>
    /// An uncleared level is split into 12 shards here. Their CurrentValue fields are a permutation
    /// of 0..11, and each shard sits at PosSort of its own value.
    /// </summary>
    [Fact]
    public void UnclearedLevelOpensAsShuffledShards()
    {
        using var open = Game.Enter(3, 3);
        Transform tex = Game.Find("Scene/LevelPage/PuzzleTex");
        Assert.Equal(12, tex.childCount);
        var shards = PuzzleController_Script.PuzzleShardList;
        Assert.Equal(Enumerable.Range(0, 12), shards.Select(s => s.CurrentValue).OrderBy(v => v));
        Assert.All(shards, s => Assert.Equal((Vector3)PuzzleController_Script.PosSort[s.CurrentValue], s.transform.localPosition));
        Assert.True(Game.Find("Scene/LevelPage/SkipLevel").gameObject.activeSelf);
        Assert.False(Game.Find("Scene/LevelPage/Replay").gameObject.activeSelf);
        Assert.False(Game.Find("Scene/MainPage").gameObject.activeSelf);

        // On the three-level last page the level gets 4 shards instead of 12.
        using var last = Game.Enter(12, 12, 15);    // a level on a last page of three
        Assert.Equal(4, PuzzleController_Script.PuzzleShardList.Length);
        Assert.False(Game.Find("Scene/MainPage").gameObject.activeSelf);
    }

    /// <summary>
    /// A cleared level shows its sprite whole at scale 0.75 with no shard children. FullScreen and
    /// Replay take clicks and SkipLevel is hidden.
    /// </summary>
    [Fact]
    public void ClearedLevelOpensAsTheWholePicture()
    {
        using var g = Game.Enter(0, 1);
        Transform tex = Game.Find("Scene/LevelPage/PuzzleTex");
        Assert.Equal(0, tex.childCount);
        Assert.Equal(0.75f, tex.localScale.x, 3);
        Assert.Same(DataPlaceHolder_Script.odata.LevelList[0].Sprite, tex.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Game.Get<Collider2D>("Scene/LevelPage/FullScreen").enabled);
        Assert.True(Game.Get<Collider2D>("Scene/LevelPage/Replay").enabled);
        Assert.False(Game.Find("Scene/LevelPage/SkipLevel").gameObject.activeSelf);
    }
}
