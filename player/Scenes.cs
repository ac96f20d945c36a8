/*
 * Builds the three scenes in code from empty GameObjects, blank sprites and silent clips, wiring
 * the game's scripts by setting their fields and adding persistent listeners. Make, Art and Button
 * are the shared building blocks: Make places an object at a local position under an optional
 * parent, Art gives it a blank sprite sized in pixels, and Button adds a sprite, a matching
 * BoxCollider2D and an InteractFunction_Script. Game sets up save data, per-level data, the level
 * icons, the main page UI and a hidden level page, all sized from LevelCount. Live2DModel
 * assembles a model from parameters and drawables, then adds the Cubism controllers and a
 * RaycastHitDisplay that writes into a Text.
 */
using System;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.LookAt;
using Live2D.Cubism.Framework.Motion;
using Live2D.Cubism.Framework.Raycasting;
using Live2D.Cubism.Samples.OriginalWorkflow.Demo;
using Live2D.Cubism.Samples.OriginalWorkflow.Expression;
using Live2D.Cubism.Samples.OriginalWorkflow.Motion;
using Live2D.Cubism.Samples.Raycasting;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// 场景0（Logo）、1（游戏）、2（Live2D模型），以代码搭建；美术为空白占位。
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must be set before Game runs, because the save data, the level data and the icon slots are
    /// all sized from it.
    /// </summary>
    public static int LevelCount = 24;   //测试也会搭建其他关卡数

    //空白占位图：每单位100像素
    public static Sprite Blank(string name, int width, int height)
    {
        var tex = new Texture2D(width, height) { name = name };
        // The pivot is the centre, so an 800x400 image spans 8 by 4 world units centred on its
        // object.
        return Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
    }
    /// <summary>
    /// Mono at 44100 Hz; 2 seconds gives 88200 samples.
    /// </summary>
    public static AudioClip Silence(string name, float seconds) => AudioClip.Create(name, Mathf.RoundToInt(44100 * seconds), 1, 44100, false);

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        var g = new GameObject(name);
        // Keeping the local transform makes the position set next relative to the parent; a null
        // parent leaves the object at the root.
        if (parent != null) { g.transform.SetParent(parent, false); }
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }
    static SpriteRenderer Art(GameObject g, int width, int height)
    {
        var s = g.AddComponent<SpriteRenderer>();
        s.sprite = Blank(g.name, width, height);
        return s;
    }
    static void Camera()
    {
        // Moved to z -10 so the camera sits in front of the sprites, which Make places at z 0.
        Make("Main Camera", null, 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    public static void Logo()
    {
        Camera();
        var logo = Art(Make("Logo", null, 0, 0), 800, 400);
        var r18 = Art(Make("r18", null, 0, -3), 200, 100);
        // Alpha 0 keeps this sprite invisible until something changes its colour.
        r18.color = new Color(1, 1, 1, 0);
        var vfx = Make("VFX", null, 0, 0).AddComponent<VisualEffect>();
        vfx.visualEffectAsset = new VisualEffectAsset();
        var sound = Make("Sound", null, 0, 0).AddComponent<AudioSource>();
        sound.clip = Silence("LogoSound", 2);
        // The script gets its four references only through these fields, set right after
        // AddComponent.
        var script = Make("LogoScene", null, 0, 0).AddComponent<LogoScene_Script>();
        script.logo = logo;
        script.r18 = r18;
        script.vfx = vfx;
        script.sound = sound;
    }

    //按钮：图片、碰撞体、交互脚本，点击事件为场景设定的持久事件
    static InteractFunction_Script Button(string name, Transform parent, float x, float y, UnityAction click)
    {
        var g = Make(name, parent, x, y);
        var s = Art(g, 80, 80);
        // The collider matches the sprite: 80x80 pixels become 0.8 by 0.8 units.
        g.AddComponent<BoxCollider2D>().size = s.size;
        var f = g.AddComponent<InteractFunction_Script>();
        // A null click adds no listener, so the caller can attach one of the new script's own
        // methods, as Sound does.
        if (click != null) { f.ButtonClick.AddPersistentListener(click); }
        return f;
    }
    static void Key(GameObject g, KeyCode key, Func<InteractKeyFunction_Script, UnityAction> call)
    {
        var k = g.AddComponent<InteractKeyFunction_Script>();
        k.key = key;
        // call receives the new component, so the listener is a method of that same component,
        // e.g. k.Esc_PreviousPage.
        k.ButtonClick.AddPersistentListener(call(k));
    }
    static void LevelArrow(string name, Transform parent, float x, UnityAction click, KeyCode key, Func<InteractKeyFunction_Script, UnityAction> call)
    {
        var f = Button(name, parent, x, 0, click);
        // Widens the click area to 1.2 by 2 units, larger than the 0.8-unit sprite.
        f.GetComponent<BoxCollider2D>().size = new Vector2(1.2f, 2);
        f.ButtonHover.AddPersistentListener(f.NextLast_Hover);
        f.ButtonExit.AddPersistentListener(f.NextLast_Exit);
        Key(f.gameObject, key, call);
        // The NextLast child is pushed 0.2 units outward: left for an arrow at negative x, right
        // otherwise.
        Art(Make("NextLast", f.transform, x < 0 ? -0.2f : 0.2f, 0), 60, 120);
        var b = Art(Make("Base", f.transform, 0, 0), 60, 200);
        b.color = new Color(1, 1, 1, 0.25f);
        // Zero x-scale gives the quarter-transparent base no width at the start.
        b.transform.localScale = new Vector3(0, 1, 1);
    }

    public static void Game()
    {
        Camera();
        var save = Make("SaveLoadData", null, 0, 0).AddComponent<CustomSaveData_Script>();
        var levels = new LevelSaveData[LevelCount];
        // Fills every slot so no level's save data is null.
        for (int i = 0; i < LevelCount; i++) { levels[i] = new LevelSaveData(); }
        save.OverAllSD = new OverAllSaveData
        {
            GameSD = new GameSaveData { LevelSD = levels },
            DefaultSD = new DefaultSaveData { VideoSD = new VideoSaveData(), SoundSD = new SoundSaveData() },
        };

        //谜题碎片样本（资源，不在场景内）
        var shard = new GameObject("PuzzleShard") { layer = LayerMask.NameToLayer("PuzzleShard") };
        shard.AddComponent<SpriteRenderer>();
        shard.AddComponent<BoxCollider2D>();
        shard.AddComponent<PuzzleShard_Script>();
        // Marked as an asset, the sample stays outside the scene and serves only as the template
        // held in PuzzleShardSample.
        PlayerLoop.MakeAsset(shard);

        var data = Make("DataPlaceHolder", null, 0, 0).AddComponent<DataPlaceHolder_Script>();
        data.PuzzleShardSample = shard;
        data.LevelList = new LevelDataHold[LevelCount];
        int[][] sizes = { new[] { 1920, 1080 }, new[] { 1440, 1080 }, new[] { 1920, 864 } };
        int[][] grids = { new[] { 2, 2 }, new[] { 3, 2 }, new[] { 3, 3 }, new[] { 4, 3 } };
        for (int i = 0; i < LevelCount; i++)
        {
            // Sizes cycle every 3 levels and grids every 4; level 5 gets sizes[2], 1920x864, and
            // grids[1], 3 by 2 units.
            int[] size = sizes[i % sizes.Length], grid = grids[i % grids.Length];
            Sprite sprite = Blank("Level" + i, size[0], size[1]);
            data.LevelList[i] = new LevelDataHold
            {
                Sprite = sprite,
                Icon = Blank("Icon" + i, 240, 135),
                Texture = sprite.texture,
                relativescale = 1,
                unitxcount = grid[0],
                unitycount = grid[1],
            };
        }
        data.SoundList = new AudioClip[5];
        for (int i = 0; i < data.SoundList.Length; i++) { data.SoundList[i] = Silence("Sound" + i, 0.5f); }
        data.WebUrp = "https://store.steampowered.com/";

        Make("InteractStaticHold", null, 0, 0).AddComponent<InteractStaticFunction_Script>().sub = new SubFunction();

        var scene = Make("Scene", null, 0, 0).transform;
        var main = Make("MainPage", scene, 0, 0).transform;
        var list = Make("LevelController", main, 0, 0).transform;
        data.LevelChooseList = list;
        for (int i = 0; i < LevelCount; i++)
        {
            //每页12个位置，4列3行
            int slot = i % SubFunction.maxlevelshow, level = i;
            var g = Make("Level" + i, list, -6 + slot % 4 * 4, 2.6f - slot / 4 * 2.6f);
            var s = g.AddComponent<SpriteRenderer>();
            s.sprite = data.LevelList[i].Icon;
            g.AddComponent<BoxCollider2D>().size = s.size;
            g.AddComponent<ObjectDefault_Script>();
            g.AddComponent<InteractFunction_Script>().ButtonClick.AddPersistentListener(() => InteractStaticFunction_Script.LevelEnter(level));
        }

        var ui = Make("UI", main, 0, 0).transform;
        var sound = Button("Sound", ui, 5.5f, 4.6f, null);
        // The Sound button is created without a click and then given its own Button_SoundShow.
        sound.ButtonClick.AddPersistentListener(sound.Button_SoundShow);
        var slider = Make("Slider", sound.transform, 0.75f, 0);
        Art(slider, 120, 30);
        slider.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.3f);
        var circle = Make("Circle", slider.transform, 0.5f, 0);
        // Overrides Make's position to set z 0.1; the handle starts at x 0.5, the upper end of
        // PosRnage.
        circle.transform.localPosition = new Vector3(0.5f, 0, 0.1f);
        Art(circle, 30, 30);
        circle.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        var isf = slider.AddComponent<InteractSliderFunction_Script>();
        isf.SliderChildObject = circle.transform;
        isf.IsHorizontal = true;
        isf.PosRnage = new Vector2(-0.5f, 0.5f);
        isf.SliderValueChange.AddPersistentListener(isf.Slider_VolumeChange);
        // The save runs once the slider gesture ends, not on every value change.
        isf.SliderEnd.AddPersistentListener(save.SDSave);
        // The slider is fully wired first and then left inactive, so it neither draws nor takes
        // clicks until reactivated.
        slider.SetActive(false);
        Button("FullScreen", ui, 6.7f, 4.6f, InteractStaticFunction_Script.FullScreenMode);
        Button("Store", ui, 7.9f, 4.6f, InteractStaticFunction_Script.Steam_SellPage);
        Button("Quit", ui, 9.1f, 4.6f, InteractStaticFunction_Script.Button_GameQuit);

        var sign = Make("NameSign", main, 0, -4.8f);
        Art(sign, 400, 80);
        sign.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.8f);
        // Each page-change arrow on the main page answers both to a click and to its arrow key.
        Key(Button("LevelChoose_Next", main, 10.4f, 0, InteractStaticFunction_Script.LevelChoose_Next).gameObject, KeyCode.RightArrow, k => k.Right_NextLevelChoose);
        Key(Button("LevelChoose_Last", main, -10.4f, 0, InteractStaticFunction_Script.LevelChoose_Last).gameObject, KeyCode.LeftArrow, k => k.Left_LastLevelChoose);

        var page = Make("LevelPage", scene, 0, 0);
        var lp = page.transform;
        Key(Button("LastPage", lp, -10.3f, 4.2f, InteractStaticFunction_Script.PreviousPage_MainPage).gameObject, KeyCode.Escape, k => k.Esc_PreviousPage);
        Key(Button("SkipLevel", lp, 10.3f, 4.2f, InteractStaticFunction_Script.SkipLevel).gameObject, KeyCode.Return, k => k.Enter_SkipLevel);
        Key(Button("FullScreen", lp, 10.3f, 2.8f, InteractStaticFunction_Script.FullViewMode).gameObject, KeyCode.Space, k => k.Space_FullViewMode);
        Key(Button("Replay", lp, 10.3f, 1.4f, InteractStaticFunction_Script.RetryLevel).gameObject, KeyCode.R, k => k.R_RetryLevel);
        LevelArrow("LastLevel", lp, -9f, InteractStaticFunction_Script.PreviousLevel, KeyCode.LeftArrow, k => k.Left_LastLevel);
        LevelArrow("NextLevel", lp, 9f, InteractStaticFunction_Script.NextLevel, KeyCode.RightArrow, k => k.Right_NextLevel);
        var mode = Make("ModeBase", lp, 0, -4.6f).transform;
        Art(Make("Cloth", mode, -1.2f, 0), 80, 80);
        Art(Make("Panties", mode, 0, 0), 80, 80);
        Art(Make("Heart", mode, 1.2f, 0), 80, 80);
        Make("PuzzleClearVFX", lp, 0, 0).AddComponent<VisualEffect>().visualEffectAsset = new VisualEffectAsset();
        // The level page is built whole and then hidden, so the main page is what the game shows
        // first.
        page.SetActive(false);
    }

    public static void Live2DModel()
    {
        Camera();
        var text = Make("ResultsText", null, -7, 4).AddComponent<Text>();
        var model = Make("Model", null, 0, 0);
        var parameters = Make("Parameters", model.transform, 0, 0).transform;
        foreach (string name in new[] { "ParamAngleX", "ParamAngleY", "ParamEyeLOpen" })
        {
            // The left eye starts open at 1; the two angles start at 0.
            Make(name, parameters, 0, 0).AddComponent<CubismParameter>().DefaultValue = name == "ParamEyeLOpen" ? 1 : 0;
        }
        var drawables = Make("Drawables", model.transform, 0, 0).transform;
        var face = Make("Face", drawables, 0, 0).AddComponent<CubismDrawable>();
        face.Size = new Vector2(4, 4);
        var eye = Make("Eye", drawables, 0.8f, 0.5f).AddComponent<CubismDrawable>();
        eye.Size = new Vector2(0.6f, 0.4f);
        // RenderOrder 1 puts the eye above the face, so where the two overlap a raycast returns
        // the eye first.
        eye.RenderOrder = 1;
        // Each parameter's Value starts at its default before the model's components are added.
        foreach (CubismParameter p in parameters.GetComponentsInChildren<CubismParameter>()) { p.Value = p.DefaultValue; }

        model.AddComponent<CubismModel>();
        model.AddComponent<CubismRaycaster>();
        model.AddComponent<CubismMotionController>();
        model.AddComponent<CubismExpressionController>();
        var display = model.AddComponent<RaycastHitDisplay>();
        display.Model = model.GetComponent<CubismModel>();
        display.ResultsText = text;
        model.AddComponent<CubismMotionPreview>().Animation = new AnimationClip { name = "Idle", length = 2 };
        model.AddComponent<CubismExpressionPreview>();
        // The look target sits on the model itself and is handed to the controller as its Target.
        model.AddComponent<CubismLookController>().Target = model.AddComponent<CubismLookTarget>();
    }
}
