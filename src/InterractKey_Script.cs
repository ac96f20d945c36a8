/*
 * Invokes ButtonClick on the frame the bound key goes down, checked in Update; Start logs an error
 * when no key has been chosen.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 这个脚本用于触发某键并钩取事件——当按下键时发生。<br />
/// 使用方式：使用前需要对按键进行绑定、并对按键事件进行添加。
/// </summary>
public class InterractKey_Script : MonoBehaviour
{
    public KeyCode key;
    public UnityEvent ButtonClick;
    public void Start()
    {
        if (key == KeyCode.None)
        {
            Debug.LogError("KeyCode is not set!");
        }
    }

    public void Update()
    {
        if (Input.GetKeyDown(key))
        {
            if (ButtonClick != null)
            {
                ButtonClick.Invoke();
            }
        }
    }

}
