// The start: the Unity player's part. It creates the first scene's root objects, then passes the
// player's input, one line at a time, to the game and shows where the game stands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	static bool quitting;

	public static void Main()
	{
		Application.quitting += () => quitting = true;
		Load();
		Console.WriteLine(Status());
		string line;
		while (!quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Input(line.Trim());
			}
			catch (Exception e)
			{
				// As in Unity, an exception in a handler is reported and the game goes on.
				Console.WriteLine("error: " + (e.InnerException ?? e));
			}
			Console.WriteLine(Status());
		}
	}

	// What loading the first scene does; GameManager's Start opens the main menu.
	public static void Load()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("SoundManager").AddComponent<SoundManager>();
		new GameObject("MenuManager").AddComponent<MenuManager>();
		Engine.Run(0);
	}

	// One line of input, then one frame.
	public static void Input(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
		}
		else if (words[0] == "wait")
		{
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "drop")
		{
			Drop(words[1]);
		}
		else
		{
			Tap(words[0], words.Skip(1).Select(int.Parse).Cast<object>().ToArray());
		}
		Engine.Run(0);
	}

	// A tap on a button wired to the method, or an animation event of that name: on the menu on
	// top when it has the method, else on the newest active object that is no menu and has it.
	// A covered menu, and a level button that the level selection leaves locked, take no tap.
	static void Tap(string method, object[] args)
	{
		string top = GameManager.Instance.currentState.ToString();
		IEnumerable<GameObject> live = Engine.Objects.Reverse().Where(o => o.activeInHierarchy);
		foreach (GameObject o in live.Where(o => o.name == top).Concat(live.Where(o => !Engine.ComponentsOf(o).OfType<BaseMenu>().Any())))
		{
			foreach (Component c in Engine.ComponentsOf(o))
			{
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
				if (m != null && m.GetParameters().Length == args.Length)
				{
					LevelSelection levels = c as LevelSelection;
					if (levels != null && method == "SelectLevelButtonCallBack" && (int)args[0] >= levels.levelNumber)
					{
						Console.WriteLine("level " + ((int)args[0] + 1) + " is locked");
						return;
					}
					m.Invoke(c, args);
					return;
				}
			}
		}
		Console.WriteLine("nothing on screen answers " + method);
	}

	// Drags the draggable now in play onto the active object of that name, as a finger would.
	static void Drop(string target)
	{
		OrderDragable item = Engine.Objects.Reverse().Where(o => o.activeInHierarchy)
			.SelectMany(o => Engine.ComponentsOf(o)).OfType<OrderDragable>().FirstOrDefault(d => d.enabled);
		if (item == null)
		{
			Console.WriteLine("nothing to drag");
			return;
		}
		GameObject place = Engine.Objects.LastOrDefault(o => o.activeInHierarchy && o.name == target);
		if (place == null)
		{
			// A collider of the scene that no script opens.
			place = Engine.Placeholder(target);
			place.SetActive(true);
		}
		Collider2D collider = place.GetComponent<Collider2D>();
		PointerEventData data = new PointerEventData();
		item.OnBeginDrag(data);
		UnityEngine.Input.mousePosition = place.transform.position;
		item.OnDrag(data);
		Send(item, "OnTriggerEnter2D", collider);
		Send(item, "OnTriggerExit2D", collider);
		item.OnEndDrag(data);
	}

	static void Send(Component c, string message, object arg)
	{
		c.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(c, new[] { arg });
	}

	public static string Status()
	{
		GameManager g = GameManager.Instance;
		string status = string.Format("[{0}] coins {1}, candies {2}, ice creams {3}, bags {4}, levels {5} checkout / {6} shopping",
			g.currentState, g.coins, g.candies, g.icecreams, g.bags, g.level, g.levelTwo - 60);
		if (g.currentState == GameManager.GameState.Shopping && OrderController.instance != null)
		{
			OrderController shelf = OrderController.instance;
			status += ", wants items: " + string.Join(" ", shelf.randomList.Where(i => shelf.items[i].GetComponent<UnityEngine.UI.Button>().interactable));
		}
		return status;
	}
}
