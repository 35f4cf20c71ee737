using UnityEngine;

/// <summary>
/// A screen or popup that MenuManager opens; it remembers the state it was opened for.
/// </summary>
public class BaseMenu : MonoBehaviour
{
	public GameManager.GameState state;
}
