/*
 * Static coroutine bodies that animate an IEanimation_Script's transform position, scale or
 * rotation, its SpriteRenderer color or alpha, or a material float, plus three that wait on a
 * sound, an effect or the object's lifetime. ByTime methods walk a progress counter up to a step
 * total, map it through an AnimationCurve, and lerp from a value captured at the start. ByDistance
 * methods move the live value a fixed fraction of the remaining gap each frame and snap to the
 * target once the gap is under 0.01, while the mouse-drag methods follow the cursor only while the
 * left button is held. The animating methods read the component's AnimationSpeed on every frame,
 * so changing it mid-run changes the pace, and they fire Updateevent after each frame's change and
 * Endevent once after the loop. Nothing runs until the returned IEnumerator is iterated, normally
 * by starting it as a coroutine.
 */
using UnityEngine;
using UnityEngine.VFX;
using System.Collections;
using UnityEngine.Events;

/// <summary>
/// 这个脚本用于游戏的动画，他可以很简单的加到你的任何的需要位移、旋转、大小、颜色、透明度、材质参数的物体组件上。<br />
/// 使用方式：调用对应的动画IEnum即可实现动画效果。<br />
/// 动画名称区分两种，你可以以关键词搜索名称：<br />
/// ① 以动画时间为标准的，名称中是ByTime，按曲线在给定时间内完成动画；<br />
/// ② 以动画效果距离为标准的，名称中是ByDistance，每帧按比例逼近目标直到足够接近。
/// </summary>
public class IEanimation_Script : MonoBehaviour
{
    /// <summary>
    /// 动态的IEnumator
    /// </summary>
    public IEnumerator IETransPosMoveTo;
    /// <summary>
    /// These slots each hold one IEnumerator; the static methods below take the component as a
    /// parameter and neither read nor assign them.
    /// </summary>
    public IEnumerator IEtransPosQuake;
    public IEnumerator IETransScaleTo;
    public IEnumerator IETransRotateTo;
    public IEnumerator IESpriteColorTo;
    public IEnumerator IEMattFloatTo;
    public IEnumerator IESoundPlay;
    public IEnumerator IEVFXPlay;
    public IEnumerator IEUpdate;

    /// <summary>
    /// Scales every animating step: ByTime methods add it to their progress counter each frame and
    /// the other animating methods multiply their lerp fraction by it, so 2 halves a ByTime run and
    /// 0 holds each of them in place.
    /// </summary>
    public float AnimationSpeed = 1;
    /// <summary>
    /// 默认的曲线
    /// </summary>
    public static AnimationCurve DefaultCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    /// <summary>
    /// Fraction of the remaining gap covered per frame by the ByDistance and mouse-drag methods
    /// whenever their SpeedTreshold argument is 0.
    /// </summary>
    public static float DefaultDragSpeed = .15f;

