/*
 * Slider version of the hover button. It adds the same hover and exit fades as the plain button
 * and sends its own value to the shared volume handler whenever Slider_VolumeChange is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Events;

public class InteractSliderFunction_Script : InteractSlider_Script
{
    void Awake()
    {
        // Reset is also the Unity editor message sent when the component is added or reset, so the
        // same wiring runs both there and at runtime.
        Reset();

    }

    //重置所有功能
    void Reset()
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
    public void Slider_VolumeChange()
    {
        // value is the inherited slider value at the time of the call.
        InteractStaticFunction_Script.Button_VolumeSlide(value);
    }


}
