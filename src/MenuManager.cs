/*
 * Keeps the open menus as a stack of BaseMenu components inside a NavigationManager under the key
 * "menus", which Awake creates, so nothing can be pushed before Awake has run. Each push builds a
 * new object named after the state and adds the menu class that MenuType maps the state to. Each
 * push or pop then copies the top state, and the one below it, into GameManager's currentState and
 * previousState.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Opens and closes the menus, keeping the open ones on a stack with the newest on top.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public static MenuManager Instance;
	NavigationManager navigationManager = new NavigationManager();

	void Awake()
	{
		Instance = this;
		navigationManager.navigationStacks["menus"] = new Stack();
	}

	Stack Menus
	{
		get { return navigationManager.navigationStacks["menus"]; }
	}

	public void PushMenu(GameManager.GameState state)
	{
		// The main menu is the root: every open menu closes under it.
		while (state == GameManager.GameState.MainMenu && Menus.Count > 0)
		{
			PopMenu();
		}
		// A menu is open once at most, and one level screen at a time.
		Close(state);
		// GamePlay and Shopping replace each other: pushing GamePlay over MainMenu, LevelSelection
		// and Shopping leaves MainMenu, LevelSelection and GamePlay.
		if (state == GameManager.GameState.GamePlay)
		{
			Close(GameManager.GameState.Shopping);
		}
		else if (state == GameManager.GameState.Shopping)
		{
			Close(GameManager.GameState.GamePlay);
		}
		// The object's name is the state's name, which Program's Tap uses to find the top menu.
		GameObject menuObject = new GameObject(state.ToString());
		BaseMenu menu = (BaseMenu)menuObject.AddComponent(MenuType(state));
		menu.state = state;
		Menus.Push(menu);
		UpdateStates();
	}

	public void PopMenu()
	{
		// Stack.Pop on an empty stack throws InvalidOperationException, which is why the main-menu
		// loop in PushMenu checks Count first.
		BaseMenu menu = (BaseMenu)Menus.Pop();
		Destroy(menu.gameObject);
		UpdateStates();
	}

	void Close(GameManager.GameState state)
	{
		// Stack.ToArray lists the top first, so the kept menus are pushed back from the end.
		object[] open = Menus.ToArray();
		Menus.Clear();
		// Example: with Pause on top of GamePlay on top of MainMenu, open is Pause, GamePlay,
		// MainMenu; closing GamePlay pushes MainMenu, then Pause, so their order is kept.
		for (int i = open.Length - 1; i >= 0; i--)
		{
			BaseMenu menu = (BaseMenu)open[i];
			if (menu.state == state)
			{
				Destroy(menu.gameObject);
			}
			else
			{
				Menus.Push(menu);
			}
		}
	}

	void UpdateStates()
	{
		object[] open = Menus.ToArray();
		// On an empty stack both states keep their last values, and with a single menu only
		// currentState is updated.
		if (open.Length > 0)
		{
			GameManager.Instance.currentState = ((BaseMenu)open[0]).state;
		}
		if (open.Length > 1)
		{
			GameManager.Instance.previousState = ((BaseMenu)open[1]).state;
		}
	}

	static System.Type MenuType(GameManager.GameState state)
	{
		switch (state)
		{
			case GameManager.GameState.MainMenu: return typeof(MainMenu);
			case GameManager.GameState.ScenarioSelection: return typeof(ScenarioSelection);
			case GameManager.GameState.LevelSelection: return typeof(LevelSelection);
			case GameManager.GameState.GamePlay: return typeof(GamePlay);
			case GameManager.GameState.Shopping: return typeof(Shopping);
			case GameManager.GameState.TargetScreen: return typeof(Target);
			case GameManager.GameState.Store: return typeof(Store);
			case GameManager.GameState.Pause: return typeof(Pause);
			case GameManager.GameState.Settings: return typeof(Settings);
			case GameManager.GameState.SaveMePopup: return typeof(SaveMe);
			case GameManager.GameState.LevelComplete: return typeof(LevelComplete);
			case GameManager.GameState.LevelFailed: return typeof(LevelFailed);
			case GameManager.GameState.QuitPopup: return typeof(Quit);
			case GameManager.GameState.RateUsPanel: return typeof(RateUsPanel);
			case GameManager.GameState.InsufficientCoinsPopup: return typeof(InsufficientCoins);
			case GameManager.GameState.InsufficientBagsPopup: return typeof(InsufficientBags);
			case GameManager.GameState.InsufficientPowerupsPopup: return typeof(InsufficientPowerups);
			case GameManager.GameState.PurchaseSuccessfulPopup: return typeof(PurchaseSuccessful);
			case GameManager.GameState.MachineUnlockPopup: return typeof(MachineUnlock);
			case GameManager.GameState.MachineRepairPopup: return typeof(MachineRepair);
			case GameManager.GameState.CardLock: return typeof(CardLocked);
			// ScannerLock, the one state not listed above, lands here, as does any value outside
			// the enum.
			default: return typeof(ScannerLocked);
		}
	}
}
