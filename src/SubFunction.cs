using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Steamworks;

[System.Serializable]
public class SubFunction
{
    /*** Constructed Value ***/

    public static int currentlevelshow =0;  //Current Level Choose Page showed on screen

    [Header("LevelChooseIn")]
    public float fadeoutpos = 16;   //Outside Screen position 
    public float fadeoutspeed = 0.3f; //Level Choose Move In/Out from screen speed
    public float scale = 1.2f;     //Puzzle when choose the Size 
    public float scalespeed1 = 0.3f;//Size into 1.2 speed
    public float scalespeed2 = 0.5f;//Back into 1.0 after choose 
    public float fadeoutinterval = 0.02f; //Time between each puzzle move in/out from screen
    public AnimationCurve fadeoutcurve; //Level Choose Move In/Out from screen curve
    public AnimationCurve scalecurve;   //Choose Size Curve
    public AnimationCurve puzzlescalecurve; //Level Show Choose Size
    public float buttonfadeoutspeed = 0.5f; //Level Choose UI Move Out from screen speed
    public float topuzzlewait = 0.2f;   //Waiting time in Display Level Page after puzzle is all fade out

    [Header("LevelShow")]
    public float puzzlescalespeed = 0.5f; //Puzzle side when level show
    public float puzzlefadeoutspeed = 0.2f; //Puzzle fadeout when return to choose
    public AnimationCurve LevelFadeCurve;   //Level Normal Change Animation
    public float tomainpagewait = 0.2f; //Waiting time in Level Choose after puzzle is all fade out

    [Header("ModeChange")]
    public float ModeSelectSpeed = 0.5f;    //SpeedSpeed

    [Header("LevelNextLast")]
    public float LevelFadeSpeed = 0.5f; //Normal Level Choose Change

    [Header("PuzzleFullView")]
    public float fullscalespeed = 1;    //Full Screen Speed
    public float buttonfadespeed = 0.2f;//ButtonFadeSpeed
    public AnimationCurve fullscalecurve;  //Size Curve when fade in and out on Full Screen Page
    [Header("PuzzleMode Disable")]
    public float modesortspeed =0.5f;//Mode setting change speed (Time use for puzzle move up & down)
    public float modefadespeed =0.35f;//Mode change (Disapper & Appear)
     

    [Header("LevelChooseShow")]
    public static int maxlevelshow = 12; //How Many puzzle can show in Level choose page at the time

    public static bool PuzzleFullView; //Check if the puzzle is in the Full View or not
    
    /*** Function List ***/
    public static SubFunction subscript { get { return GameObject.Find("InteractStaticHold").GetComponent<InteractStaticFunction_Script>().sub; } }
    public static Transform mainpage { get { return GameObject.Find("Scene").transform.Find("MainPage"); } } //Show up  at the first interface (NAME IS WRONG)
    public static Transform levelpage { get { return GameObject.Find("Scene").transform.Find("LevelPage"); } } //Show up after select by choose level select (Name is Wrong Too)

    //Mode object on the level page for the mode index
    public static Transform modeobject(int i)
    {
        switch (i)
        {
            case 1:
                return levelpage.Find("ModeBase/Panties");
            case 2:
                return levelpage.Find("ModeBase/Heart");
            default:
                return levelpage.Find("ModeBase/Cloth");
        }
    }

    //Mode index for the mode object
    public static int objectmode(Transform t)
    {
        int mode = 0;
        if (t.name == "Panties") { mode = 1; }
        if (t.name == "Heart") { mode = 2; }
        return mode;
    }
    
    //Puzzle Visual Effect when all peice are generated and complete all the peices 
    public static void VFX_Burst(UnityEngine.VFX.VisualEffect vfx) { vfx.SendEvent("OneShotBurst"); }

