/*
 * Shows one tile of the level sprite per shard by setting material tiling and offset from Value,
 * its home index, while CurrentValue is the slot it occupies. Pressing a shard sets the shared
 * Isdraging flag and makes the shard follow the mouse. On release, PuzzleShardDragEnd swaps its
 * slot with any shard under the cursor and animates both shards to their slots.
 */
using UnityEngine;
using UnityEngine.Events;

public class PuzzleShard_Script : MonoBehaviour
{
	//Variables
	private int _value;

	public int CurrentValue;
	public SpriteRenderer sprite;
	public BoxCollider2D boxcollider;
	private Material matt;
	public int Value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
			ShardMattUpdate();
		}
	}

	//Methods
	public void Awake()
	{
		// Renderer.material gives each shard its own material instance, so each shard can show a
		// different tile.
		matt = GetComponent<SpriteRenderer>().material;

	}

	private void ShardMattUpdate()
	{
		int xratio = PuzzleController_Script.Xratio;
		int yratio = PuzzleController_Script.Yratio;
		int unity = 0;
		// Splits Value into column and row. Example: xratio 4, yratio 2, Value 6 gives unitx 2 and
		// unity 1, so the offset is (0.5, 0.5).
		int unitx = Value;
		while (unitx >= xratio)
		{
			unitx -= xratio;
			unity++;
		}
		matt.SetVector("_Tilling", new Vector2(1f / xratio, 1f / yratio));
		matt.SetVector("_Offset", new Vector2(unitx / (float)xratio, unity / (float)yratio));
	}

	//Event code
	void OnMouseEnter()
	{
		// Hover feedback is suppressed on every shard while any shard is being dragged.
		if (PuzzleController_Script.Isdraging)
			return;
		Extension_Script.MattFloatToByDistance(GetComponent<SpriteRenderer>(), "_ButtonHover", 1, 0.3f);

	}
	private void OnMouseExit()
	{
		if (PuzzleController_Script.Isdraging)
			return;
		Extension_Script.MattFloatToByDistance(GetComponent<SpriteRenderer>(), "_ButtonHover", 0, 0.3f);


	}
	void OnMouseDown()
	{
		PuzzleController_Script.Isdraging = true;
		UnityEvent dragend = new UnityEvent();
		dragend.AddListener(PuzzleShardDragEnd);
		// Order 1 draws the dragged shard above resting shards at 0; SpriteOrderReset returns it
		// to 0 after its move.
		sprite.sortingOrder = 1;
		Extension_Script.FollowMouseDrag(transform, IEanimation_Script.DefaultDragSpeed, null, dragend);
	}

	public void PuzzleShardDragEnd()
	{
		//Check if other Shard is around, if so swap current value
		LayerMask mask = LayerMask.GetMask("PuzzleShard");
		// A 0.01-unit cast on the PuzzleShard layer acts as a point query at the cursor; it can
		// also hit the dragged shard itself, which the loop skips.
		RaycastHit2D[] hit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.one, 0.01f, mask);
		PuzzleController_Script.Isdraging = false;
		if (!Extension_Script.ContainMousePos(boxcollider))
		{
			Extension_Script.MattFloatToByDistance(GetComponent<SpriteRenderer>(), "_ButtonHover", 0, 0.3f);

		}

		foreach (RaycastHit2D h in hit)
		{
			if (h.transform != transform)
			{
				// Relies on sibling order under the parent matching PuzzleShardList, which holds
				// because shards are instantiated there in list order.
				PuzzleShard_Script psc = PuzzleController_Script.PuzzleShardList[h.transform.GetSiblingIndex()];
				sprite.sortingOrder = 2;
				psc.sprite.sortingOrder = 1;
				PuzzleController_Script.PuzzleShardCurrentValueChange(this, psc);
				PuzzleController_Script.PuzzleShardCurrentValuePosUpdate(psc);
				// Only the first other shard hit is swapped with; both return paths end the
				// method.
				if (PuzzleController_Script.PuzzleShardCompleteCheck())
				{
					PuzzleController_Script.PuzzleShardCurrentValuePosUpdateWin(this);
					return;
				}
				else
				{
					PuzzleController_Script.PuzzleShardCurrentValuePosUpdate(this);
					return;
				}
			}
		}
		// No other shard lies under the cursor, so the dragged shard slides back to its own slot.
		PuzzleController_Script.PuzzleShardCurrentValuePosUpdate(this);
		return;

	}
	public void SpriteOrderReset()
	{
		sprite.sortingOrder = 0;
	}

}
