/*
 * Forwards Unity's mouse enter, exit and click-release messages to the ButtonHover, ButtonExit and
 * ButtonClick events. These messages need a collider, which Awake checks for as a Collider2D and
 * reports through an error log.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 这个脚本用于触发鼠标进入离开并按下，需要将鼠标事件添加进ButtonHover/ButtonExit/ButtonClick。<br />
/// 使用方式：使用前需要对鼠标进入、离开、按下的事件进行添加。<br />
/// 注意：组件中需要有Collider(2D)，否则按钮无效。<br />
/// </summary>
public class Interact_Script : MonoBehaviour
{
    public UnityEvent ButtonHover;
    public UnityEvent ButtonExit;
    public UnityEvent ButtonClick;

    public bool ButtonBool = false;

    public void Awake()
    {
        if (!GetComponent<Collider2D>())
        {
            Debug.LogError("Object Does not Have Collider!");
        }
    }
    /// <summary>
    /// 设定鼠标进入时的状态
    /// </summary>
    public void OnMouseEnter()
    {
        if (ButtonHover != null)
        {
            ButtonHover.Invoke();
        }
    }
    /// <summary>
    /// 设定鼠标离开时的状态
    /// </summary>
    public void OnMouseExit()
    {
        if (ButtonExit != null)
        {
            ButtonExit.Invoke();
        }
    }
    /// <summary>
    /// 设定鼠标点击时的状态
    /// </summary>
    public void OnMouseUpAsButton()
    {
        // OnMouseUpAsButton fires only when the button is released over the same collider it was
        // pressed on.
        if (ButtonClick != null)
        {
            ButtonClick.Invoke();
        }
    }
}