    /// <summary>
    /// 移动到指定位置，通过时间
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransPos_MovetoByTime(IEanimation_Script IE, Vector3 pos, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        // The start position is captured once, so each frame lerps between fixed ends and the
        // curve alone decides how far along the object is.
        var originalpos = t.position;
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        // The loop treats totaltime as a frame count at AnimationSpeed 1; if it is 0 or less the
        // loop is skipped, the position is left as is and Endevent fires on the first iteration.
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {

            // Progress is count/totaltime: with totaltime 60 and AnimationSpeed 1 the object sits
            // at curve(0.5) of the way after 30 frames, and the loop ends on frame 60 with
            // progress 1.
            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            t.position = Vector3.Lerp(originalpos, pos, c);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        // No final snap follows, so the end position is whatever the last curve value gave; the
        // default EaseInOut curve reaches exactly 1, but a custom curve ending elsewhere leaves
        // the object off the target.
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 移动到指定位置，通过距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="pos"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransPos_MovetoByDistance(IEanimation_Script IE, Vector3 pos, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        // A SpeedTreshold of 0 means DefaultDragSpeed, so 0 itself cannot be requested.
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        // The gap shrinks geometrically: at 0.15 per frame a 10-unit gap becomes 8.5, then 7.225,
        // and falls under 0.01 after 43 frames; Vector3.Lerp clamps its fraction, so a product of
        // 1 or more arrives in one frame.
        while (Vector3.Distance(t.position, pos) > 0.01f)
        {
            t.position = Vector3.Lerp(t.position, pos, SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        // Snaps away the leftover sub-0.01 gap so the object ends exactly on pos.
        t.position = pos;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// Same timing as TransPos_MovetoByTime, but start and target are read and written as
    /// localPosition, so pos is in the parent's space and the motion follows the parent if it
    /// moves.
    /// </summary>
    public static IEnumerator TransPos_LocalMovetoByTime(IEanimation_Script IE, Vector3 pos, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        var originalpos = t.localPosition;
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {

            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            t.localPosition = Vector3.Lerp(originalpos, pos, c);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// Local-space twin of TransPos_MovetoByDistance: the same geometric approach and final snap,
    /// applied to localPosition.
    /// </summary>
    public static IEnumerator TransPos_LocalMovetoByDistance(IEanimation_Script IE, Vector3 pos, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Vector3.Distance(t.localPosition, pos) > 0.01f)
        {
            t.localPosition = Vector3.Lerp(t.localPosition, pos, SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        t.localPosition = pos;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// The drag lasts exactly as long as the left mouse button stays down; if it is already up when
    /// the coroutine is first iterated, only Endevent runs.
    /// </summary>
    public static IEnumerator TransPos_FollowMouseDrag(IEanimation_Script IE, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Input.GetMouseButton(0))
        {
            // Vector2.Lerp drops z and the Vector2 result widens back with z 0, so the object is
            // moved onto z 0 while it eases toward the cursor's world point from Camera.main.
            t.position = Vector2.Lerp(t.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// Same following as TransPos_FollowMouseDrag, but each frame's result is boxed between pos1
    /// and pos2 before it is applied.
    /// </summary>
    public static IEnumerator TransPos_FollowMouseDragWithRange(IEanimation_Script IE, Vector3 pos1, Vector3 pos2, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Input.GetMouseButton(0))
        {
            Vector3 a = Vector2.Lerp(t.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), SpeedTreshold * IE.AnimationSpeed);
            // Max then Min clamp each axis separately, so pos1 must not exceed pos2 on any axis,
            // and an axis where they are equal is pinned: pos1 (0,-1,0) and pos2 (5,-1,0) allow
            // only x from 0 to 5.
            a = Vector3.Max(a, pos1);
            a = Vector3.Min(a, pos2);
            t.position = a;
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// Overload that adds distance to the cursor's world point before easing, so a grabbed object
    /// keeps its offset from the cursor instead of centring on it.
    /// </summary>
    public static IEnumerator TransPos_FollowMouseDragWithRange(IEanimation_Script IE, Vector3 pos1, Vector3 pos2, Vector3 distance, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Input.GetMouseButton(0))
        {
            Vector3 a = Vector2.Lerp(t.position, Camera.main.ScreenToWorldPoint(Input.mousePosition) + distance, SpeedTreshold * IE.AnimationSpeed);
            a = Vector3.Max(a, pos1);
            a = Vector3.Min(a, pos2);
            t.position = a;
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// 缩放到指定大小，通过时间
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="scale"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransScale_ScaletoByTime(IEanimation_Script IE, Vector3 scale, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        // As in the position ByTime methods, the starting localScale is fixed and scale is reached
        // through the curve with no final snap.
        var originalscale = t.localScale;
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {

            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            t.localScale = Vector3.Lerp(originalscale, scale, c);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 缩放到指定大小，通过距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="scale"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransScale_ScaletoByDistance(IEanimation_Script IE, Vector3 scale, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        // Same 0.01 geometric approach as the position version, measured on the localScale vector
        // and followed by an exact snap.
        while (Vector3.Distance(t.localScale, scale) > 0.01f)
        {
            t.localScale = Vector3.Lerp(t.localScale, scale, SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        t.localScale = scale;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 旋转到指定角度，通过时间
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="rotate"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransRotate_RotatetoByTime(IEanimation_Script IE, Vector3 rotate, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        var originalrotate = t.rotation.eulerAngles;
        //read back as 0-360: start from the signed angle, so a small negative one turns the short way
        originalrotate = new Vector3(Mathf.DeltaAngle(0, originalrotate.x), Mathf.DeltaAngle(0, originalrotate.y), Mathf.DeltaAngle(0, originalrotate.z));
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {

            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            // Euler angles are lerped per axis rather than as a rotation, so the path depends on
            // the numbers given: from z 30 to rotate z 90 passes 60 halfway, while from z -10 to
            // 350 turns a full 360 degrees.
            t.rotation = Quaternion.Euler(Vector3.Lerp(originalrotate, rotate, c));
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        // No snap: the final rotation is Quaternion.Euler of the last lerp, which equals rotate
        // only when the curve ends at 1.
        if (Endevent != null)
        {
            Endevent.Invoke();
        }

    }
    /// <summary>
    /// 旋转到指定角度，通过距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="rotate"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator TransRotate_RotatetoByDistance(IEanimation_Script IE, Vector3 rotate, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var t = IE.transform;
        // The target becomes a quaternion once and the loop stops when Quaternion.Angle to it is
        // at most 0.01 degrees, so Euler triples naming the same orientation finish identically.
        var r = Quaternion.Euler(rotate);
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Quaternion.Angle(t.rotation, r) > 0.01f)
        {
            t.rotation = Quaternion.Lerp(t.rotation, r, SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;

        }
        t.rotation = r;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 渐变到指定颜色
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="c"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Sprite_ColortoByTime(IEanimation_Script IE, Color c, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        // GetComponent runs once when the coroutine is first iterated, so the SpriteRenderer must
        // already be on the object by then.
        var s = IE.GetComponent<SpriteRenderer>();
        var originalc = s.color;
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {
            count += IE.AnimationSpeed;
            float d = count / totaltime;
            d = curve.Evaluate(d);
            s.color = Color.Lerp(originalc, c, d);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }

    }
    /// <summary>
    /// 渐变到指定颜色，根据距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="c"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Sprite_ColortoByDistance(IEanimation_Script IE, Color c, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var s = IE.GetComponent<SpriteRenderer>();
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        // The gap is the Euclidean distance over all four RGBA channels, so alpha counts toward
        // the 0.01 threshold like any color channel.
        while (Vector4.Distance(s.color, c) > 0.01f)
        {
            s.color = Color.Lerp(s.color, c, SpeedTreshold * IE.AnimationSpeed);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;

        }
        s.color = c;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 渐变到指定透明度
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="opacity"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Sprite_OpacitytoByTime(IEanimation_Script IE, float opacity, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var s = IE.GetComponent<SpriteRenderer>();
        // RGB is taken from the color at the start and written back every frame with the new
        // alpha, so a tint change made by other code during the fade is overwritten.
        var originalc = s.color;
        var originalo = originalc.a;
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {
            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            originalc.a = Mathf.Lerp(originalo, opacity, c);
            s.color = originalc;
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 渐变到指定透明度，根据距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="opacity"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Sprite_OpacitytoByDistance(IEanimation_Script IE, float opacity, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        var s = IE.GetComponent<SpriteRenderer>();
        // The start RGB is reused every frame, while the alpha gap is measured against the
        // renderer's live alpha, so another script changing alpha shifts where this approach
        // resumes from.
        var c = s.color;
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Mathf.Abs(s.color.a - opacity) > 0.01f)
        {
            c.a = Mathf.Lerp(s.color.a, opacity, SpeedTreshold * IE.AnimationSpeed);
            s.color = c;
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;

        }
        c.a = opacity;
        s.color = c;
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 改变Shader材质上的Float浮点值，通过时间
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="matt"></param>
    /// <param name="paramtername"></param>
    /// <param name="value"></param>
    /// <param name="time"></param>
    /// <param name="curve"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Matt_FloatToByTime(IEanimation_Script IE, Material matt, string paramtername, float value, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        // The start value is read once by name from the material, and each frame writes the
        // curve-mapped value back under the same name.
        float originalvalue = matt.GetFloat(paramtername);
        if (curve == null)
        {
            curve = DefaultCurve;
        }
        float count = 0;
        int totaltime = time.ToUpdateCount();
        while (count < totaltime)
        {
            count += IE.AnimationSpeed;
            float c = count / totaltime;
            c = curve.Evaluate(c);
            matt.SetFloat(paramtername, Mathf.Lerp(originalvalue, value, c));
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
    /// <summary>
    /// 改变Shader材质上的Float浮点值，通过距离
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="matt"></param>
    /// <param name="paramtername"></param>
    /// <param name="value"></param>
    /// <param name="SpeedTreshold"></param>
    /// <param name="Updateevent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Matt_FloatToByDistance(IEanimation_Script IE, Material matt, string paramtername, float value, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        // The approach runs on the local copy ovalue rather than rereading the material, so writes
        // to the same parameter from elsewhere are overwritten each frame and do not change when
        // the loop ends.
        float ovalue = matt.GetFloat(paramtername);
        if (SpeedTreshold == 0)
        {
            SpeedTreshold = DefaultDragSpeed;
        }
        while (Mathf.Abs(value - ovalue) > 0.01f)
        {
            ovalue = Mathf.Lerp(ovalue, value, SpeedTreshold * IE.AnimationSpeed);
            matt.SetFloat(paramtername, ovalue);
            if (Updateevent != null)
            {
                Updateevent.Invoke();
            }
            yield return null;

        }
        // Writes the exact target after the loop, closing the last gap under 0.01.
        matt.SetFloat(paramtername, value);
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }

    /// <summary>
    /// 等待声音播完后删除
    /// </summary>
    /// <param name="IE"></param>
    /// <returns></returns>
    public static IEnumerator Sound_Play(IEanimation_Script IE)
    {
        var s = IE.GetComponent<AudioSource>();
        // Waits while the AudioSource plays and also while SettingControl_Script.BackgroundPaused
        // is set, so a paused sound keeps its object alive; if the source is not playing on the
        // first check, the object is destroyed immediately.
        while (s.isPlaying || SettingControl_Script.BackgroundPaused)
        {
            yield return null;
        }
        // Destroys the whole GameObject, not just the AudioSource, so every other component on it
        // goes too.
        Destroy(IE.gameObject);
    }

    /// <summary>
    /// 等待特效播完后删除
    /// </summary>
    /// <param name="IE"></param>
    /// <returns></returns>
    public static IEnumerator VFX_Play(IEanimation_Script IE)
    {
        var vfx = IE.GetComponent<VisualEffect>();
        // Same pattern keyed on aliveParticleCount: if no particle is alive when first checked and
        // the game is not paused, the object is destroyed at once.
        while (vfx.aliveParticleCount > 0 || SettingControl_Script.BackgroundPaused)
        {
            yield return null;
        }
        Destroy(IE.gameObject);
    }

    /// <summary>
    /// 每帧持续调用事件，直到物体被删除
    /// </summary>
    /// <param name="IE"></param>
    /// <param name="UpdateEvent"></param>
    /// <param name="Endevent"></param>
    /// <returns></returns>
    public static IEnumerator Event_Update(IEanimation_Script IE, UnityEvent UpdateEvent, UnityEvent Endevent = null)
    {
        // This first yield pushes the first UpdateEvent call to the next frame.
        yield return null;
        // Unity's equality makes a destroyed object compare equal to null, so the loop ends once
        // IE is destroyed; a null UpdateEvent skips the loop and goes straight to Endevent.
        while (IE != null && UpdateEvent != null)
        {
            UpdateEvent.Invoke();
            yield return null;
        }
        if (Endevent != null)
        {
            Endevent.Invoke();
        }
    }
}