    /** Level Choose **/
    //If levelpage.SD.ClearedSD
    public static void LevelChoose_ClearedCheck()
    {
        Transform chooselist = mainpage.Find("LevelController"); //find Level choose page
        for (int i = 0; i < DataPlaceHolder_Script.odata.LevelList.Length; i++) //EvenLevelCount
        {
            Material puzzlematerial = chooselist.GetChild(i).GetComponent<SpriteRenderer>().material;  // bool set _EdageState to 1 to show saturation
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[i].ClearedSD)              //if level is show 
            {
                chooselist.GetChild(i).GetComponent<Collider2D>().enabled = true;   //Level can do interact
                puzzlematerial.SetFloat("_EdageState",0);   //set _EdageState to 0 , then the edage light effect hidden
                puzzlematerial.SetFloat("_Saturation", 1);  //Set _Saturation to 1, the saturation show up full red
            }
            else if (i == 0 || CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[i - 1].ClearedSD)                    //If not cleared
            {
                    chooselist.GetChild(i).GetComponent<Collider2D>().enabled = true;   // Level still can do interact 
                    puzzlematerial.SetFloat("_EdageState", 1);  //set _EdageState to 1 , then the edage light effect show up
                    puzzlematerial.SetFloat("_Saturation", 1); 
            }
            else 
            {
                 chooselist.GetChild(i).GetComponent<Collider2D>().enabled = false; // Level not show can't do interact
                 puzzlematerial.SetFloat("_EdageState", 0);
                 puzzlematerial.SetFloat("_Saturation", 0);
            }

        }
    }

    //The name text is show up when the puzzle is choose
    public static void LevelChoose_NameShow(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => t.GetComponent<Collider2D>().enabled = true);

        Vector3 pos = t.position;
        pos.y = -6.3f;
        t.position = pos;
        pos.y = -4.8f;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed, null, eventadd, null);
    }

    //When esc back to choose level
    public static void LevelChoose_NameHide(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        Vector3 pos = t.position;
        pos.y = -6.3f;
        t.MovetoByTime(pos,subscript.buttonfadeoutspeed);
    }

    // Next & Last Button is Show up when choose level to puzzle (under the fade in to let the next or last puzzle change)
    public static void LevelChoose_NextLastChooseShow(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false; // first set to unable to do interact so that it will not move or show up over elase when runing fade in fade eut
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => t.GetComponent<Collider2D>().enabled = true);
        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos.x = 8.8f * i;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed, null, eventadd, null);
    }

    //Next & Last Button is hidden when choose level to puzzle (under the fade in to let the next or last puzzle change)
    public static void LevelChoose_NextLastChooseHide(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos.x = 10.4f * i;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed);
    }

    //Open Level UI On the screen key and mode mode switch button
    public static void LevelChoose_ButtonShow(Transform t)
    {
        //set all to cannot do interact (so that button will not into the screen same time as puzzle )
        foreach (Transform ti in t) {
           
            ti.GetComponent<Collider2D>().enabled = false;
        }

        UnityEvent eventadd = new UnityEvent(); // add event if finish the move all button can do interact agiand
        eventadd.AddListener(() => 
        {
            foreach (Transform ti in t)
            {

                ti.GetComponent<Collider2D>().enabled = true;
            }
        });


        Vector3 pos = t.position;
        pos.y = 1.5f;
        t.position = pos;
        pos.y = 0;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed, null, eventadd, null);
    }

    //Button on the screen Key and mode switch is fadeout
    public static void LevelChoose_ButtonHide(Transform t)
    {
        
        foreach (Transform ti in t)
        {
            ti.GetComponent<Collider2D>().enabled = false;
        }
        Vector3 pos = t.position;
        pos.y = 1.5f;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed);
    }

    //Puzzle Level is Show Up in the level choose
    public static void LevelChoose_LevelShow(Transform t)
    {
        t.GetComponent<ObjectDefault_Script>().PRReset();

        UnityEvent eventadd = new UnityEvent();
        int sibii = t.GetSiblingIndex();
        int lv = DataPlaceHolder_Script.odata.LevelList.Length;
        if (sibii > lv) { sibii = lv; }
        if (sibii==0 ||CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[sibii - 1].ClearedSD) //Level is show up
        {
            eventadd.AddListener(() => t.GetComponent<Collider2D>().enabled = true);   //Let player know can click it or not
        }

        t.localScale = Vector3.zero;  //make puzzle size  = 0
        t.ScaletoByTime(Vector3.one*1.2f, subscript.scalespeed2, null, eventadd, null);    //scale into 1.2 ( no extra function anymore )
    }

    //when puzzles are fade in in level choose page, puzzle fly into the screen
    public static void LevelChoose_FadeIn(Transform t)
    {
        Vector3 posori = t.GetComponent<ObjectDefault_Script>().Dpos;

        UnityEvent eventadd = new UnityEvent();
        int sibii = t.GetSiblingIndex();
        if (sibii==0||CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[sibii-1].ClearedSD)
        {
            eventadd.AddListener(() => t.GetComponent<Collider2D>().enabled = true);
        }

        t.MovetoByTime( posori, subscript.fadeoutspeed, subscript.fadeoutcurve,null,eventadd);
        if (t.localScale.x < 1.2f)
        {
            t.ScaletoByTime(Vector3.one * 1.2f, subscript.scalespeed2);
        }
        
    }

    //when puzzles are fade out in level choose page
    //the puzzle move for about 16 pixels (set in Inspector) and move out of the screen
    public static void LevelChoose_FadeOut(Transform t,bool reversedirection=false)
    {
        Vector3 posori = t.GetComponent<ObjectDefault_Script>().Dpos;
        if (reversedirection)
        {
            posori.x -= subscript.fadeoutpos;
        }
        else
        {
            posori.x += subscript.fadeoutpos;
        }
        

        t.MovetoByTime(posori, subscript.fadeoutspeed, subscript.fadeoutcurve);
    }

    //When click the Level puzzle bar, the size is bigger then other puzzle and rotate then move into full view
    public static void LevelChoose_Click(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => { t.ScaletoByTime(Vector3.zero, subscript.scalespeed2); t.RotatetoByTime(Vector3.back * 360, subscript.scalespeed2); });
        
        t.GetComponent<SpriteRenderer>().sortingOrder = 1;        //Chosen puzzle is drawn above the other puzzles
        Vector3 size = t.localScale;        
        size *= subscript.scale;
        t.ScaletoByTime(size, subscript.scalespeed1, subscript.scalecurve,null,eventadd);

    }


    //PUZZLE FUNCTION

    // Level is Show and load when in choose page
    public static void Puzzle_PuzzleShow(Transform t)
    {
        var s = t.CheckComponent<SpriteRenderer>();
        s.sprite = DataPlaceHolder_Script.odata.LevelList[PuzzleController_Script.PuzzleIndex].Sprite;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() =>
        {
            s.enabled = false;
            InteractStaticFunction_Script.Sound_Play(4);
            PuzzleController_Script.PuzzleShardRegularGenerate(t);
        });

        t.position = Vector3.zero;
        t.localScale = Vector3.zero;
        t.ScaletoByTime(Vector3.one * 0.75f, subscript.puzzlescalespeed,subscript.puzzlescalecurve,null,eventadd);
    }

    //Cleared Level is Show and load when in choose page
    public static void Puzzle_PuzzleTrueShow(Transform t)
    {
        var s = t.CheckComponent<SpriteRenderer>();
        s.sprite = DataPlaceHolder_Script.odata.LevelList[PuzzleController_Script.PuzzleIndex].Sprite;
        t.position = Vector3.zero;
        t.localScale = Vector3.zero;

        t.ScaletoByTime(Vector3.one * 0.75f, subscript.puzzlescalespeed, subscript.puzzlescalecurve);

    }

    //Puzzle move out back into level choose from puzzle page
    public static void Puzzle_PuzzleFadeOut(Transform t)
    {
        if (t.GetComponent<SpriteRenderer>() && t.childCount > 0) //if Fade out time didn't finsh yet close the interact
        {
            foreach (Transform tr in t)
            {
                tr.GetComponent<Collider2D>().enabled = false;
            }
        }
        Vector3 pos = t.position;
        pos.x = 19.2f;
        //Level fadeout is not done, Stop level fade out and let it fade out to right
        IEanimation_Script an = t.CheckComponent<IEanimation_Script>();
        if (an.IETransScaleTo != null) { an.StopCoroutine(an.IETransScaleTo); }
        t.MovetoByTime(pos, subscript.puzzlefadeoutspeed, subscript.puzzlescalecurve);
    }

    //Puzzle & Puzzle UI are all moving when full view is triggered
    public static void Puzzle_PuzzleFullViewShow(Transform t)
    {
        t.ScaletoByTime(Vector3.one, subscript.fullscalespeed, subscript.fullscalecurve);
    }

    //Puzzle & Puzzle UI are all moving when full view is canceled
    public static void Puzzle_PuzzleFullViewFadeOut(Transform t)
    {
        t.ScaletoByTime(Vector3.one * 0.75f, subscript.fullscalespeed,subscript.fullscalecurve);
    }


    //Level UI is moving into the Screen 
    public static void Puzzle_ButtonShow(Transform t, bool ResetPos = true)
    {
        if (!t.gameObject.activeSelf) { t.gameObject.SetActive(true); }
        Collider2D col = t.GetComponent<Collider2D>();
        col.enabled = false;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => col.enabled = true);

        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos.x = 10.3f * i;
        if (ResetPos) { t.position = pos; }
        pos.x -= 1.5f * i;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed, null, eventadd, null);
    }

    //Level UI flying out
    public static void Puzzle_ButtonFadeOut(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos.x = 10.3f * i;
        t.MovetoByTime(pos, subscript.buttonfadeoutspeed);
    }

    // Next & Last Button UI is moving into the Screen 
    public static void Puzzle_NextLastShow(Transform t, bool ResetPos = true)
    {
        if (!t.gameObject.activeSelf) { t.gameObject.SetActive(true); }
        Collider2D col = t.GetComponent<Collider2D>();
        col.enabled = false;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => col.enabled = true);
        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos = t.Find("NextLast").localPosition;
        pos.x = 0.2f * i;
        if (ResetPos) { t.Find("NextLast").localPosition = pos; }
        pos.x = -0.35f * i;
        pos = t.TransformPoint(pos);        
        t.Find("NextLast").MovetoByTime(pos, subscript.buttonfadeoutspeed);
        pos = t.Find("Base").localScale;
        pos.x = 0;
        if (ResetPos) { t.Find("Base").localScale = pos; }
        pos.x = 1.8f;
        t.Find("Base").ScaletoByTime(pos, subscript.buttonfadeoutspeed, null, eventadd, null);
        
    }

    //Next & Last Button UI is flying out
    public static void Puzzle_NextLastFadeOut(Transform t)
    {
        t.GetComponent<Collider2D>().enabled = false;
        Vector3 pos = t.position;
        int i = 1;
        if (pos.x < 0) { i = -1; }
        pos = t.Find("NextLast").localPosition;
        pos.x = 0.2f *i;
        pos = t.TransformPoint(pos);
        t.Find("NextLast").MovetoByTime(pos, subscript.buttonfadeoutspeed);
        pos = t.Find("Base").localScale;
        pos.x = 0;
        t.Find("Base").ScaletoByTime(pos, subscript.buttonfadeoutspeed);
    }

    public static void Puzzle_NextLastFullViewShow(Transform t)
    {
        if (!t.gameObject.activeSelf) { t.gameObject.SetActive(true); }
        int i = 1;
        if (t.position.x < 0) { i = -1; }
        var pos = t.Find("Base").localScale;
        pos.x = 1.8f;
        t.Find("Base").ScaletoByTime(pos, subscript.buttonfadespeed);
        pos = t.Find("NextLast").localPosition;
        pos.x = -0.35f * i;
        t.Find("NextLast").LocalMovetoByTime(pos, subscript.buttonfadespeed);

    }

    public static void Puzzle_NextLastFullViewHide(Transform t)
    {
        if (!t.gameObject.activeSelf) { t.gameObject.SetActive(true); }
        int i = 1;
        if (t.position.x < 0) { i = -1; }
        var pos = t.Find("Base").localScale;
        pos.x = 0.4f;
        t.Find("Base").ScaletoByTime(pos, subscript.buttonfadespeed);
        pos = t.Find("NextLast").localPosition;
        pos.x = 0.2f * i;
        t.Find("NextLast").LocalMovetoByTime(pos, subscript.buttonfadespeed);
    }

    //Puzzle Fadeout 
    public static void Puzzle_LevelFadeOut(Transform t, bool Reverse = false)
    {
        int i = 1;
        if (Reverse) { i = -1; }

        if (t.GetComponent<SpriteRenderer>() && t.childCount > 0)
        {
            foreach (Transform tr in t)
            {
                tr.GetComponent<Collider2D>().enabled = false;
            }
        }
        t.name = t.name + "(Fading)";
        Vector3 pos = t.position;
        pos.x = -19.2f * i;
        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() => t.gameObject.Destroy());
        t.MovetoByTime(pos, subscript.LevelFadeSpeed, subscript.LevelFadeCurve, null, eventadd);
    }

    //Puzzle Normal Level Fade in
    public static void Puzzle_LevelFadeIn(Transform t, bool Reverse = false)
    {
        int i = 1;
        if (Reverse) { i = -1; }

        var pos = t.position;
        pos.x = 19.2f * i;
        t.position = pos;
        pos.x = 0;
        var s = t.CheckComponent<SpriteRenderer>();
        s.sprite = DataPlaceHolder_Script.odata.LevelList[PuzzleController_Script.PuzzleIndex].Sprite;

        UnityEvent eventadd = new UnityEvent();
        eventadd.AddListener(() =>
        {
            s.enabled = false;
            PuzzleController_Script.PuzzleShardRegularGenerate(t);
        });
        t.localScale = Vector3.one * 0.75f;
        t.MovetoByTime(pos, subscript.LevelFadeSpeed, subscript.LevelFadeCurve, null, eventadd);
    }

    //Cleared Level Fade In
    public static void Puzzle_LevelTrueFadeIn(Transform t, bool Reverse = false)
    {
        float size = 0.75f;
        if (PuzzleFullView) { size = 1; }
        int i = 1;
        if (Reverse) { i = -1; }

        var pos = t.position;
        pos.x = 19.2f * i;
        t.position = pos;
        pos.x = 0;
        t.localScale = Vector3.one * size;
        t.MovetoByTime( pos, subscript.LevelFadeSpeed, subscript.LevelFadeCurve);

    }


    // Leave the puzzle page and go back to the level choose page
    
    public static IEnumerator Puzzle_PreviousPage()
    {
        
        Puzzle_PuzzleFadeOut(levelpage.Find("PuzzleTex"));
        Puzzle_ButtonFadeOut(levelpage.Find("LastPage"));
        if (levelpage.Find("SkipLevel").gameObject.activeSelf) { Puzzle_ButtonFadeOut(levelpage.Find("SkipLevel")); }
        if (levelpage.Find("FullScreen").gameObject.activeSelf) { Puzzle_ButtonFadeOut(levelpage.Find("FullScreen")); }
        if (levelpage.Find("Replay").gameObject.activeSelf) { Puzzle_ButtonFadeOut(levelpage.Find("Replay")); }
        if (levelpage.Find("LastLevel").gameObject.activeSelf) { Puzzle_NextLastFadeOut(levelpage.Find("LastLevel")); }
        if (levelpage.Find("NextLevel").gameObject.activeSelf) { Puzzle_NextLastFadeOut(levelpage.Find("NextLevel")); }

        yield return new WaitForSeconds(subscript.tomainpagewait);
        yield return LevelChoose_ChooseShow(currentlevelshow);
    }

    //Level Choose UI and puzzle Fade in
    public static IEnumerator LevelChoose_ChooseShow(int levelchooseindex=0)
    {
        int startint = 0;
        int endint = maxlevelshow;

        mainpage.gameObject.SetActive(true);    //Level Page Show up

        LevelChoose_ClearedCheck();     //If levelpage.SD.ClearedSD

        //Level Control
        var chooselist = mainpage.Find("LevelController");
        //Show Range
        if (chooselist.childCount > levelchooseindex * SubFunction.maxlevelshow)
        {

            startint = levelchooseindex * SubFunction.maxlevelshow;
            endint += startint;

            if (endint >= chooselist.childCount) { endint = chooselist.childCount; }

        }
        else
        {
            Debug.LogError("Levelamount is not enough to show page");   //Something is Wrong because level is not enough
        }

        foreach (Transform t in chooselist)                 //not included in sub range
        {
            t.GetComponent<Collider2D>().enabled = false;
            t.localScale = Vector3.zero;

            int i = t.GetSiblingIndex();
            if (i < startint)
            {
                t.transform.position = t.GetComponent<ObjectDefault_Script>().Dpos + Vector3.left * subscript.fadeoutpos;
            }
            else if (i >= endint)
            {
                t.transform.position = t.GetComponent<ObjectDefault_Script>().Dpos + Vector3.right * subscript.fadeoutpos;

            }

        }

        //UI part show up
        LevelChoose_ButtonShow(mainpage.Find("UI"));
        LevelChoose_NameShow(mainpage.Find("NameSign"));
        mainpage.Find("LevelChoose_Next").localPosition = Vector3.right * 10.4f;
        mainpage.Find("LevelChoose_Last").localPosition = Vector3.left * 10.4f;
        LevelChoose_LevelChooseNextLastButtonCheck();   //check Last & Next button pos

        for (int i = startint; i < endint; i++)   //Puzzle Show UI is funny in the update "Time Wait"
        {
            LevelChoose_LevelShow(chooselist.GetChild(i));
            yield return new WaitForSeconds(subscript.fadeoutinterval);
        }
        levelpage.gameObject.SetActive(false);

    }

    //When choose button is clicked in level choose page
    public static IEnumerator LevelChoose_Choose(int level)
    {
        PuzzleController_Script.PuzzleIndex = level;

        var chooselist = mainpage.Find("LevelController");

        foreach (Transform t in chooselist)                //change level page to level choose page
        {
            t.GetComponent<Collider2D>().enabled = false;
        }

        LevelChoose_ButtonHide(mainpage.Find("UI"));
        LevelChoose_NameHide(mainpage.Find("NameSign"));
        LevelChoose_NextLastChooseHide(mainpage.Find("LevelChoose_Next"));
        LevelChoose_NextLastChooseHide(mainpage.Find("LevelChoose_Last"));

        LevelChoose_Click(chooselist.GetChild(level));

        int startint = (currentlevelshow * maxlevelshow);
        int endint = startint + maxlevelshow;
        if (endint >= chooselist.childCount) { endint = chooselist.childCount; }

        for (int i = startint; i < endint; i++)   //Puzzle Fade Out 
        {
            if (i!=level)      //Not the choose puzzle
            {
                LevelChoose_FadeOut(chooselist.GetChild(i));
                yield return new WaitForSeconds(subscript.fadeoutinterval);
            }
            
        }
        yield return new WaitForSeconds(subscript.topuzzlewait);

        levelpage.gameObject.SetActive(true);

        if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
        {
            Puzzle_TrueShow(level);
        }
        else
        {
            Puzzle_FalseShow(level);
        }
        yield return new WaitForSeconds(subscript.fadeoutspeed);

        mainpage.gameObject.SetActive(false);

    }


    public static IEnumerator LevelChoose_ChooseShowNext()
    {
        Transform chooselist = mainpage.Find("LevelController");

        foreach (Transform t in chooselist)         //Disable all collider
        {
            t.GetComponent<Collider2D>().enabled = false;
        }
        LevelChoose_LevelChooseNextLastButtonCheck();   //Next Last level change

        int startint = (currentlevelshow * maxlevelshow); //Check Current Page
        int endint = startint + SubFunction.maxlevelshow;

        for (int i = startint; i < endint; i++)
        {
            if (i < chooselist.childCount) { LevelChoose_FadeIn(chooselist.GetChild(i)); }   //the last page may hold fewer levels
            LevelChoose_FadeOut(chooselist.GetChild(i - maxlevelshow), true);

            yield return new WaitForSeconds(subscript.fadeoutinterval);
        }
    }

    public static IEnumerator LevelChoose_ChooseShowLast()
    {
        var chooselist = mainpage.Find("LevelController");

        foreach (Transform t in chooselist)
        {
            t.GetComponent<Collider2D>().enabled = false;
        }

        LevelChoose_LevelChooseNextLastButtonCheck();
        int startint = (currentlevelshow * SubFunction.maxlevelshow );
        int endint =startint + maxlevelshow;

        Debug.Log( startint);
        for (int i = startint; i < endint; i++)
        {
            LevelChoose_FadeIn(chooselist.GetChild(i));

            if (i + maxlevelshow < chooselist.childCount) { LevelChoose_FadeOut(chooselist.GetChild(i + maxlevelshow),false); }

            yield return new WaitForSeconds(subscript.fadeoutinterval);
        }

    }

    public static void LevelChoose_LevelChooseNextLastButtonCheck()
    {
        var chooselist = mainpage.Find("LevelController");

        int maxlevel = chooselist.childCount;

        if (currentlevelshow == 0)
        {
            LevelChoose_NextLastChooseHide(mainpage.Find("LevelChoose_Last"));
        }
        else
        {
            LevelChoose_NextLastChooseShow(mainpage.Find("LevelChoose_Last"));
        }

        if (maxlevel > (currentlevelshow + 1) * maxlevelshow)
        {
            LevelChoose_NextLastChooseShow(mainpage.Find("LevelChoose_Next"));
        }
        else
        {
            LevelChoose_NextLastChooseHide(mainpage.Find("LevelChoose_Next"));
        }
    }


    /// Puzzle UI***        
    #region Puzzle UI***
    /// <summary>
    /// Puzzle
    /// </summary>
    /// <param name="level"></param>

    public static void Puzzle_FalseShow(int level)
    {
        if (levelpage.Find("PuzzleTex")) { levelpage.Find("PuzzleTex").gameObject.Destroy(); }
        var temp = new GameObject().transform;
        temp.parent = levelpage;
        temp.name = "PuzzleTex";
        Puzzle_PuzzleShow(temp);

        Puzzle_ButtonShow(levelpage.Find("LastPage"));
        Puzzle_ButtonShow(levelpage.Find("SkipLevel"));
        levelpage.Find("FullScreen").gameObject.SetActive(false);
        levelpage.Find("Replay").gameObject.SetActive(false);

        int maxlv = DataPlaceHolder_Script.odata.LevelList.Length - 1;

        bool Last = false;
        bool Next = false;
        if (level < maxlv)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
            {
                Next = true;
            }
        }
        else { Next = true; }
        if ((level - 2) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[(maxlv + level) - 1].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 2].ClearedSD)
            {
                Last = true;
            }
        }

        if ((level - 1) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[maxlv + level].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 1].ClearedSD)
            {
                Last = true;
            }
        }
        Transform LastL = levelpage.Find("LastLevel");
        Transform NextL = levelpage.Find("NextLevel");
        if (Last)
        {
            Puzzle_NextLastShow(LastL);
        }
        else
        {
            LastL.gameObject.SetActive(false);
        }
        if (Next)
        {
            Puzzle_NextLastShow(NextL);
        }
        else
        {
            NextL.gameObject.SetActive(false);
        }

    }
    public static void Puzzle_TrueShow(int level)
    {
        if (levelpage.Find("PuzzleTex")) { levelpage.Find("PuzzleTex").gameObject.Destroy(); }
        var temp = new GameObject().transform;
        temp.parent = levelpage;
        temp.name = "PuzzleTex";
        Puzzle_PuzzleTrueShow(temp);

        Puzzle_ButtonShow(levelpage.Find("LastPage"));
        levelpage.Find("SkipLevel").gameObject.SetActive(false);
        Puzzle_ButtonShow(levelpage.Find("FullScreen"));
        Puzzle_ButtonShow(levelpage.Find("Replay"));

        int maxlv = DataPlaceHolder_Script.odata.LevelList.Length - 1;

        bool Last = false;
        bool Next = false;
        if (level < maxlv)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
            {
                Next = true;
            }
        }
        else { Next = true; }
        if ((level - 2) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[(maxlv + level) - 1].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 2].ClearedSD)
            {
                Last = true;
            }
        }

        if ((level - 1) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[maxlv + level].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 1].ClearedSD)
            {
                Last = true;
            }
        }
        Transform LastL = levelpage.Find("LastLevel");
        Transform NextL = levelpage.Find("NextLevel");
        if (Last)
        {
            Puzzle_NextLastShow(LastL);
        }
        else
        {
            LastL.gameObject.SetActive(false);
        }
        if (Next)
        {
            Puzzle_NextLastShow(NextL);
        }
        else
        {
            NextL.gameObject.SetActive(false);
        }

    }

    public static void Puzzle_Complete()
    {
        int level = PuzzleController_Script.PuzzleIndex;
        if (levelpage.Find("PuzzleTex").childCount == 0 && CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
        {
            return;
        } 
        //load success sound
        InteractStaticFunction_Script.Sound_Play(3);

        

        //vfx play
        VFX_Burst(levelpage.Find("PuzzleClearVFX").GetComponent<UnityEngine.VFX.VisualEffect>());

        //use function to unlock steam achievement
        InteractStaticFunction_Script.Steam_UnlockAch("NEW_ACHIEVEMENT_1_" + level);

        if (!CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
        {
            CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD = true;
            CustomSaveData_Script.staticsd.SDSave();
            Puzzle_ButtonShow(levelpage.Find("FullScreen"));
            Puzzle_ButtonShow(levelpage.Find("Replay"));
            Puzzle_ButtonFadeOut(levelpage.Find("SkipLevel"));

            //if next level is not opening and next level is no opening next level button
            UnityEngine.Transform ct = levelpage.Find("NextLevel");
            if (!ct.gameObject.activeSelf || ct.GetComponent<Collider2D>().enabled == false)
            {
                Puzzle_NextLastShow(ct);  //show up invisible button if next level shown
            }
        }
        //destroy old object
        levelpage.Find("PuzzleTex").gameObject.Destroy();

        GameObject cv = new GameObject
        {
            transform = { parent = levelpage },
            name = "PuzzleTex"
        };
        cv.CheckComponent<SpriteRenderer>().sprite = DataPlaceHolder_Script.odata.LevelList[level].Sprite;
        cv.transform.localScale = Vector3.one*0.75f;
    }

    public static void Puzzle_LevelNext()
    {
        if (PuzzleController_Script.PuzzleIndex < DataPlaceHolder_Script.odata.LevelList.Length - 1)
        {
            PuzzleController_Script.PuzzleIndex++;
        }
        else
        {
            PuzzleController_Script.PuzzleIndex = 0;
        }
        int level = PuzzleController_Script.PuzzleIndex;
        Puzzle_LevelFadeOut(levelpage.Find("PuzzleTex"));

        if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
        {
           
            Transform t = new GameObject().transform;
            t.parent = levelpage;
            t.name = "PuzzleTex";
            t.CheckComponent<SpriteRenderer>().sprite = DataPlaceHolder_Script.odata.LevelList[level].Sprite;
            Puzzle_LevelTrueFadeIn(t);
        }
        else
        {
            if (PuzzleFullView) { PuzzleFullView = false; }
            Transform t = new GameObject().transform;
            t.parent = levelpage;
            t.name = "PuzzleTex";
            t.gameObject.AddComponent<SpriteRenderer>();
            Puzzle_LevelFadeIn(t);
        }
        if (!PuzzleFullView)
        {
            Puzzle_LevelButtonTrueFalseCheck();
        }
        
    }
    public static void Puzzle_LevelLast()
    {
        if (PuzzleController_Script.PuzzleIndex != 0)
        {
            PuzzleController_Script.PuzzleIndex--;
        }
        else
        {
            PuzzleController_Script.PuzzleIndex = DataPlaceHolder_Script.odata.LevelList.Length - 1;
        }
        int level = PuzzleController_Script.PuzzleIndex;
        Puzzle_LevelFadeOut(levelpage.Find("PuzzleTex"),true);
        
        Puzzle_LevelButtonTrueFalseCheck();

        if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
        {
            
            Transform t = new GameObject().transform;
            t.parent = levelpage;
            t.name = "PuzzleTex";
            t.CheckComponent<SpriteRenderer>().sprite = DataPlaceHolder_Script.odata.LevelList[level].Sprite;
            Puzzle_LevelTrueFadeIn(t,true);
        }
        else
        {
            if (PuzzleFullView) { PuzzleFullView = false; }
            Transform t = new GameObject().transform;
            t.parent = levelpage;
            t.name = "PuzzleTex";
            t.gameObject.AddComponent<SpriteRenderer>();
            Puzzle_LevelFadeIn(t,true);

        }
        if (!PuzzleFullView)
        {
            Puzzle_LevelButtonTrueFalseCheck();
        }
    }

    //Check level is cleaered for last & next level on back and skip botton
    public static void Puzzle_LevelButtonTrueFalseCheck()
    {
        #region SkipBack
        int level = PuzzleController_Script.PuzzleIndex;
        int maxlv = DataPlaceHolder_Script.odata.LevelList.Length - 1;
        if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD&&!PuzzleFullView)
        {
            if (levelpage.Find("SkipLevel").gameObject.activeSelf && levelpage.Find("SkipLevel").GetComponent<Collider2D>().enabled)
            {
                Puzzle_ButtonFadeOut(levelpage.Find("SkipLevel"));
            }
            if (!levelpage.Find("FullScreen").gameObject.activeSelf || !levelpage.Find("FullScreen").GetComponent<Collider2D>().enabled)
            {
                Puzzle_ButtonShow(levelpage.Find("FullScreen"),false);
            }
            if (!levelpage.Find("Replay").gameObject.activeSelf || !levelpage.Find("Replay").GetComponent<Collider2D>().enabled)
            {
                Puzzle_ButtonShow(levelpage.Find("Replay"),false);
            }

        }
        else
        {
            if (levelpage.Find("FullScreen").gameObject.activeSelf)
            {
                Puzzle_ButtonFadeOut(levelpage.Find("FullScreen"));
            }
            if (levelpage.Find("Replay").gameObject.activeSelf)
            {
                Puzzle_ButtonFadeOut(levelpage.Find("Replay"));
            }
            if (!PuzzleFullView)
            {
                Puzzle_ButtonShow(levelpage.Find("SkipLevel"));
            }
        }

        #endregion
        #region NextBack
        bool Last = false;
        bool Next = false;
        if (level < maxlv)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level].ClearedSD)
            {
                Next = true;
            }
        }
        else { Next = true; }
        if ((level - 2) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[(maxlv + level) - 1].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 2].ClearedSD)
            {
                Last = true;
            }
        }

        if ((level - 1) < 0)
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[maxlv + level].ClearedSD)
            {
                Last = true;
            }
        }
        else
        {
            if (CustomSaveData_Script.staticsd.OverAllSD.GameSD.LevelSD[level - 1].ClearedSD)
            {
                Last = true;
            }
        }

        Transform LastL = levelpage.Find("LastLevel");
        Transform NextL = levelpage.Find("NextLevel");
        if (Last)
        {
            if (PuzzleFullView)
            {//when the mouse is not on the button and  all PR data is reset
                if (!LastL.GetComponent<Collider2D>().ContainMousePos())
                {
                    LastL.GetComponent<InteractFunction_Script>().NextLast_Exit();
                }
            }
            else if (!LastL.gameObject.activeSelf || !LastL.GetComponent<Collider2D>().enabled || LastL.Find("Base").localScale.x < 1.8f)
            {
                Puzzle_NextLastShow(LastL, false);
            }
        }
        else
        {
            if (LastL.gameObject.activeSelf && LastL.GetComponent<Collider2D>().enabled)
            {
                Puzzle_NextLastFadeOut(LastL);
            }
        }
        if (Next)
        {
            if (PuzzleFullView)
            {
                if (!NextL.GetComponent<Collider2D>().ContainMousePos())
                {
                    NextL.GetComponent<InteractFunction_Script>().NextLast_Exit();
                }
            }
            else if (!NextL.gameObject.activeSelf || !NextL.GetComponent<Collider2D>().enabled || NextL.Find("Base").localScale.x < 1.8f)
            {
                Puzzle_NextLastShow(NextL, false);
            }
        }
        else
        {
            if (NextL.gameObject.activeSelf && NextL.GetComponent<Collider2D>().enabled)
            {
                Puzzle_NextLastFadeOut(NextL);
            }
        }
        #endregion

    }

    public static void Puzzle_FullView(bool b)
    {
        Transform t = levelpage.Find("PuzzleTex");
        PuzzleFullView = b;
        if (b)
        {
            Puzzle_PuzzleFullViewShow(t);
        }
        else
        {
            Puzzle_PuzzleFullViewFadeOut(t);
        }
        Puzzle_LevelButtonTrueFalseCheck();
    }

    public static void Puzzle_Retry()
    {
        levelpage.Find("PuzzleTex").gameObject.Destroy();
        var a = new GameObject().transform;
        a.name = "PuzzleTex";
        a.parent = levelpage;
        a.localScale = Vector3.one * 0.75f;
        var s = a.CheckComponent<SpriteRenderer>();
        s.sprite = DataPlaceHolder_Script.odata.LevelList[PuzzleController_Script.PuzzleIndex].Sprite;
        s.enabled = false;
        PuzzleController_Script.PuzzleShardRegularGenerate(a);
    }

    #endregion
}
