/*
 * Mouse-hover behaviour for sprite buttons, plus handlers for the sound toggle and the next/last
 * buttons. Awake wires the hover and exit events to Button_Hover and Button_Exit when the
 * inspector gave them no listeners. Each handler fades the "_ButtonHover" material float over 0.3
 * seconds. The next/last handlers also show or hide the full-view arrows while the puzzle is in
 * full view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Events;

public class InteractFunction_Script : Interact_Script
{
    void Awake()
    {
        //设置交互功能
        if (ButtonHover.GetPersistentEventCount() == 0)
        {
            ButtonHover = new UnityEvent();
            ButtonHover.AddListener(() => Button_Hover());

        }
        if (ButtonExit.GetPersistentEventCount() == 0)
        {
            ButtonExit = new UnityEvent();
            ButtonExit.AddListener(() => Button_Exit());
        }
    }
    /// <summary>
    /// 碰触可选中交互物体的功能
    /// </summary>
    public void Button_Hover()
    {
        //碰触交互物体让上面的img变白
        gameObject.GetComponent<SpriteRenderer>().MattFloatToByDistance("_ButtonHover", 1, 0.3f, null, null);

    }
    /// <summary>
    /// 离开可选中交互物体的功能
    /// </summary>
    public void Button_Exit()
    {
        //离开交互物体让img变暗
        gameObject.GetComponent<SpriteRenderer>().MattFloatToByDistance("_ButtonHover", 0, 0.3f, null, null);

    }
    /// <summary>
    /// 设置页声音开关按钮
    /// </summary>
    public void Button_SoundShow()
    {
        //音量拉条出现或隐藏
        InteractStaticFunction_Script.SoundControllerShow(gameObject.transform.Find("Slider"), !ButtonBool);
        // Toggles the flag after the call, so the call receives the state the flag is about to
        // take: false gives SoundControllerShow true, and the flag becomes true.
        ButtonBool = !ButtonBool;

    }
    /// <summary>
    /// 进入切换选项按钮（全屏状态）
    /// </summary>
    public void NextLast_Hover()
    {
        if (SubFunction.PuzzleFullView)
        {
            SubFunction.Puzzle_NextLastFullViewShow(gameObject.transform);
        }
        // Needs child objects "NextLast" and "Base". Base goes to 0.5 opacity on hover and back to
        // 0.25 on exit.
        transform.Find("NextLast").GetComponent<SpriteRenderer>().MattFloatToByDistance("_ButtonHover", 1, 0.3f, null, null);
        transform.Find("Base").GetComponent<SpriteRenderer>().OpacityToByDistance(0.5f, 0.3f, null, null);

    }
    /// <summary>
    /// 离开切换选项按钮（全屏状态）
    /// </summary>
    public void NextLast_Exit()
    {
        if (SubFunction.PuzzleFullView)
        {
            SubFunction.Puzzle_NextLastFullViewHide(gameObject.transform);
        }
        transform.Find("NextLast").GetComponent<SpriteRenderer>().MattFloatToByDistance("_ButtonHover", 0, 0.3f, null, null);
        transform.Find("Base").GetComponent<SpriteRenderer>().OpacityToByDistance(0.25f, 0.3f, null, null);
    }


}
