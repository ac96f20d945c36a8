/*
 * Keyboard shortcuts for page and level actions. Each method is a key handler that calls a shared
 * static action only while this object's Collider2D is enabled. The enabled collider serves as the
 * sign that the matching button is usable. Skip and full-view add checks on the "PuzzleTex" child
 * of SubFunction.levelpage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class InteractKeyFunction_Script : InterractKey_Script
{

    public void Esc_PreviousPage()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.PreviousPage_MainPage();
        }
    }

    public void Left_LastLevel()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.PreviousLevel();
        }
    }

    public void Right_NextLevel()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.NextLevel();
        }
    }

    public void Enter_SkipLevel()
    {
        //谜题组件必须存在SpriteRenderer
        if (gameObject.GetComponent<Collider2D>().enabled && SubFunction.levelpage.Find("PuzzleTex").GetComponent<SpriteRenderer>())
        {
            InteractStaticFunction_Script.SkipLevel();
        }
    }

    public void Space_FullViewMode()
    {
        //谜题组件不能存在子物体；全屏时按钮已隐藏，仍可退出
        if ((gameObject.GetComponent<Collider2D>().enabled || SubFunction.PuzzleFullView) && SubFunction.levelpage.Find("PuzzleTex").childCount == 0)
        {
            // The same key switches both ways: FullViewMode enters full view, and going back to
            // the previous page leaves it.
            if (!SubFunction.PuzzleFullView)//进入调用
            {
                InteractStaticFunction_Script.FullViewMode();
            }
            else//退出调用
            {
                InteractStaticFunction_Script.PreviousPage_MainPage();
            }
        }
    }

    /// <summary>
    /// Level-choose paging is separate from Left_LastLevel and Right_NextLevel, which step through
    /// levels during play.
    /// </summary>
    public void Left_LastLevelChoose()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.LevelChoose_Last();
        }
    }

    public void Right_NextLevelChoose()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.LevelChoose_Next();
        }
    }

    public void R_RetryLevel()
    {
        if (gameObject.GetComponent<Collider2D>().enabled)
        {
            InteractStaticFunction_Script.RetryLevel();
        }

    }

}
