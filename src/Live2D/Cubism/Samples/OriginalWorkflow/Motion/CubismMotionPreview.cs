using Live2D;
using Live2D.Cubism;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Motion;
using Live2D.Cubism.Rendering;
using UnityEngine;

namespace Live2D.Cubism.Samples.OriginalWorkflow.Motion
{
    /// <summary>
    /// Previews animation on a model.
    /// </summary>
    [RequireComponent(typeof(Live2D.Cubism.Framework.Motion.CubismMotionController))]
    public class CubismMotionPreview : MonoBehaviour
    {
        /// <summary>
        /// Animation to preview.
        /// </summary>
        public AnimationClip Animation;

        /// <summary>
        /// <see cref="CubismMotionController"/> that is target of preview.
        /// </summary>
        private CubismMotionController _motionController;


        /// <summary>
        /// Initializes fields and components.
        /// </summary>
        private void Start()
        {
            //获取CubismModel组件
            CubismModel cubism = this.FindCubismModel();
            
            // The controller is read from the model's object, not from this one.
            _motionController = cubism.GetComponent<CubismMotionController>();

            // Registered before the null check. Each time a motion ends, Animation plays again, so
            // it loops and also replaces clips started through PlayAnimation once they finish.
            _motionController.AnimationEndHandler += PlayIdleAnimation;


            if (Animation == null)
            {
                return;
            }

            //通过初始化载入动画
            
            PlayIdleAnimation();
        }

        /// <summary>
        /// Plays Animation.
        /// </summary>
        private void PlayIdleAnimation(float index=0)
        {
            // Layer 0, priority 1, not looping; looping comes from the end handler.
            _motionController.PlayAnimation(Animation, 0, 1, false, 1f);
        }




        //新加共开放接口
        public void PlayAnimation(AnimationClip animation)
        {
            // Same layer at priority 3, so a clip played here outranks the idle clip.
            _motionController.PlayAnimation(animation, 0, 3, false, 1f);
        }


    }
}
