using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a saved-progress file of its own, and plays it with the
/// example's input lines.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Console.SetOut(output);
		Restart();
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefs);
	}

	protected static void Restart()
	{
		Engine.Reset();
		OrderController.orderList.Clear();
		Program.Load();
	}

	protected static GameManager Game
	{
		get { return GameManager.Instance; }
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Input(line);
		}
	}

	protected static T Open<T>() where T : BaseMenu
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static void AssertTop(GameManager.GameState state)
	{
		Assert.Equal(state, Game.currentState);
	}

	// How many times the line was written.
	protected int Printed(string line)
	{
		return output.ToString().Split(Environment.NewLine).Count(l => l == line);
	}

	// From the main menu to the level's target screen.
	protected static void OpenLevel(int category, int level)
	{
		Do("PlayBtnCallBack", "CategoryButtonCallBack " + category, "SelectLevelButtonCallBack " + level);
	}

	// The customer at the checkout counter: each item priced, added and bagged, then the receipt.
	protected static void ServeCustomer()
	{
		Do("CustomerStandOnCounter");
		while (Customer.Instance.itemCounter > 0)
		{
			Do("OrderAtFinalPosition");
			Type(OrderController.instance.orderPrice);
			Do("AddButtonCallBack", "drop Bag");
		}
		Do("drop wallet", "NextCustomerAppear");
	}

	protected static void Type(int amount)
	{
		foreach (char digit in amount.ToString())
		{
			Do("NumberButtonCallBack " + digit);
		}
	}
}
