using UnityEngine;

/// <summary>
/// Covers the screen in black (FadeIn) or clears it (FadeOut) through a CanvasGroup's alpha.
/// </summary>
public class Fader : MonoBehaviour {
	public static Fader Instance;
	public CanvasGroup group;
	float target;
	float speed;

	void Awake () {
		Instance = this;
	}

	void Update () {
		group.alpha = Mathf.MoveTowards (group.alpha, target, speed * Time.deltaTime);
	}

	public void FadeIn (float seconds) {
		Fade (1, seconds);
	}

	public void FadeOut (float seconds) {
		Fade (0, seconds);
	}

	void Fade (float alpha, float seconds) {
		target = alpha;
		speed = 1 / seconds;
	}
}
