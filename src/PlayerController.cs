/*
 * Moves every registered player box together during a round. GameManager events set the _isInGame
 * flag that Update checks. A tap in the lower two-thirds of the screen plays tap and jump sounds,
 * fires a haptic selection where supported, and makes each box jump to one side. Boxes join and
 * leave through the static request delegates, and losing the last one ends the game. Cancelling
 * clears all boxes and blocks, then respawns a base player half a second later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MSingleton<PlayerController>
{
	public static Action<PlayerBox> registerNewBoxRequest;
	public static Action<PlayerBox> destroyBoxRequest = null;

	public PlayerBox boxReference;
	public Transform startGamePoint;

	public PlayerBox currentBasePlayer;

	//Grid
	public List<GameObject> spawnedBoxes = new List<GameObject>();
	public List<PlayerBox> playerBoxes = new List<PlayerBox>();

	//Input
	bool _isInGame;


	//Jump
	public float yOffset;
	/// <summary>
	/// Highest height reached, shared statically and reset to zero only in OnGameCanceled, so a
	/// game over leaves it in place.
	/// </summary>
	public static float maxY;

	public override void Awake()
	{
		base.Awake();

		destroyBoxRequest += DestroyPlayerBox;
		registerNewBoxRequest += RegisterNewPlayerBox;

		GameManager.onGameStarted += OnGameStarted;
		GameManager.onGameCanceled += OnGameCanceled;
		GameManager.onGameOver += OnGameOver;
		GameManager.onGamePaused += OnGamePaused;
		GameManager.onGameResumed += OnGameResumed;
	}

	void Start()
	{
		CreateBasePlayer();
	}

	public void RegisterRawBlock(GameObject o)
	{
		spawnedBoxes.Add(o);
	}

	public void UnregisterRawBlock(GameObject o)
	{
		spawnedBoxes.Remove(o);
	}

	void RegisterNewPlayerBox(PlayerBox newBox)
	{
		playerBoxes.Add(newBox);
	}

	void DestroyPlayerBox(PlayerBox box)
	{
		// A box that was never registered is still destroyed, and once the list is empty the round
		// ends through GameOver.
		if (playerBoxes.Contains(box))
			playerBoxes.Remove(box);

		box.DestroySelf(false);

		if (playerBoxes.Count == 0)
		{
			GameManager.Instance.GameOver();
		}
	}

	//Update top position
	void UpdateTopPosition()
	{
		foreach (var o in playerBoxes)
		{
			float height = o.transform.position.y;
			// Each box above the stored maximum raises it and reports it. For example, boxes
			// listed at heights 3 then 5 with maxY 2 report 3 and then 5.
			if (height > maxY)
			{
				maxY = height;
				GameManager.Instance.UpdateTopPosition(maxY);
			}
		}
	}

	//Listeners
	void OnGameStarted()
	{
		// Cancelling first keeps a second start from stacking two 0.1-second polling loops.
		CancelInvoke("UpdateTopPosition");
		InvokeRepeating("UpdateTopPosition", 0, 0.1f);

		_isInGame = true;

		// The opening jump follows the pointer. With x at or below half the width it calls
		// OnTapRight, otherwise OnTapLeft.
		if (Input.mousePosition.x <= Screen.width / 2)
		{
			OnTapRight();
		}
		else
		{
			OnTapLeft();
		}
	}

	void OnGamePaused()
	{
		_isInGame = false;
	}

	void OnGameResumed()
	{
		_isInGame = true;
	}

	void OnGameCanceled()
	{
		_isInGame = false;
		maxY = 0;

		//Destroy player
		foreach (var o in playerBoxes)
		{
			o.DestroySelf(true);
		}

		//Destroy raw block
		foreach (var o in spawnedBoxes)
		{
			Destroy(o);
		}

		// The lists are cleared only after both loops, because removing items inside a foreach
		// would throw.
		playerBoxes.Clear();
		spawnedBoxes.Clear();

		//Reset 
		transform.position = new Vector3(0, -2.5f, 0);
		transform.eulerAngles = Vector3.zero;

		CancelInvoke("UpdateTopPosition");

		// Cancelling any pending spawn first means repeated cancels within 0.5 s queue only one
		// CreateBasePlayer.
		CancelInvoke("CreateBasePlayer");
		Invoke("CreateBasePlayer", 0.5f);
	}

	void CreateBasePlayer()
	{
		// No spawn happens while a base player exists. Unity's overloaded null check also treats a
		// destroyed object as null.
		if(currentBasePlayer == null)
		{
			currentBasePlayer = Instantiate(boxReference,
			startGamePoint.position, startGamePoint.rotation);
			currentBasePlayer.Activate();
		}
	}

	void OnGameOver()
	{
		_isInGame = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (!_isInGame)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			// Taps in the top third are ignored. On a 1920-pixel-high screen, only y up to 1280
			// counts.
			if (Input.mousePosition.y <= Screen.height / 1.5f)
			{
				if (Input.mousePosition.x <= Screen.width / 2)
				{
					OnTapRight();
				}
				else
				{
					OnTapLeft();
				}
			}
		}


		// This also lifts maxY from the controller's own height, but only once that height is more
		// than yOffset above maxY.
		if (transform.position.y > maxY + yOffset)
		{
			maxY = transform.position.y;
		}
	}

	//Tap actions
	void OnTapLeft()
	{
		SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Tap);
		SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Jump);
		if (MTools.TapticManager.IsSupported())
		{
			MTools.TapticManager.Selection();
		}

		playerBoxes.ForEach(o => o.JumpLeft());
	}

	void OnTapRight()
	{
		SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Tap);
		SoundManager.Instance.PlaySingleSfx(E_SFX_Single.Jump);
		if (MTools.TapticManager.IsSupported())
		{
			MTools.TapticManager.Selection();
		}

		playerBoxes.ForEach(o => o.JumpRight());
	}

	void OnDestroy()
	{
		// These delegates and events are static, so the handlers must be removed or they outlive
		// this object.
		registerNewBoxRequest -= RegisterNewPlayerBox;
		destroyBoxRequest -= DestroyPlayerBox;

		GameManager.onGameStarted -= OnGameStarted;
		GameManager.onGameCanceled -= OnGameCanceled;
		GameManager.onGameOver -= OnGameOver;
		GameManager.onGamePaused -= OnGamePaused;
		GameManager.onGameResumed -= OnGameResumed;
	}
}
