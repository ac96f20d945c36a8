using Live2D;
using Live2D.Cubism;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Raycasting;
using Live2D.Cubism.Rendering;
using UnityEngine;
using UnityEngine.UI;

namespace Live2D.Cubism.Samples.Raycasting
{
    /// <summary>
    /// Component that shows raycast results.
    /// </summary>
    public sealed class RaycastHitDisplay : MonoBehaviour
    {

        /// <summary>
        /// The model must carry a CubismRaycaster, because Start reads it from the model rather
        /// than from this object.
        /// </summary>
        [SerializeField]
        public CubismModel Model;


        /// <summary>
        /// Text for displaying list of raycast results.
        /// </summary>
        [SerializeField]
        public Text ResultsText;

        /// <summary>
        /// <see cref="CubismRaycaster"/> used for raycasting.
        /// </summary>
        private CubismRaycaster Raycaster { get; set; }

        /// <summary>
        /// Buffer for raycast results.
        /// </summary>
        private CubismRaycastHit[] Results { get; set; }

        /// <summary>
        /// Does the raycast using the settings in this component and outputs the result to UI.
        /// </summary>
        private void DoRaycast()
        {
            // Get ray.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Do raycast.
            //调用射线，光线根据结果返回对应模型图层顺序
            int count = Raycaster.Raycast(ray, Results, float.PositiveInfinity);

            // Handle results.
            if (count == 0)
            {
                // Shown when the ray hits no drawable.
                ResultsText.text = "0";
                return;
            }

            //Write result text.
            ResultsText.text = count + "\n";

            //获取射线击中的部位名称，并在UI上显示
            for (int i = 0; i < count; i++)
            {
                // Names are listed in the order the raycaster returned them.
                ResultsText.text += Results[i].Drawable.name + "\n";
            }
        }

        /// <summary>
        /// Initializes fields and components.
        /// </summary>
        private void Start()
        {
            Raycaster= Model.GetComponent<CubismRaycaster>();

            // Create buffer for results.
            Results = new CubismRaycastHit[4];
        }

        /// <summary>
        /// Performs raycast when mouse button is pressed (but not in first frame).
        /// </summary>
        private void Update()
        {
            // GetMouseButtonDown is true only on the frame of the press, so each click raycasts
            // once.
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            DoRaycast();
        }
    }
}
