using UnityEngine;

/// <summary>
/// A shelf item: its hint pulse on tutorial levels, and its way back to where it spawned.
/// </summary>
public class SpawnMove : MonoBehaviour
{
	Vector3 spawnPosition;

	void Awake()
	{
		spawnPosition = transform.localPosition;
	}

	public void Tutorial()
	{
		GetComponent<TransitionScale>().enabled = true;
	}

	public void Reset()
	{
		GetComponent<TransitionScale>().enabled = false;
		transform.localPosition = spawnPosition;
	}
}
