/*
 * Drives a Live2D CubismParameter from Paravalue every frame. Live2D_ParaSet finds the parameter
 * under "Parameters/name", makes sure this component is attached and sets its value.
 * Live2D_ParaRelease removes the component and restores the parameter's default value.
 */
using Live2D.Cubism.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Live2DPara_Script : MonoBehaviour
{
	public float Paravalue;
	public CubismParameter cp;
	// Start is called before the first frame update
	public void Start()
	{
		cp = GetComponent<CubismParameter>();

	}

	/// <summary>
	/// Runs in LateUpdate, after Update and animation, so the held value is the last one written
	/// each frame.
	/// </summary>
	public void LateUpdate()
	{
		cp.Value = Paravalue;
	}



	public static void Live2D_ParaSet(Transform t, string name, float value)
	{
		if (!t.Find("Parameters/" + name))
		{
			Debug.LogError("Can not Find the " + name + " Paramter");
			return;
		}
		Extension_Script.CheckComponent<Live2DPara_Script>(t.Find("Parameters/" + name)).Paravalue = value;
	}

	public static void Live2D_ParaRelease(Transform t, string name)
	{
		if (!t.Find("Parameters/" + name))
		{
			Debug.LogError("Can not Find the " + name + " Paramter");
			return;
		}
		Transform t1 = t.Find("Parameters/" + name);
		if (t1.GetComponent<Live2DPara_Script>())
		{
			Destroy(t1.GetComponent<Live2DPara_Script>());

		}
		t1.GetComponent<CubismParameter>().Value = t1.GetComponent<CubismParameter>().DefaultValue;
	}
}
