/*
 * Slides Title to x 0 with an elastic ease after a 0.7 s delay, then after another 1 s moves it
 * out to x 2000 and destroys this object.
 */
using UnityEngine;

public class QuiizTitle : MonoBehaviour
{
	public GameObject Title;

	private void Start()
	{
		// The tween's oncomplete chains goout and then goend, so the object removes itself once
		// both moves finish.
		iTween.MoveTo(Title, iTween.Hash("delay", 0.7f, "x", 0, "time", 1.5f, "easeType", iTween.EaseType.easeOutElastic, "onComplete", "goout", "oncompleteTarget", gameObject));
	}

	private void goout()
	{
		iTween.MoveTo(Title, iTween.Hash("delay", 1, "x", 2000, "time", 1f, "easeType", iTween.EaseType.easeInOutBack, "onComplete", "goend", "oncompleteTarget", gameObject));
	}

	private void goend()
	{
		Destroy(gameObject);
	}
}
