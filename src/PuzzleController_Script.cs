/*
 * Holds the static state of the current puzzle. Setting PuzzleIndex loads the level data and the
 * grid size. Generation creates Xratio*Yratio shards, stores each home slot position in PosSort
 * and may shuffle their CurrentValue. Shards then swap CurrentValue on drop and slide to
 * PosSort[CurrentValue]. The puzzle is solved when each shard's CurrentValue equals its Value.
 */
using UnityEngine;
using UnityEngine.Events;

public class PuzzleController_Script : MonoBehaviour
{
	public static int PuzzleScale = 1;
	//Variables
	public static int _puzzleindex;
	public static int PuzzleIndex
	{
		get
		{
			return _puzzleindex;
		}
		set
		{
			_puzzleindex = value;
			// Xratio and Yratio must be set here before shards are generated, because setting a
			// shard's Value reads them to compute its tile.
			CurrentLevelHold = DataPlaceHolder_Script.odata.LevelList[value];
			Xratio = CurrentLevelHold.unitxcount;
			Yratio = CurrentLevelHold.unitycount;

		}

	}
	public static LevelDataHold CurrentLevelHold;
	public static int Xratio;
	public static int Yratio;
	public static GameObject PuzzleShard;
	public static PuzzleShard_Script[] PuzzleShardList;
	public static Vector2[] PosSort;
	public static bool Isdraging;
	//Methods
	public static void PuzzleShardRegularGenerate(Transform parent)
	{
		int index = 0;//ShardList index
		int SLlength = Xratio * Yratio;
		PuzzleShardList = new PuzzleShard_Script[SLlength];
		PosSort = new Vector2[SLlength];
		float xsize = (19.2f / Xratio);
		float ysize = (10.8f / Yratio);
		// Fits the image into a 19.2 by 10.8 area (16:9 is 1.7778). Example: a 2000x1000 texture
		// with a 4x2 grid gives ratio 2, so xsize 4.8, ysize 9.6/2 = 4.8 and center (7.2, 2.4).
		float ratio = (float)CurrentLevelHold.Texture.width / CurrentLevelHold.Texture.height;
		Vector2 center;
		if (ratio > 1.777777778f)
		{
			ysize = (19.2f / ratio) / Yratio;
			center = new Vector2(9.6f - xsize / 2, 9.6f / ratio - ysize / 2);
		}
		else
		{
			xsize = (10.8f * ratio) / Xratio;
			center = new Vector2(5.4f * ratio - xsize / 2, 5.4f - ysize / 2);
		}

		for (int i = 0; i < Yratio; i++)
		{
			for (int j = 0; j < Xratio; j++)
			{
				Transform shard = Instantiate(PuzzleShard, parent).transform;
				PuzzleShard_Script PSS = shard.GetComponent<PuzzleShard_Script>();
				PSS.Value = index;
				PSS.CurrentValue = index;
				PuzzleShardList[index] = PSS;
				PSS.sprite = shard.GetComponent<SpriteRenderer>();
				PSS.sprite.sprite = CurrentLevelHold.Sprite;
				PSS.boxcollider = shard.GetComponent<BoxCollider2D>();
				PSS.boxcollider.size = PSS.sprite.size;
				// The index is i*Xratio + j with rows growing upward. In the example above, slot 0
				// sits at (-7.2, -2.4), the lower-left corner.
				PosSort[index] = new Vector2(j * xsize, i * ysize) - center;
				shard.localPosition = PosSort[index];
				shard.localScale = new Vector3(1f / Xratio, 1f / Yratio, 1);
				index++;
			}
		}
		if (DataPlaceHolder_Script.odata.PuzzleRemix)
		{
			for (int i = 0; i < PuzzleShardList.Length; i++)
			{
				// Each shard swaps its CurrentValue with a random shard, possibly itself. Swaps
				// keep every slot used exactly once, though some shards can stay home.
				int ranindex = Random.Range(0, PuzzleShardList.Length);
				PuzzleShardCurrentValueChange(PuzzleShardList[i], PuzzleShardList[ranindex]);
			}
			// Positions are animated only after all swaps, so each shard moves once, straight to
			// its final slot.
			for (int i = 0; i < PuzzleShardList.Length; i++)
			{
				PuzzleShardCurrentValuePosUpdate(PuzzleShardList[i]);
			}
		}
	}
	public static void PuzzleShardCurrentValueChange(PuzzleShard_Script ps1, PuzzleShard_Script ps2)
	{
		int ct = ps1.CurrentValue;
		ps1.CurrentValue = ps2.CurrentValue;
		ps2.CurrentValue = ct;
	}
	public static void PuzzleShardCurrentValuePosUpdate(PuzzleShard_Script ps)
	{
		UnityEvent ue = new UnityEvent();
		ue.AddListener(ps.SpriteOrderReset);
		Extension_Script.LocalMoveToByDistance(ps.transform, PosSort[ps.CurrentValue], IEanimation_Script.DefaultDragSpeed, null, ue);
	}

	public static void PuzzleShardCurrentValuePosUpdateWin(PuzzleShard_Script ps)
	{
		// Turns off every collider so no further drags start, and attaches PuzzleComplete as the
		// end callback of this shard's move.
		foreach (PuzzleShard_Script pss in PuzzleShardList)
		{
			pss.boxcollider.enabled = false;
		}
		UnityEvent ue = new UnityEvent();
		ue.AddListener(PuzzleComplete);
		Extension_Script.LocalMoveToByDistance(ps.transform, PosSort[ps.CurrentValue], IEanimation_Script.DefaultDragSpeed, null, ue);
	}
	public static bool PuzzleShardCompleteCheck()
	{
		bool complete = true;
		// Stops at the first shard out of place; an empty list counts as complete.
		foreach (PuzzleShard_Script pss in PuzzleShardList)
		{
			if (pss.CurrentValue != pss.Value)
			{
				complete = false;
				break;
			}
		}
		return complete;

	}
	public static void PuzzleComplete()
	{
		SubFunction.Puzzle_Complete();
	}
}
