using UnityEngine;

/// <summary>
/// This only declares a material field, and Start is empty.
/// </summary>
public class LevelChoose_Script : MonoBehaviour
{
	private Material matt;
	// Start is called before the first frame update
	void Start()
	{

	}

}
