/*
 * Awake records the world position, scale and Euler rotation; PRReset restores the position and
 * rotation but not the stored scale.
 */
using UnityEngine;

public class ObjectDefault_Script : MonoBehaviour
{
	public Vector3 Dpos;
	public Vector3 DScale;
	public Vector3 DRotate;
	void Awake()
	{
		Dpos = transform.position;
		DScale = transform.localScale;
		DRotate = transform.rotation.eulerAngles;
	}

	public void PRReset()
	{
		transform.position = Dpos;
		transform.rotation = Quaternion.Euler(DRotate);
	}
}
