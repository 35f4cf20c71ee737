using UnityEngine;

/// <summary>
/// Holds the player's progress and the menu states; loads the progress from PlayerPrefs at the
/// start and saves it with SetStats.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public enum GameState
	{
		MainMenu, ScenarioSelection, LevelSelection, GamePlay, Shopping, TargetScreen, Store, Pause, Settings,
		SaveMePopup, LevelComplete, LevelFailed, QuitPopup, RateUsPanel, InsufficientCoinsPopup,
		InsufficientBagsPopup, InsufficientPowerupsPopup, PurchaseSuccessfulPopup, MachineUnlockPopup,
		MachineRepairPopup, CardLock, ScannerLock
	}

	public GameState currentState, previousState;
	public GameObject lightbulb;
	public int coins, candies, icecreams, bags, stars;
	// Checkout levels unlocked; shopping levels are stored offset by 60.
	public int level, levelTwo;
	public int currentLevel, currentCategory;
	public int removeAds;
	// 1 once bought.
	public int cardReader, barcodeReader;
	// 1 once the machine of level 14, 34 and 50 is repaired.
	public int brokenMachine, brokenMachine2, brokenMachine3;
	public bool isFirstGameOver = true;
	public bool upgrades;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// A new player starts with enough to play and to buy bags.
		coins = PlayerPrefs.GetInt("coins", 200);
		candies = PlayerPrefs.GetInt("candies", 1);
		icecreams = PlayerPrefs.GetInt("icecreams", 1);
		bags = PlayerPrefs.GetInt("bags", 10);
		level = PlayerPrefs.GetInt("level", 1);
		levelTwo = PlayerPrefs.GetInt("levelTwo", 61);
		cardReader = PlayerPrefs.GetInt("cardReader", 0);
		barcodeReader = PlayerPrefs.GetInt("barcodeReader", 0);
		brokenMachine = PlayerPrefs.GetInt("brokenMachine", 0);
		brokenMachine2 = PlayerPrefs.GetInt("brokenMachine2", 0);
		brokenMachine3 = PlayerPrefs.GetInt("brokenMachine3", 0);
		stars = PlayerPrefs.GetInt("stars", 0);
		for (int i = 0; i < GameStats.levelStars.Length; i++)
		{
			GameStats.levelStars[i] = PlayerPrefs.GetInt("levelStars" + i, 0);
		}
		SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
		MenuManager.Instance.PushMenu(GameState.MainMenu);
	}

	public void SetStats()
	{
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.SetInt("candies", candies);
		PlayerPrefs.SetInt("icecreams", icecreams);
		PlayerPrefs.SetInt("bags", bags);
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("levelTwo", levelTwo);
		PlayerPrefs.SetInt("cardReader", cardReader);
		PlayerPrefs.SetInt("barcodeReader", barcodeReader);
		PlayerPrefs.SetInt("brokenMachine", brokenMachine);
		PlayerPrefs.SetInt("brokenMachine2", brokenMachine2);
		PlayerPrefs.SetInt("brokenMachine3", brokenMachine3);
		PlayerPrefs.SetInt("stars", stars);
		for (int i = 0; i < GameStats.levelStars.Length; i++)
		{
			PlayerPrefs.SetInt("levelStars" + i, GameStats.levelStars[i]);
		}
	}

	public void CalculateStars()
	{
		stars = 0;
		for (int i = 0; i < GameStats.levelStars.Length; i++)
		{
			stars += GameStats.levelStars[i];
		}
	}

	// Paid for a rewarded video watched to the end.
	public void Reward()
	{
		coins += 100;
		SetStats();
	}
}
