/*
 * Drives a slider knob with the mouse: a press on the collider starts a range-limited follow of
 * SliderChildObject between two world points built from PosRnage, and value maps the knob's local
 * coordinate on the chosen axis to 0–1. The drag receives SliderValueChange and SliderEnd as its
 * update and end events. IsSliding holds ButtonExit back during a drag, and a one-shot SliderEnd
 * handler delivers it afterwards if the cursor has left.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractSlider_Script : Interact_Script
{
    public UnityEvent SliderValueChange;
    public UnityEvent SliderEnd;
    /// <summary>
    /// ball在slider的运动范围
    /// </summary>
    public Vector2 PosRnage;
    public Transform SliderChildObject;
    /// <summary>
    /// 此Slider是横向的还是纵向的
    /// </summary>
    public bool IsHorizontal;
    /// <summary>
    /// True from the press until the SliderEnd handler runs; OnMouseExit checks it.
    /// </summary>
    public bool IsSliding;

    /// <summary>
    /// World point of the range start: the knob's local position with its slider axis replaced by
    /// PosRnage.x, e.g. horizontal, PosRnage (-2,2) and knob at (0.5,0.3,0) give local (-2,0.3,0)
    /// before TransformPoint.
    /// </summary>
    public Vector3 VMin
    {
        get
        {
            Vector3 a = SliderChildObject.localPosition;
            if (IsHorizontal)
            {
                a.x = PosRnage.x;
            }
            else
            {
                a.y = PosRnage.x;
            }
            return transform.TransformPoint(a);
        }
    }
    /// <summary>
    /// Same construction with PosRnage.y, giving the range end.
    /// </summary>
    public Vector3 VMax
    {
        get
        {
            Vector3 a = SliderChildObject.localPosition;
            if (IsHorizontal)
            {
                a.x = PosRnage.y;
            }
            else
            {
                a.y = PosRnage.y;
            }
            return transform.TransformPoint(a);
        }
    }

    public float value
    {
        get
        {
            float ball = 0;
            if (IsHorizontal)
            {
                ball = SliderChildObject.localPosition.x;
            }
            else
            {
                ball = SliderChildObject.localPosition.y;
            }
            // InverseLerp clamps to 0–1: with PosRnage (-2,2) a knob at local x 1 reads 0.75, and
            // one beyond 2 still reads 1.
            return Mathf.InverseLerp(PosRnage.x, PosRnage.y, ball);
        }
        set
        {
            // Lerp also clamps, so setting 0.25 on range (-2,2) puts the knob at -1 and values
            // outside 0–1 land on the ends; the other axes keep their positions.
            float a = Mathf.Lerp(PosRnage.x, PosRnage.y, value);
            Vector3 ball = SliderChildObject.localPosition;
            if (IsHorizontal)
            {
                ball.x = a;
            }
            else
            {
                ball.y = a;
            }
            SliderChildObject.localPosition = ball;
        }
    }

    /// <summary>
    /// While dragging, leaving the collider does not fire ButtonExit; the SliderEnd handler calls
    /// this again after release.
    /// </summary>
    private void OnMouseExit()
    {
        if (!IsSliding)
        {
            if (ButtonExit != null)
            {
                ButtonExit.Invoke();
            }
        }
    }

    private void OnMouseDown()
    {
        if (SliderChildObject != null)
        {
            Slider_ClickDrag();
        }
    }

    /// <summary>
    /// 通过鼠标位置改变Slider状态
    /// </summary>
    public void Slider_ClickDrag()
    {
        UnityAction end = null;
        // The handler is declared before it is assigned so the lambda can refer to itself and
        // unregister when it runs.
        end = () =>
        {
            SliderEnd.RemoveListener(end);   //one drag, one end
            IsSliding = false;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = transform.position.z;
            // After release, ButtonExit fires only if the cursor is outside this object's 2D
            // collider; z is matched first because the bounds are three-dimensional.
            if (!GetComponent<Collider2D>().bounds.Contains(pos))
            {
                OnMouseExit();
            }
        };
        SliderEnd.AddListener(end);
        IsSliding = true;
        Vector3 a = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // z is set to the knob's so the 2D collider's bounds test below compares in its plane.
        a.z = SliderChildObject.position.z;
        Vector3 minpos = VMin;
        Vector3 maxpos = VMax;
        if (SliderChildObject.GetComponent<Collider2D>())
        {
            if (SliderChildObject.GetComponent<Collider2D>().bounds.Contains(a))
            {
                // Grabbing the knob itself keeps the offset from cursor to knob so it does not
                // jump; a click elsewhere on the track passes no offset and the knob eases toward
                // the cursor.
                Vector2 p = (SliderChildObject.transform.position - a).ToVector2();
                SliderChildObject.FollowMouseDragWithRange(minpos, maxpos, p, 0.5f, SliderValueChange, SliderEnd);
            }
            else
            {
                SliderChildObject.FollowMouseDragWithRange(minpos, maxpos, 0.5f, SliderValueChange, SliderEnd);
            }
        }
        else
        {
            SliderChildObject.FollowMouseDragWithRange(minpos, maxpos, 0.5f, SliderValueChange, SliderEnd);
        }
    }
}
