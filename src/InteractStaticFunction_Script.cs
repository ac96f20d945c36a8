/*
 * Static handlers that UI elements call for settings, Steam hooks, level choosing and puzzle
 * actions, mostly forwarding to SubFunction, SettingControl_Script and the save data. Page
 * transitions share one static coroutine handle, PageChange. Each transition stops the previous
 * coroutine on DataPlaceHolder_Script.odata and then starts the new one there, so a new transition
 * never runs alongside the one it replaces. Start uses this pattern once to show the level-choose
 * page from index 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class InteractStaticFunction_Script : MonoBehaviour
{
	public SubFunction sub;
	/// <summary>
	/// Static, so every instance and every static handler shares it; it holds the last
	/// page-transition coroutine so the next transition can stop it.
	/// </summary>
	public static IEnumerator PageChange;
	public GameObject prefab;
	public GameObject _instance;
	void Start()
	{
		if (PageChange != null)
		{
			DataPlaceHolder_Script.odata.StopCoroutine(PageChange);
		}
		PageChange = SubFunction.LevelChoose_ChooseShow(0);
		DataPlaceHolder_Script.odata.StartCoroutine(PageChange);

	}
	public static void Steam_UnlockAch(string id)
	{
		SteamController_Script.AchUnlock(id);
	}
	public static void Steam_SellPage()
	{
		SteamController_Script.OpenWebPage(DataPlaceHolder_Script.odata.WebUrp);
	}
	public static void Sound_Play(int i)
	{
		Extension_Script.PlaySound(DataPlaceHolder_Script.odata.SoundList[i], 1f);
	}
	public static void Button_GameQuit()
	{
		Application.Quit();
	}
	public static void Button_VolumeSlide(float f)
	{

		// Passes the slider value through ToFloatingPoint with 2, then applies it and writes it to
		// the save data; unlike FullScreenMode, this method does not call SDSave.
		f = Extension_Script.ToFloatingPoint(f, 2);
		SettingControl_Script.MasterVolume = f;
		CustomSaveData_Script.staticsd.OverAllSD.DefaultSD.SoundSD.MasterVolumeSD = f;
	}
	public static void FullScreenMode()
	{
		Resolution res = new Resolution();
		// Toggles the mode: leaving fullscreen picks 1600x900, while entering fullscreen picks
		// 1920x1080, both at 60 Hz.
		if (SettingControl_Script.FullScreen)
		{
			res.width = 1600;
			res.height = 900;
			res.refreshRate = 60;
		}
		else
		{
			res.width = 1920;
			res.height = 1080;
			res.refreshRate = 60;
		}
		// The new flag is computed before any setting changes, so the resolution, the flag and
		// their saved copies all agree, and they are then written to disk.
		bool full = !SettingControl_Script.FullScreen;
		SettingControl_Script.Resolution = res;
		SettingControl_Script.FullScreen = full;
		CustomSaveData_Script.staticsd.OverAllSD.DefaultSD.VideoSD.ResolutionSD = new Vector2(res.width, res.height);
		CustomSaveData_Script.staticsd.OverAllSD.DefaultSD.VideoSD.FullScreenSD = full;
		CustomSaveData_Script.staticsd.SDSave();
	}
	public static void SoundControllerShow(Transform t, bool b)
	{
		// The panel slides to x = -1.5 in parent space when shown and to 0.75 when hidden.
		Vector2 tpos = t.parent.TransformPoint(new Vector2(-1.5f, 0));
		Transform circle = t.Find("Circle");
		UnityEvent action = new UnityEvent();
		if (b)
		{
			// Syncs the slider with the current MasterVolume before the panel becomes visible.
			t.GetComponent<InteractSliderFunction_Script>().value = SettingControl_Script.MasterVolume;
			t.gameObject.SetActive(true);
			t.GetComponent<Collider2D>().enabled = true;
			circle.GetComponent<Collider2D>().enabled = true;
		}
		else
		{
			// Colliders are turned off before the slide-out so the slider cannot be used while
			// hiding, and deactivation is passed as the callback for MoveToByDistance.
			t.GetComponent<Collider2D>().enabled = false;
			circle.GetComponent<Collider2D>().enabled = false;
			tpos = t.parent.TransformPoint(new Vector2(0.75f, 0));
			action.AddListener(delegate { t.gameObject.SetActive(false); });
		}
		Extension_Script.MoveToByDistance(t, tpos, 0.4f, null, action);
	}
	public static void LevelEnter(int i)
	{
		Sound_Play(2);
		if (PageChange != null)
		{
			DataPlaceHolder_Script.odata.StopCoroutine(PageChange);
		}
		PageChange = SubFunction.LevelChoose_Choose(i);
		DataPlaceHolder_Script.odata.StartCoroutine(PageChange);


	}
	public static void PreviousPage_MainPage()
	{
		// While the puzzle is in full view, Back only leaves full view instead of changing page.
		if (SubFunction.PuzzleFullView)
		{
			PreviousPage_Puzzle();
		}
		else
		{
			if (PageChange != null)
			{
				DataPlaceHolder_Script.odata.StopCoroutine(PageChange);
			}
			PageChange = SubFunction.Puzzle_PreviousPage();
			DataPlaceHolder_Script.odata.StartCoroutine(PageChange);
		}


	}
	public static void LevelChoose_Next()
	{
		// Refuses when no later page exists. Example: maxlevelshow 6 and currentlevelshow 1 need
		// more than 12 level children; with exactly 12 the call logs and returns.
		if (SubFunction.mainpage.Find("LevelController").childCount <= SubFunction.maxlevelshow * (SubFunction.currentlevelshow + 1))
		{
			Debug.LogError("LevelChoose Next is not available!");
			return;
		}
		// The counter is advanced before the coroutine is created, so ChooseShowNext sees the new
		// page index.
		SubFunction.currentlevelshow++;
		if (PageChange != null)
		{
			DataPlaceHolder_Script.odata.StopCoroutine(PageChange);
		}
		PageChange = SubFunction.LevelChoose_ChooseShowNext();
		DataPlaceHolder_Script.odata.StartCoroutine(PageChange);
	}
	public static void LevelChoose_Last()
	{
		// Page 0 is the first page, so stepping back from it is refused.
		if (SubFunction.currentlevelshow == 0)
		{
			Debug.LogError("LevelChoose Last is not available!");
			return;
		}
		SubFunction.currentlevelshow--;
		if (PageChange != null)
		{
			DataPlaceHolder_Script.odata.StopCoroutine(PageChange);
		}
		PageChange = SubFunction.LevelChoose_ChooseShowLast();
		DataPlaceHolder_Script.odata.StartCoroutine(PageChange);
	}





	//Puzzle
	public static void SkipLevel()
	{
		// Completes the puzzle directly through the same SubFunction call that a solved puzzle
		// reaches through PuzzleController_Script.PuzzleComplete.
		SubFunction.Puzzle_Complete();
	}
	public static void NextLevel()
	{
		SubFunction.Puzzle_LevelNext();
		Sound_Play(1);
	}
	public static void PreviousLevel()
	{
		SubFunction.Puzzle_LevelLast();
		Sound_Play(1);
	}
	public static void FullViewMode()
	{
		SubFunction.Puzzle_FullView(true);

	}
	public static void PreviousPage_Puzzle()
	{
		SubFunction.Puzzle_FullView(false);
	}
	public static void RetryLevel()
	{
		SubFunction.Puzzle_Retry();
	}
}
