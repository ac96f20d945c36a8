/*
 * Loads scene 2, finds the root object named Model, and tests its Live2D parameter, hit-test,
 * motion, look and expression components through the player. It then tests the grid layout
 * component and the extension helpers for tweens, sound, bursts and save files. Each test waits
 * small steps of play time after each action and reads component state back. Game's constructor
 * points the save folder at a temporary directory that Dispose deletes, so the save file written
 * by the last test stays in that folder.
 */
using System.IO;
using System.Linq;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.LookAt;
using Live2D.Cubism.Framework.Motion;
using Live2D.Cubism.Samples.OriginalWorkflow.Expression;
using Live2D.Cubism.Samples.OriginalWorkflow.Motion;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.VFX;
using Xunit;

/// <summary>
/// The Live2D components on the player's scene 2, the grid layout and the helpers.
/// </summary>
public class Live2DAndHelperTests
{
    /// <summary>
    /// Loads scene 2 and waits 0.1 s of play before looking the model up.
    /// </summary>
    static Transform Model(Game g)
    {
        g.Player.Scene(2);
        g.Player.Wait(0.1f);
        return GameObject.Find("Model").transform;
    }

    [Fact]
    public void ParameterIsPinnedUntilReleased()
    {
        using var g = new Game();
        Transform model = Model(g);
        var angle = model.Find("Parameters/ParamAngleX").GetComponent<CubismParameter>();
        // While it is pinned, the parameter is written back to 30 each time play advances, so
        // writing 5 to it directly does not last.
        Live2DPara_Script.Live2D_ParaSet(model, "ParamAngleX", 30);
        g.Player.Wait(0.1f);
        angle.Value = 5;
        g.Player.Wait(0.1f);
        Assert.Equal(30, angle.Value);
        // Release puts the parameter back to its DefaultValue and removes the Live2DPara_Script
        // component from it.
        Live2DPara_Script.Live2D_ParaRelease(model, "ParamAngleX");
        g.Player.Wait(0.1f);
        Assert.Equal(angle.DefaultValue, angle.Value);
        Assert.Null(angle.GetComponent<Live2DPara_Script>());

        // A parameter name that does not exist only prints a message and adds no component
        // anywhere under the model.
        string log = Game.Output(() => Live2DPara_Script.Live2D_ParaSet(model, "ParamMissing", 1));
        Assert.Contains("Can not Find the ParamMissing Paramter", log);
        Assert.Empty(model.GetComponentsInChildren<Live2DPara_Script>());
    }

    [Fact]
    public void AClickListsTheDrawablesUnderIt()
    {
        using var g = new Game();
        Transform model = Model(g);
        var text = GameObject.Find("ResultsText").GetComponent<Text>();
        g.Click(model.Find("Drawables/Eye"));
        // The result text holds the number of drawables hit, then one name per line, each name
        // followed by a newline. A click at (-5, -3) hits nothing and gives just "0".
        Assert.Equal("2\nEye\nFace\n", text.text);
        g.MoveTo(new Vector3(-5, -3));
        g.Player.Down();
        g.Player.Up();
        Assert.Equal("0", text.text);
    }

    [Fact]
    public void IdleLoopsAndAPlayedClipTakesOverUntilItEnds()
    {
        using var g = new Game();
        Transform model = Model(g);
        var controller = model.GetComponent<CubismMotionController>();
        var preview = model.GetComponent<CubismMotionPreview>();
        int ends = 0;
        controller.AnimationEndHandler += _ => ends++;
        // The preview's idle clip is playing at the start. After 2.1 s one end event has fired and
        // the idle clip is playing again.
        Assert.Same(preview.Animation, controller.PlayingClip);
        g.Player.Wait(2.1f);
        Assert.Equal(1, ends);
        Assert.Same(preview.Animation, controller.PlayingClip);

        var wave = new AnimationClip { name = "Wave", length = 1 };
        // A played clip of 1 s is still playing at 0.9 s, and by 1.1 s the idle clip has taken
        // over again.
        preview.PlayAnimation(wave);
        g.Player.Wait(0.9f);
        Assert.Same(wave, controller.PlayingClip);
        g.Player.Wait(0.2f);
        Assert.Same(preview.Animation, controller.PlayingClip);
    }

