/*
 * Drives the running game's level page with simulated mouse moves, clicks and keys, then calls the
 * puzzle code directly to check the rules behind it. Each test builds a Game, most through
 * Game.Enter, which writes a save with the first levels cleared, starts scene 1 and clicks into a
 * level. Assertions then read static state on PuzzleController_Script and SubFunction, the
 * in-memory save, the save and cloud files, and which objects and colliders under Scene/LevelPage
 * are active. Test parallelisation is off for the assembly, so only one test at a time sets and
 * reads these statics.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.VFX;
using Xunit;

/// <summary>
/// The level page, through the player's mouse and keys; then the rules they rest on.
/// </summary>
public class LevelPageTests
{
    /// <summary>
    /// Path prefix for Game.Find, which splits at the first slash: "Scene" is found as a root, then
    /// "LevelPage/..." is searched below it.
    /// </summary>
    const string Page = "Scene/LevelPage/";

    /// <summary>
    /// Reads the in-memory save, not the file, so it changes as soon as the game marks the level
    /// cleared.
    /// </summary>
    static bool Cleared(int level) => Game.Save.OverAllSD.GameSD.LevelSD[level].ClearedSD;
    /// <summary>
    /// A button counts as shown only when its object is active and its collider is enabled, so a
    /// button that is visible but cannot be clicked counts as hidden.
    /// </summary>
    static bool Shown(string button) => Game.Find(Page + button).gameObject.activeSelf && Game.Get<Collider2D>(Page + button).enabled;
    /// <summary>
    /// Checks the completion of level n in two stages. First the effects that happen at once: the
    /// burst event, the achievement id "NEW_ACHIEVEMENT_1_" + n in the cloud achievements file, and
    /// the cleared flag in the save file. Then, after one more second of play, the board has no
    /// shard children and shows the level's whole sprite, SkipLevel is hidden, and FullScreen,
    /// Replay and NextLevel are shown.
    /// </summary>
    static void AssertCompleted(Game g, int level)
    {
        Assert.Contains("OneShotBurst", Game.Get<VisualEffect>(Page + "PuzzleClearVFX").SentEvents);
        Assert.Contains("NEW_ACHIEVEMENT_1_" + level, File.ReadAllText(Path.Combine(g.Dir, "Cloud", "achievements.txt")));
        Assert.True(File.ReadAllText(g.SaveFile).JsonToClass<OverAllSaveData>().GameSD.LevelSD[level].ClearedSD);
        g.Player.Wait(1);
        Transform tex = Game.Find(Page + "PuzzleTex");
        Assert.Equal(0, tex.childCount);
        Assert.Same(DataPlaceHolder_Script.odata.LevelList[level].Sprite, tex.GetComponent<SpriteRenderer>().sprite);
        Assert.False(Shown("SkipLevel"));
        Assert.True(Shown("FullScreen") && Shown("Replay") && Shown("NextLevel"));
    }

    [Fact]
    public void DraggingSwapsShardsAndTheLastSwapCompletesTheLevel()
    {
        // Seeds Random so that any random dealing of the board repeats from run to run.
        Random.InitState(7);
        using var g = Game.Enter(0);
        var shards = PuzzleController_Script.PuzzleShardList;
        Assert.False(PuzzleController_Script.PuzzleShardCompleteCheck());

        var before = shards.Select(s => s.CurrentValue).ToArray();
        // (-8.5, -3) maps through Game.MoveTo to screen (110, 240). A drag released there must
        // leave every CurrentValue as it was, and shard 0 must be back at the PosSort slot for its
        // own value.
        g.Drag(shards[0].transform.position, new Vector3(-8.5f, -3));
        g.Player.Wait(1);
        Assert.Equal(before, shards.Select(s => s.CurrentValue));
        Assert.Equal((Vector3)PuzzleController_Script.PosSort[shards[0].CurrentValue], shards[0].transform.localPosition);

        // Each pass takes the first misplaced shard a and the shard b that sits in a's home slot,
        // then drags a onto b. After the swap a is in place, so the number of misplaced shards
        // falls by at least one on each pass and the loop ends.
        while (!Cleared(0))
        {
            var a = shards.First(s => s.CurrentValue != s.Value);
            var b = shards.First(s => s.CurrentValue == a.Value);
            int bWas = a.CurrentValue;
            g.Drag(a.transform.position, b.transform.position);
            Assert.Equal((a.Value, bWas), (a.CurrentValue, b.CurrentValue));
            // Waits up to 60 frames of 1/60 s, which is one second, but stops early once the level
            // is cleared.
            for (int i = 0; i < 60 && !Cleared(0); i++) { g.Player.Wait(1 / 60f); }
            // Unless the level is already cleared, b must have slid into the slot for the value it
            // took over.
            Assert.True(Cleared(0) || b.transform.localPosition == PuzzleController_Script.PosSort[b.CurrentValue]);
        }
        Assert.All(shards, s => Assert.False(s.boxcollider.enabled));
        // Some object in the scene must carry an AudioSource whose clip is SoundList[3].
        Assert.Contains(PlayerLoop.AllObjects(), o => o.GetComponent<AudioSource>()?.clip == DataPlaceHolder_Script.odata.SoundList[3]);
        AssertCompleted(g, 0);
    }

    [Fact]
    public void SkipByButtonAndByReturnCompletesTheLevel()
    {
        // Skips level 0 by clicking SkipLevel, with nothing cleared.
        using (var g = Game.Enter(0))
        {
            g.Click(Page + "SkipLevel");
            AssertCompleted(g, 0);
        }
        // Enters level 1 with level 0 cleared, then skips it by pressing Return.
        using (var g = Game.Enter(1, 1))
        {
            g.Player.Key("Return");
            AssertCompleted(g, 1);
        }
    }

    [Fact]
    public void NextAndPreviousLevelWrapAndFollowTheClearedState()
    {
        // Level 0 is cleared and level 1 is not. NextLevel opens level 1 as a puzzle of 6 shards,
        // and LeftArrow returns to level 0, whose board has no shards.
        using (var g = Game.Enter(0, 1))
        {
            g.Click(Page + "NextLevel");
            g.Player.Wait(2);
            Assert.Equal(1, PuzzleController_Script.PuzzleIndex);
            Assert.Equal(6, Game.Find(Page + "PuzzleTex").childCount);
            Assert.True(Shown("SkipLevel") && Shown("LastLevel"));
            Assert.False(Shown("FullScreen") || Shown("Replay") || Shown("NextLevel"));
            g.Player.Key("LeftArrow");
            g.Player.Wait(2);
            Assert.Equal(0, PuzzleController_Script.PuzzleIndex);
            Assert.Equal(0, Game.Find(Page + "PuzzleTex").childCount);
            Assert.True(Shown("FullScreen") && Shown("Replay") && Shown("NextLevel"));
            Assert.False(Shown("SkipLevel"));
        }
        // With every level cleared, LeftArrow from level 0 wraps to the last level (23 with the
        // default 24 levels) and RightArrow wraps back to 0. Afterwards exactly one PuzzleTex
        // child remains under the page.
        using (var g = Game.Enter(0, Scenes.LevelCount))
        {
            g.Player.Key("LeftArrow");
            g.Player.Wait(2);
            Assert.Equal(Scenes.LevelCount - 1, PuzzleController_Script.PuzzleIndex);
            g.Player.Key("RightArrow");
            g.Player.Wait(2);
            Assert.Equal(0, PuzzleController_Script.PuzzleIndex);
            Assert.Single(Game.Find("Scene/LevelPage").Cast<Transform>(), t => t.name == "PuzzleTex");
        }
    }

    [Fact]
    public void FullViewScalesThePictureAndSpaceOrEscapeReturns()
    {
        // The picture's x scale is 1 in full view and 0.75 on the normal page. Base, the child of
        // the LastLevel arrow, is at 0.4 when idle and at 1.8 while the mouse is over the arrow.
        using var g = Game.Enter(0, Scenes.LevelCount);
        Transform tex = Game.Find(Page + "PuzzleTex");
        g.Click(Page + "FullScreen");
        g.Player.Wait(1.5f);
        Assert.True(SubFunction.PuzzleFullView);
        Assert.Equal(1, tex.localScale.x, 3);
        Assert.False(Shown("FullScreen") || Shown("Replay"));
        Transform arrow = Game.Find(Page + "LastLevel");
        Assert.Equal(0.4f, arrow.Find("Base").localScale.x, 2);
        g.MoveTo(arrow.position);
        g.Player.Wait(0.5f);
        Assert.Equal(1.8f, arrow.Find("Base").localScale.x, 2);
        g.MoveTo(Vector3.zero);
        g.Player.Wait(0.5f);
        Assert.Equal(0.4f, arrow.Find("Base").localScale.x, 2);

        g.Player.Key("Space");
        g.Player.Wait(1.5f);
        Assert.False(SubFunction.PuzzleFullView);
        Assert.Equal(0.75f, tex.localScale.x, 3);
        Assert.True(Shown("FullScreen") && Shown("Replay"));
        // Space enters full view again. Escape then only leaves full view: the scale is back to
        // 0.75 and the level page stays open.
        g.Player.Key("Space");
        g.Player.Wait(1.5f);
        g.Player.Key("Escape");
        g.Player.Wait(1.5f);
        Assert.Equal(0.75f, tex.localScale.x, 3);
        Assert.True(Game.Find("Scene/LevelPage").gameObject.activeSelf);
        Assert.False(Game.Find("Scene/MainPage").gameObject.activeSelf);
    }

    [Fact]
    public void ReplayAndRDealANewShuffledBoard()
    {
        // Level 3 has a board of 12 shards. Replay must deal CurrentValues that are a permutation
        // of 0 to 11.
        using var g = Game.Enter(3, 4);
        g.Click(Page + "Replay");
        g.Player.Wait(1);
        Assert.Equal(12, Game.Find(Page + "PuzzleTex").childCount);
        Assert.Equal(Enumerable.Range(0, 12), PuzzleController_Script.PuzzleShardList.Select(s => s.CurrentValue).OrderBy(v => v));
        Transform board = Game.Find(Page + "PuzzleTex");
        g.Player.Key("R");
        g.Player.Wait(1);
        // Unity-style null comparison: R destroys the old board object and makes a new PuzzleTex
        // in its place.
        Assert.True(board == null);
        Assert.Equal(12, Game.Find(Page + "PuzzleTex").childCount);
    }

    [Fact]
    public void BackReturnsToTheChoosePageItCameFrom()
    {
        // Level 13 lies on the second choose page, so Game.Enter pressed RightArrow before
        // clicking it. LastPage must return to that page (currentlevelshow 1), with Level13 back
        // at its Dpos and clickable again.
        using var g = Game.Enter(13, 14);
        g.Click(Page + "LastPage");
        g.Player.Wait(2);
        Assert.False(Game.Find("Scene/LevelPage").gameObject.activeSelf);
        Assert.Equal(1, SubFunction.currentlevelshow);
        Transform level13 = Game.Find("Scene/MainPage/LevelController/Level13");
        Assert.Equal(level13.GetComponent<ObjectDefault_Script>().Dpos, level13.position);
        Assert.True(level13.GetComponent<Collider2D>().enabled);
        g.Click(level13);
        g.Player.Wait(2.5f);
        // Escape from the level page also leads back to the main page.
        g.Player.Key("Escape");
        g.Player.Wait(2);
        Assert.True(Game.Find("Scene/MainPage").gameObject.activeSelf);
        Assert.False(Game.Find("Scene/LevelPage").gameObject.activeSelf);
    }

    [Fact]
    public void HoverRaisesAndLowersButtonHoverButNotDuringADrag()
    {
        Random.InitState(7);
        using var g = Game.Enter(0);
        Transform skip = Game.Find(Page + "SkipLevel");
        g.MoveTo(skip.position);
        g.Player.Wait(1);
        // _ButtonHover is read with two-decimal tolerance: 1 while the mouse is over a button, 0
        // once it has moved away.
        Assert.Equal(1, Game.Hover(skip), 2);
        g.MoveTo(Vector3.zero);
        g.Player.Wait(1);
        Assert.Equal(0, Game.Hover(skip), 2);

        var shards = PuzzleController_Script.PuzzleShardList;
        g.MoveTo(shards[0].transform.position);
        g.Player.Wait(1);
        Assert.Equal(1, Game.Hover(shards[0].transform), 2);
        // While the button is held down after pressing on shard 0, passing over shard 1 must not
        // raise that shard's hover.
        g.Player.Down();
        g.MoveTo(shards[1].transform.position);
        g.Player.Wait(1);
        Assert.Equal(0, Game.Hover(shards[1].transform), 2);
        g.Player.Up();
        g.Player.Wait(1);
        g.MoveTo(new Vector3(-8.5f, -3));
        g.Player.Wait(1);
        Assert.All(shards, s => Assert.Equal(0, Game.Hover(s.transform), 2));
    }

    [Fact]
    public void Rules_ShardSlotsTilesAndTheCompleteCheck()
    {
        // Calls the puzzle code directly on a started game, without going through the level page.
        using var g = new Game().Started();
        // With PuzzleRemix off, the board is dealt unshuffled, as the complete check right after
        // shows.
        DataPlaceHolder_Script.odata.PuzzleRemix = false;
        var board = new GameObject("Board").transform;
        PuzzleController_Script.PuzzleIndex = 3;
        PuzzleController_Script.PuzzleShardRegularGenerate(board);
        var shards = PuzzleController_Script.PuzzleShardList;
        Assert.True(PuzzleController_Script.PuzzleShardCompleteCheck());
        // Level 3 is 4 columns by 3 rows. Shard 6 is in column 6 % 4 = 2 and row 6 / 4 = 1, which
        // gives an offset of (2 × 0.25, 1 × 1/3) = (0.5, 1/3) and a tiling of (1/4, 1/3).
        var offset = shards[6].GetComponent<SpriteRenderer>().material.GetVector("_Offset");
        Assert.Equal((0.5f, 1 / 3f), (offset.x, offset.y));
        var tiling = shards[6].GetComponent<SpriteRenderer>().material.GetVector("_Tilling");
        Assert.Equal((0.25f, 1 / 3f), (tiling.x, tiling.y));
        // Each shard must have its own material instance, so its offset and tiling do not spread
        // to other shards.
        Assert.NotSame(shards[0].GetComponent<SpriteRenderer>().material, shards[6].GetComponent<SpriteRenderer>().material);
        PuzzleController_Script.PuzzleShardCurrentValueChange(shards[0], shards[11]);
        Assert.False(PuzzleController_Script.PuzzleShardCompleteCheck());

        //wider than 16:9 (1920x864, 3x3) keeps the width; narrower (1440x1080, 3x2) keeps the height
        PuzzleController_Script.PuzzleIndex = 2;
        PuzzleController_Script.PuzzleShardRegularGenerate(board);
        // Level 2: 1920 px is 19.2 units wide, so 3 columns of 6.4 units are centred at -6.4, 0
        // and 6.4. 864 px is 8.64 units high, so 3 rows of 2.88 units are centred at -2.88, 0 and
        // 2.88.
        Assert.Equal((-6.4f, -2.88f), (PuzzleController_Script.PosSort[0].x, PuzzleController_Script.PosSort[0].y), new Close());
        Assert.Equal((6.4f, 2.88f), (PuzzleController_Script.PosSort[8].x, PuzzleController_Script.PosSort[8].y), new Close());
        PuzzleController_Script.PuzzleIndex = 1;
        PuzzleController_Script.PuzzleShardRegularGenerate(board);
        // Level 1: 1080 px is 10.8 units high and the matching width is 14.4 units. 3 columns of
        // 4.8 units are centred at -4.8, 0 and 4.8, and 2 rows of 5.4 units at -2.7 and 2.7.
        Assert.Equal((-4.8f, -2.7f), (PuzzleController_Script.PosSort[0].x, PuzzleController_Script.PosSort[0].y), new Close());
        Assert.Equal((4.8f, 2.7f), (PuzzleController_Script.PosSort[5].x, PuzzleController_Script.PosSort[5].y), new Close());
    }

    /// <summary>
    /// Each row gives the level, how many leading levels are cleared, and whether LastLevel and
    /// NextLevel should be active. For example, level 5 with levels 0 to 4 cleared shows LastLevel
    /// only, and level 23 with nothing cleared shows NextLevel only.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, false)]
    [InlineData(0, 24, true, true)]
    [InlineData(5, 5, true, false)]
    [InlineData(5, 6, true, true)]
    [InlineData(23, 23, true, true)]
    [InlineData(23, 0, false, true)]
    public void Rules_LastAndNextLevelArrowsFollowTheSave(int level, int cleared, bool last, bool next)
    {
        using var g = new Game();
        File.WriteAllText(g.SaveFile, Game.SaveJson(cleared));
        g.Started();
        // Opens the level page directly and calls Puzzle_FalseShow, without entering through the
        // choose page.
        SubFunction.levelpage.gameObject.SetActive(true);
        PuzzleController_Script.PuzzleIndex = level;
        SubFunction.Puzzle_FalseShow(level);
        Assert.Equal((last, next), (Game.Find(Page + "LastLevel").gameObject.activeSelf, Game.Find(Page + "NextLevel").gameObject.activeSelf));
    }

    class Close : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        /// <summary>
        /// Both items must agree within 1e-4. GetHashCode returns 0 for every pair, so Equals alone
        /// decides.
        /// </summary>
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 1e-4 && System.Math.Abs(a.Item2 - b.Item2) < 1e-4;
        public int GetHashCode((float, float) a) => 0;
    }
}
