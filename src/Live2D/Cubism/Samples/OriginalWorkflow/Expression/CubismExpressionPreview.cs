using Live2D;
using Live2D.Cubism;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Rendering;
using UnityEngine;

namespace Live2D.Cubism.Samples.OriginalWorkflow.Expression
{
    /// <summary>
    /// Changes a model's expression using <see cref="CubismExpressionController"/>.
    /// </summary>
    public class CubismExpressionPreview : MonoBehaviour
    {
        /// <summary>
        /// <see cref="CubismExpressionController"/> that controls expression of the model.
        /// </summary>
        private CubismExpressionController _expressionController;

        /// <summary>
        /// Finds <see cref="CubismExpressionController"/>.
        /// </summary>
        private void Start()
        {
            // FindCubismModel locates the model this component belongs to, and the controller is
            // taken from that model.
            CubismModel cubism = this.FindCubismModel();

            _expressionController = cubism.GetComponent<CubismExpressionController>();
        }

        /// <summary>
        /// Changes expression to <paramref name="expressionIndex"/>th expression.
        /// </summary>
        /// <param name="expressionIndex">Index of expression.</param>
        public void ChangeExpression(int expressionIndex)
        {
            // If Start has not run or the model lacks the controller, the change is silently
            // ignored.
            if (_expressionController != null)
            {
                _expressionController.CurrentExpressionIndex = expressionIndex;
            }
        }
    }
}
