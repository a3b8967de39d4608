/*
 * Switches the visible panel on GameManager's game-state events. It shows the menu at startup and
 * on cancel, the in-game panel on start and resume, and the pause and game-over panels on those
 * events. GetPanel finds a panel by its type.
 */
using MUI;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiManager : MUI.MController<UiPanelType>
{
	public override void Awake()
	{
		base.Awake();
		GameManager.onGameStarted += OnGameStarted;
		GameManager.onGameCanceled += OnGameCanceled;
		GameManager.onGamePaused += OnGamePaused;
		GameManager.onGameResumed += OnGameResumed;
		GameManager.onGameOver += OnGameOver;
	}

	void Start()
	{
		SwitchPanel(UiPanelType.Menu);
	}

	//Panels
	void OnGameStarted()
	{
		SwitchPanel(UiPanelType.InGame);
	}

	void OnGameCanceled()
	{
		SwitchPanel(UiPanelType.Menu);
	}

	void OnGamePaused()
	{
		SwitchPanel(UiPanelType.Pause);
	}

	void OnGameResumed()
	{
		SwitchPanel(UiPanelType.InGame);
	}

	void OnGameOver()
	{
		SwitchPanel(UiPanelType.GameOver);
	}

	public T GetPanel<T>(UiPanelType panelType) where T : MView<UiPanelType>
	{
		// Returns null when no panel has this type or the panel is not a T, and throws if more
		// than one panel matches.
		return panels.SingleOrDefault(o => o.Type == panelType) as T;
	}

	void OnDestroy()
	{
		GameManager.onGameStarted -= OnGameStarted;
		GameManager.onGameCanceled -= OnGameCanceled;
		GameManager.onGamePaused -= OnGamePaused;
		GameManager.onGameResumed -= OnGameResumed;
		GameManager.onGameOver -= OnGameOver;
	}

	void Update()
	{
		// The R key calls ResumeGame whichever panel is showing.
		if (Input.GetKeyDown(KeyCode.R))
		{
			GameManager.Instance.ResumeGame();
		}
	}
}
public enum UiPanelType
{
	Menu = 0,
	InGame,
	Empty,
	Pause,
	GameOver,
	Achievements
}
