using Live2D;
using Live2D.Cubism;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.LookAt;
using Live2D.Cubism.Rendering;
using UnityEngine;

namespace Live2D.Cubism.Samples.OriginalWorkflow.Demo
{
    //目标视线的位置由鼠标左键按下后控制，当放开时将会回到中央
    public class CubismLookTarget : MonoBehaviour, ICubismLookTarget
    {
        /// <summary>
        /// Gets world position of target.
        /// </summary>
        /// <returns>World position of target.</returns>
        public Vector3 GetPosition()
        {
            // Use mouse position as target.
            if (!Input.GetMouseButton(0))
            {
                // When the button is up the target is the origin, so the gaze returns to centre.
                return Vector3.zero;
            }
            
            Vector3 point = Input.mousePosition;
            // Maps viewport 0..1 to -1..1. The bottom-left corner gives (-1,-1) and the screen
            // centre gives (0,0).
            point = Camera.main.ScreenToViewportPoint(point) * 2 - Vector3.one;
            return point;
        }


        /// <summary>
        /// Whether this look-target is active.
        /// </summary>
        /// <returns><c>true</c>, if look-target is active. otherwise, <c>false</c>.</returns>
        public bool IsActive()
        {
            // Always active, so the look controller keeps following GetPosition.
            return true;
        }

    }
}
