/*
 * Plays the startup logo sequence. It caps the frame rate at 60 and animates the logo's "_State"
 * material value. At 0.3 s it plays the sound and fires the VFX burst, then fades in the r18
 * sprite. It holds, fades both sprites out, and loads scene 1 after about 4.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.VFX;
public class LogoScene_Script : MonoBehaviour
{
	public SpriteRenderer logo;
	public SpriteRenderer r18;
	public VisualEffect vfx;
	public AudioSource sound;
	void Start()
	{
		SettingControl_Script.FPSLimit = 60;
		StartCoroutine(Logo_Animation());
	}

	IEnumerator Logo_Animation()
	{
		Extension_Script.MattFloatToByTime(logo, "_State", 1, 0.8f);
		yield return new WaitForSeconds(0.3f);
		sound.Play();
		vfx.SendEvent("OneShotBurst");
		yield return new WaitForSeconds(0.7f);
		Extension_Script.OpacitytoByTime(r18, 1, 1.5f);
		// The 1.5 s fade-in runs within this 2.5 s wait, which leaves the sprite fully shown for
		// about 1 s.
		yield return new WaitForSeconds(2.5f);
		Extension_Script.OpacitytoByTime(r18, 0, 0.8f);
		Extension_Script.OpacitytoByTime(logo, 0, 0.8f);
		yield return new WaitForSeconds(1);
		SceneManager.LoadScene(1);
	}
}
