using UnityEngine;

/// <summary>
/// Pulses its object's scale while enabled, to draw the eye to a button or an item.
/// </summary>
public class TransitionScale : MonoBehaviour
{
	public float amount = 0.1f, speed = 6f;

	void Update()
	{
		transform.localScale = Vector3.one * (1 + amount * Mathf.Sin(Time.time * speed));
	}
}