    [Fact]
    public void LookTargetFollowsTheMouseWhileHeld()
    {
        using var g = new Game();
        var look = Model(g).GetComponent<CubismLookController>();
        g.Player.Move(0, 0);
        g.Player.Down();
        // The target follows the mouse only while the button is held. The screen corner (0, 0)
        // maps to (-1, -1) and the centre (960, 540) to (0, 0). After release the target resets to
        // zero.
        Assert.Equal((-1f, -1f), (look.TargetPosition.x, look.TargetPosition.y));
        g.Player.Move(960, 540);
        Assert.Equal((0f, 0f), (look.TargetPosition.x, look.TargetPosition.y));
        g.Player.Move(1920, 1080);
        g.Player.Up();
        Assert.Equal(Vector3.zero, look.TargetPosition);
    }

    [Fact]
    public void ChangeExpressionSetsTheModelsExpression()
    {
        using var g = new Game();
        Transform model = Model(g);
        model.GetComponent<CubismExpressionPreview>().ChangeExpression(1);
        Assert.Equal(1, model.GetComponent<CubismExpressionController>().CurrentExpressionIndex);
    }

    [Fact]
    public void GridLayoutPlacesHidesAndRemovesCopies()
    {
        using var g = new Game();
        g.Player.Scene(2);
        var prefab = new GameObject("Cell");
        PlayerLoop.MakeAsset(prefab);
        // The grid makes copies of the prefab, ObjectIntanceSort.x by ObjectIntanceSort.y of them,
        // spaced by ObjectDistanceSort.
        var grid = new GameObject("Grid").AddComponent<ObjectSortInstall_Script>();
        grid.Prefab = prefab;
        grid.ObjectIntanceSort = new Vector2(3, 2);
        grid.ObjectDistanceSort = new Vector2(2, 1);
        grid.Center = true;
        grid.YReverse = true;
        grid.SortUpdate();
        Assert.Equal(6, grid.transform.childCount);
        // For 3 by 2 copies spaced (2, 1) and centred, the columns fall at -2, 0 and 2 and the
        // rows at ±0.5. With YReverse, the first copy is on the upper row.
        Assert.Equal(new Vector3(-2, 0.5f), grid.transform.GetChild(0).localPosition);
        Assert.Equal(new Vector3(2, -0.5f), grid.transform.GetChild(5).localPosition);

        // Shrinking the grid to 2 by 1 keeps all six copies but deactivates the four extras, and
        // re-centres the first copy at (-1, 0).
        grid.ObjectIntanceSort = new Vector2(2, 1);
        grid.SortUpdate();
        Assert.Equal(new[] { true, true, false, false, false, false }, grid.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        Assert.Equal(new Vector3(-1, 0), grid.transform.GetChild(0).localPosition);
        grid.DestoryPrefab();
        Assert.Equal(0, grid.transform.childCount);
    }

    [Fact]
    public void HelpersTweenPlayBurstAndSave()
    {
        using var g = new Game().Started();
        var box = new GameObject("Box").transform;
        int ended = 0;
        var end = new UnityEvent();
        end.AddListener(() => ended++);
        // The move takes 0.5 s and the scale takes 0. Both raise the same end event, so ended
        // reaches 2.
        box.MovetoByTime(new Vector3(3, 2), 0.5f, null, null, end);
        box.ScaleToByDistance(Vector3.one * 2, 0, null, end);
        g.Player.Wait(0.4f);
        Assert.NotEqual(new Vector3(3, 2), box.position);
        g.Player.Wait(0.6f);
        Assert.Equal((new Vector3(3, 2), Vector3.one * 2, 2), (box.position, box.localScale, ended));
        box.rotation = Quaternion.Euler(0, 0, -10);   // read back as 350: turns the short way to 0
        box.RotatetoByTime(Vector3.zero, 1);
        g.Player.Wait(0.5f);
        Assert.True(Quaternion.Angle(box.rotation, Quaternion.identity) < 10);

        AudioClip clip = DataPlaceHolder_Script.odata.SoundList[0];
        // PlaySound returns a new object whose AudioSource is already playing and routed to a
        // mixer group whose name ends in "Sound". The object is destroyed once the clip's length
        // has passed.
        Transform played = clip.PlaySound();
        var source = played.GetComponent<AudioSource>();
        Assert.Equal(("Sound", true), (source.outputAudioMixerGroup.name.Split('/').Last(), source.isPlaying));
        g.Player.Wait(clip.length + 0.1f);
        Assert.True(played == null);
        Transform burst = new VisualEffectAsset().Burst();
        Assert.Equal(new[] { "OneShotBurst" }, burst.GetComponent<VisualEffect>().SentEvents);

        var data = new LevelSaveData { ClearedSD = true };
        // Saving under "Level" and loading it back gives the cleared flag again. A name that was
        // never saved loads as null.
        data.ToSaveFile("Level");
        Assert.True(data.FromSaveFile("Level").ClearedSD);
        Assert.Null(data.FromSaveFile("Missing"));
    }
}
