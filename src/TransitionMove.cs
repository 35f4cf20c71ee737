using UnityEngine;

/// <summary>
/// Moves its object from startPosition to endPosition over duration seconds: once when it starts,
/// and again at each playForward.
/// </summary>
public class TransitionMove : MonoBehaviour
{
	public Vector3 startPosition, endPosition;
	public float duration = 0.5f;
	float elapsed;
	bool playing;

	void Start()
	{
		playForward();
	}

	public void playForward()
	{
		elapsed = 0;
		playing = true;
		transform.localPosition = startPosition;
	}

	void Update()
	{
		if (playing)
		{
			elapsed += Time.deltaTime;
			transform.localPosition = Vector3.Lerp(startPosition, endPosition, Mathf.Clamp01(elapsed / duration));
			playing = elapsed < duration;
		}
	}
}
