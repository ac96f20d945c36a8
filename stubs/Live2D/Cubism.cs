// Stand-in for the Live2D Cubism SDK (not Live2D): a model is a tree of plain components; nothing
// is rendered or deformed.
using System.Linq;
using UnityEngine;

namespace Live2D.Cubism.Core
{
    public class CubismModel : MonoBehaviour { }

    public class CubismParameter : MonoBehaviour
    {
        public float Value;
        public float DefaultValue;
    }

    /// <summary>A drawable mesh, here a box of Size units around its transform; higher RenderOrder draws on top.</summary>
    public class CubismDrawable : MonoBehaviour
    {
        public Vector2 Size = Vector2.one;
        public int RenderOrder;
    }

    public static class ComponentExtensionMethods
    {
        /// <summary>The model on the object or on a parent.</summary>
        public static CubismModel FindCubismModel(this Component self)
        {
            for (Transform t = self.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<CubismModel>()) { return t.GetComponent<CubismModel>(); }
            }
            return null;
        }
    }
}

namespace Live2D.Cubism.Rendering
{
    public class CubismRenderer : MonoBehaviour { }
}

namespace Live2D.Cubism.Framework.Raycasting
{
    using Live2D.Cubism.Core;

    public struct CubismRaycastHit
    {
        public CubismDrawable Drawable;
    }

    public class CubismRaycaster : MonoBehaviour
    {
        /// <summary>The drawables whose bounds hold the ray's point, topmost first, at most result.Length.</summary>
        public int Raycast(Ray ray, CubismRaycastHit[] result, float maximumDistance = float.PositiveInfinity)
        {
            var hits = GetComponentsInChildren<CubismDrawable>().Where(d => d.gameObject.activeInHierarchy && Holds(d, ray.origin))
                .OrderByDescending(d => d.RenderOrder).Take(result.Length).ToArray();
            for (int i = 0; i < hits.Length; i++) { result[i] = new CubismRaycastHit { Drawable = hits[i] }; }
            return hits.Length;
        }
        static bool Holds(CubismDrawable d, Vector3 p)
        {
            Vector3 c = d.transform.position, s = d.transform.lossyScale;
            return Mathf.Abs(p.x - c.x) <= d.Size.x * s.x / 2 && Mathf.Abs(p.y - c.y) <= d.Size.y * s.y / 2;
        }
    }
}

namespace Live2D.Cubism.Framework.Motion
{
    public delegate void AnimationEndHandler(float instanceId);

    public class CubismMotionController : MonoBehaviour
    {
        float endsAt;
        int priority;
        public AnimationEndHandler AnimationEndHandler;
        /// <summary>The clip playing now, null when none.</summary>
        public AnimationClip PlayingClip { get; private set; }

        /// <summary>Refused below the playing motion's priority; ends after the clip's length.</summary>
        public void PlayAnimation(AnimationClip clip, int layerIndex = 0, int priority = 2, bool isLoop = true, float speed = 1)
        {
            if (PlayingClip != null && priority < this.priority) { return; }
            PlayingClip = clip;
            this.priority = priority;
            endsAt = Time.time + clip.length / speed;
        }
        void Update()
        {
            if (PlayingClip != null && Time.time >= endsAt)
            {
                PlayingClip = null;
                AnimationEndHandler?.Invoke(0);
            }
        }
    }
}

namespace Live2D.Cubism.Framework.Expression
{
    public class CubismExpressionController : MonoBehaviour
    {
        public int CurrentExpressionIndex = -1;
    }
}

namespace Live2D.Cubism.Framework.LookAt
{
    public interface ICubismLookTarget
    {
        Vector3 GetPosition();
        bool IsActive();
    }

    /// <summary>Reads its target each frame while the target is active.</summary>
    public class CubismLookController : MonoBehaviour
    {
        public Object Target;
        public Vector3 TargetPosition { get; private set; }
        void LateUpdate()
        {
            if (Target is ICubismLookTarget t && t.IsActive()) { TargetPosition = t.GetPosition(); }
        }
    }
}
