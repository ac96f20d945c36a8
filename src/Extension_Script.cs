/*
 * Static extension methods grouped by numbered area: marked destruction, one-shot sounds and
 * visual effects, get-or-add components, JSON save files, value conversions, mouse hit tests, and
 * coroutine tweens. Every tween method follows one pattern. It rejects an inactive object and gets
 * or adds an IEanimation_Script on it. It stops the coroutine held in the slot field for its kind,
 * builds a new enumerator with a static IEanimation_Script factory, stores it in that slot and
 * starts it. Methods that share a slot cancel each other, while methods on different slots run
 * side by side.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.VFX;
using UnityEngine.Audio;
using System.IO;
using System.Text;

public static class Extension_Script
{
    //0 Object Script
    public static void Destroy(this GameObject g)
    {
        // Object.Destroy only takes effect after the current update, so the suffix marks the
        // object by name while it still exists this frame.
        g.name = g.name + "(Destroy)";
        UnityEngine.Object.Destroy(g);
    }
    //1 Sound Script
    public static Transform PlaySound(this AudioClip ac,float volume = 1)
    {
        // A fresh object at the world origin carries each sound, so several sounds can play at
        // once without sharing an AudioSource.
        GameObject PlaySoundObject = new GameObject();
        AudioSource AS = PlaySoundObject.AddComponent<AudioSource>();
        AS.clip = ac;
        AS.volume = volume;
        // Uses the first mixer group whose path matches "Sound". MainMixer must be set, and if no
        // group matches, indexing the empty array throws.
        AS.outputAudioMixerGroup = SettingControl_Script.MainMixer.FindMatchingGroups("Sound")[0];
        AS.Play();
        IEanimation_Script IE = PlaySoundObject.AddComponent<IEanimation_Script>();
        // The enumerator is kept in IESoundPlay before it starts, so the component holds a
        // reference to the running instance.
        IE.IESoundPlay = IEanimation_Script.Sound_Play(IE);
        IE.StartCoroutine(IE.IESoundPlay);
        return PlaySoundObject.transform;
    }
    //2 VFX Script
    public static Transform Burst(this VisualEffectAsset vfx)
    {
        GameObject BurstObject = new GameObject();
        VisualEffect VFX = BurstObject.AddComponent<VisualEffect>();
        VFX.visualEffectAsset = vfx;
        // The event is sent right after the asset is assigned, so the graph must define an event
        // with this name for anything to be emitted.
        VFX.SendEvent("OneShotBurst");
        IEanimation_Script IE = BurstObject.AddComponent<IEanimation_Script>();
        IE.IEVFXPlay = IEanimation_Script.VFX_Play(IE);
        IE.StartCoroutine(IE.IEVFXPlay);
        return BurstObject.transform;
    }
    //3 Require component script
    public static T CheckComponent<T>(this Transform t) where T : Component
    {
        // Unity's bool conversion is false for a missing or destroyed component. An existing
        // component is therefore returned as is and never duplicated, and a new one is added only
        // when none is found.
        if (!t.GetComponent<T>())
        {
            t.gameObject.AddComponent<T>();
        }
        return t.GetComponent<T>();
    }
    public static T CheckComponent<T>(this GameObject g) where T : Component
    {
        if (!g.GetComponent<T>())
        {
            g.AddComponent<T>();
        }
        return g.GetComponent<T>();
    }
    //4 Data Script
    public static string ToJson<T>(this T c) where T : class
    {
        // Pretty-printed output. JsonUtility serializes public fields and fields of Serializable
        // types, which is why the settings records use public fields.
        return JsonUtility.ToJson(c, true);
    }
    public static T JsonToClass<T>(this string json) where T : class
    {
        return JsonUtility.FromJson<T>(json);
    }
    /// <summary>
    /// Evaluated once when the class is first used. File names are appended directly, so callers
    /// must include any extension.
    /// </summary>
    public static string SaveFilePath = Application.streamingAssetsPath + "/Save/";
    public static void ToSaveFile<T>(this T c,string FileName) where T : class
    {
        string json = JsonUtility.ToJson(c, true);
        // CreateDirectory does nothing when the folder already exists, so each save can call it.
        // WriteAllText replaces any earlier file of the same name.
        Directory.CreateDirectory(SaveFilePath);
        File.WriteAllText(SaveFilePath + FileName, json);
    }
    /// <summary>
    /// The receiver is never read and only fixes T, so the call works on a null variable of the
    /// target type. A missing file is logged and yields null rather than an exception.
    /// </summary>
    public static T FromSaveFile<T>(this T c, string FileName) where T : class
    {
        if (!File.Exists(SaveFilePath + FileName))
        {
            Debug.Log("SaveFile - " + FileName + " - Doesn't Exists!");
            return null;
        }
        string json = File.ReadAllText(SaveFilePath + FileName);
        return JsonUtility.FromJson<T>(json);
    }
    //5 Data trans Script
    public static bool ToBool(this int i)
    {
        // Only strictly positive values map to true, so 0 and every negative number give false.
        if(i > 0)
        {
            return true;
        }
        return false;
    }
    public static int ToInt(this bool b)
    {
        if (b)
        {
            return 1;
        }
        return 0;
    }
    public static Vector3 ToVector3(this float[] fl)
    {
        // Shorter arrays log an error and give Vector3.zero. Elements past the third are ignored.
        if (fl.Length < 3)
        {
            Debug.LogError("Array amount less than 3 to transfer to vector3");
            return Vector3.zero;
        }
        return new Vector3(fl[0], fl[1], fl[2]);
    }
    /// <summary>
    /// Converts a linear 0 to 1 level to decibels for an AudioMixer: 1 gives 0 dB, 0.5 gives about
    /// -6.02 dB and 0.1 gives -20 dB. Zero or negative input would make Log10 return negative
    /// infinity, so it is pinned to -144 instead.
    /// </summary>
    public static float ToVolumeFloat(this float f)
    {
        //Volume to Float
        if (f > 0)
        {
            f = 20 * Mathf.Log10(f);
        }
        else
        {
            f = -144;
        }
        return f;
    }
    /// <summary>
    /// Inverse of ToVolumeFloat, for example -20 gives 0.1. The -144 floor comes back as about
    /// 6.3e-8 rather than exactly 0.
    /// </summary>
    public static float ToVolumeNormalize(this float f)
    {
        //f is Volume Float
        return Mathf.Pow(10, f / 20);
    }
    public static float[] ToFloatArray(this Vector3 v)
    {
        return new float[] { v.x, v.y, v.z };
    }
    /// <summary>
    /// The receiver is ignored and the result takes the length of a. Mathf.Lerp clamps t to 0..1.
    /// When b is longer than a, its extra elements are skipped. When a is longer, the method logs
    /// an error and returns null.
    /// </summary>
    public static float[] Lerp(this float[] fl, float[] a, float[] b, float t)
    {
        if (a.Length > b.Length)
        {
            Debug.LogError("ArrayFloat.Lerp length do not match");
            return null;
        }
        float[] array = new float[a.Length];
        for (int i = 0; i < a.Length ; i++)
        {
            array[i] = Mathf.Lerp(a[i], b[i], t);
        }
        return array;
    }
    //6 Data About Game Speed
    public static int ToUpdateCount(this float time)
    {
        // Converts seconds into a frame count at the current FPS limit, for example 0.5 s at 60
        // gives 30. Mathf.RoundToInt rounds halves to the nearest even number.
        return Mathf.RoundToInt(time * SettingControl_Script.FPSLimit);
    }
    /// <summary>
    /// Drops z.
    /// </summary>
    public static Vector2 ToVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
    /// <summary>
    /// Sets z to 0.
    /// </summary>
    public static Vector3 ToVector3(this Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }
    public static int RoundToInt(this float f)
    {
        return Mathf.RoundToInt(f);
    }
    /// <summary>
    /// Scales by 10^pow, rounds, then scales back: 3.14159 with pow 2 becomes 314.159, then 314,
    /// then 3.14. A pow below 1 only logs an error and still runs, so -1 turns 1234 into 123.4,
    /// then 123, then 1230. The scaled value must fit in an int.
    /// </summary>
    public static float ToFloatingPoint(this float f,int pow)
    {
        //pow表示代價位數，等於0四捨五入.
        if (pow < 1)
        { Debug.LogError("FloatingPoint Pow is lower than 1!"); }
        float Pow10pow = Mathf.Pow(10, pow);
        f = f * Pow10pow;
        //Round then to trans then back
        return f.RoundToInt() / Pow10pow;
    }
    //7 Collider2D Script
    public static bool ContainMousePos(this Collider2D c)
    {
        // Needs a camera tagged MainCamera. The converted point takes the collider's z so that
        // only x and y decide containment against the 3D bounds.
        Vector3 MP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        MP.z = c.transform.position.z;
        return c.bounds.Contains(MP);
    }
    //8 String to byte.
    public static string BytesToString(this byte[] b)
    {
        // Uses Encoding.Default, the same encoding ToBytes uses, so the two methods reverse each
        // other. Bytes produced with another encoding may not decode the same way.
        return Encoding.Default.GetString(b);
    }
    public static byte[] ToBytes(this string s)
    {
        return Encoding.Default.GetBytes(s);
    }
    //10 Transform Coroutine
    public static void MovetoByTime(this Transform t,Vector3 pos, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            // Coroutines cannot start on an inactive GameObject, so the method logs and leaves
            // every slot untouched. Only activeSelf is checked.
            Debug.LogError("Animation Object is not actived!");
            return;
        }

        // One IEanimation_Script per object holds all tween slots. IETransPosMoveTo is shared by
        // every move and mouse-follow method, so starting any of them cancels whichever one is
        // still running.
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        // The enumerator is stored before it starts, so a later call can stop this exact instance
        // through the slot.
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_MovetoByTime(IE, pos, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Same slot handling as MovetoByTime, but it passes a speed threshold to the distance factory
    /// instead of a duration and curve.
    /// </summary>
    public static void MoveToByDistance(this Transform t, Vector3 pos, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_MovetoByDistance(IE, pos, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Local-space counterpart on the same position slot, so a local move and a world move cancel
    /// each other.
    /// </summary>
    public static void LocalMovetoByTime(this Transform t, Vector3 pos, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }

        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_LocalMovetoByTime(IE, pos, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    public static void LocalMoveToByDistance(this Transform t, Vector3 pos, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_LocalMovetoByDistance(IE, pos, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Mouse following also occupies the position slot, so starting a drag cancels any move in
    /// flight and the reverse.
    /// </summary>
    public static void FollowMouseDrag(this Transform t, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_FollowMouseDrag(IE, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Passes the two range corners through to the factory unchanged.
    /// </summary>
    public static void FollowMouseDragWithRange(this Transform t, Vector3 pos1, Vector3 pos2, float SpeedTreshold = 0, 
        UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_FollowMouseDragWithRange(IE, pos1, pos2, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Overload with an extra distance vector, forwarded to the matching factory overload on the
    /// same position slot.
    /// </summary>
    public static void FollowMouseDragWithRange(this Transform t, Vector3 pos1, Vector3 pos2,Vector3 distance, float SpeedTreshold = 0,
        UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransPosMoveTo != null)
        {
            IE.StopCoroutine(IE.IETransPosMoveTo);
        }
        IE.IETransPosMoveTo = IEanimation_Script.TransPos_FollowMouseDragWithRange(IE, pos1, pos2, distance, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransPosMoveTo);
    }
    /// <summary>
    /// Scale has its own slot, so a scale tween runs alongside a move or a rotation.
    /// </summary>
    public static void ScaletoByTime(this Transform t, Vector3 scale, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransScaleTo != null)
        {
            IE.StopCoroutine(IE.IETransScaleTo);
        }
        IE.IETransScaleTo = IEanimation_Script.TransScale_ScaletoByTime(IE, scale, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IETransScaleTo);
    }
    /// <summary>
    /// Distance-based scale on the same scale slot as ScaletoByTime.
    /// </summary>
    public static void ScaleToByDistance(this Transform t, Vector3 scale, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransScaleTo != null)
        {
            IE.StopCoroutine(IE.IETransScaleTo);
        }
        IE.IETransScaleTo = IEanimation_Script.TransScale_ScaletoByDistance(IE, scale, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransScaleTo);
    }
    /// <summary>
    /// The rotate vector goes to the factory as given, on the separate rotation slot.
    /// </summary>
    public static void RotatetoByTime(this Transform t, Vector3 rotate, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransRotateTo != null)
        {
            IE.StopCoroutine(IE.IETransRotateTo);
        }
        IE.IETransRotateTo = IEanimation_Script.TransRotate_RotatetoByTime(IE, rotate, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IETransRotateTo);
    }
    /// <summary>
    /// Shares the rotation slot with RotatetoByTime.
    /// </summary>
    public static void RotateToByDistance(this Transform t, Vector3 rotate, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IETransRotateTo != null)
        {
            IE.StopCoroutine(IE.IETransRotateTo);
        }
        IE.IETransRotateTo = IEanimation_Script.TransRotate_RotatetoByDistance(IE, rotate, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IETransRotateTo);
    }
    //11 Color module Coroutine
    public static void ColortoByTime(this SpriteRenderer s, Color c, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }

        // The component is added to the renderer's GameObject, so it is the same instance that the
        // transform tweens on that object use.
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IESpriteColorTo != null)
        {
            IE.StopCoroutine(IE.IESpriteColorTo);
        }
        IE.IESpriteColorTo = IEanimation_Script.Sprite_ColortoByTime(IE, c, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IESpriteColorTo);
    }
    public static void ColorToByDistance(this SpriteRenderer s, Color c, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IESpriteColorTo != null)
        {
            IE.StopCoroutine(IE.IESpriteColorTo);
        }
        // Distance-based colour change on the colour slot.
        IE.IESpriteColorTo = IEanimation_Script.Sprite_ColortoByDistance(IE, c, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IESpriteColorTo);
    }
    /// <summary>
    /// Opacity shares IESpriteColorTo with the colour methods, so a fade cancels a running colour
    /// tween and the reverse.
    /// </summary>
    public static void OpacitytoByTime(this SpriteRenderer s, float opacity, float time = 1, AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IESpriteColorTo != null)
        {
            IE.StopCoroutine(IE.IESpriteColorTo);
        }
        IE.IESpriteColorTo = IEanimation_Script.Sprite_OpacitytoByTime(IE, opacity, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IESpriteColorTo);
    }
    /// <summary>
    /// Distance-based opacity, also on the shared colour slot.
    /// </summary>
    public static void OpacityToByDistance(this SpriteRenderer s, float opacity, float SpeedTreshold = 0, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IESpriteColorTo != null)
        {
            IE.StopCoroutine(IE.IESpriteColorTo);
        }
        IE.IESpriteColorTo = IEanimation_Script.Sprite_OpacitytoByDistance(IE, opacity, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IESpriteColorTo);
    }
    public static void MattFloatToByTime(this SpriteRenderer s,string para, float value, float time = 1, 
        AnimationCurve curve = null, UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IEMattFloatTo != null)
        {
            IE.StopCoroutine(IE.IEMattFloatTo);
        }
        // Renderer.material gives this renderer its own material instance, so the shared material
        // asset is not changed. para names the shader property, and the single slot means
        // animating a second property cancels the first.
        IE.IEMattFloatTo = IEanimation_Script.Matt_FloatToByTime(IE, s.material, para, value, time, curve, Updateevent, Endevent); IE.StartCoroutine(IE.IEMattFloatTo);
    }
    public static void MattFloatToByDistance(this SpriteRenderer s, string para, float value, float SpeedTreshold = 0,
        UnityEvent Updateevent = null, UnityEvent Endevent = null)
    {
        //Check
        if (!s.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = s.transform.CheckComponent<IEanimation_Script>();
        if (IE.IEMattFloatTo != null)
        {
            IE.StopCoroutine(IE.IEMattFloatTo);
        }
        // Same material-property slot as MattFloatToByTime.
        IE.IEMattFloatTo = IEanimation_Script.Matt_FloatToByDistance(IE, s.material,para, value, SpeedTreshold, Updateevent, Endevent); IE.StartCoroutine(IE.IEMattFloatTo);
    }
    /// <summary>
    /// Runs caller events through the separate IEUpdate slot. Calling it again replaces the running
    /// update loop.
    /// </summary>
    public static void UpdateStart(this Transform t, UnityEvent UpdateEvent, UnityEvent Endevent = null)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IEUpdate != null)
        {
            IE.StopCoroutine(IE.IEUpdate);
        }
        IE.IEUpdate = IEanimation_Script.Event_Update(IE, UpdateEvent, Endevent); IE.StartCoroutine(IE.IEUpdate);
    }
    /// <summary>
    /// Only stops the update slot and starts nothing. It still adds the component if it is missing,
    /// refuses inactive objects like the starters, and leaves the stopped enumerator in IEUpdate.
    /// </summary>
    public static void UpdateStop(this Transform t)
    {
        //Check
        if (!t.gameObject.activeSelf)
        {
            Debug.LogError("Animation Object is not actived!");
            return;
        }
        IEanimation_Script IE = t.CheckComponent<IEanimation_Script>();
        if (IE.IEUpdate != null)
        {
            IE.StopCoroutine(IE.IEUpdate);
        }
    }
}
