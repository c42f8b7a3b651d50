using System;
using UnityEngine;

public class QuiizTitle : MonoBehaviour
{
	public GameObject Title;

	private void Start()
	{
		iTween.MoveTo(this.Title, iTween.Hash(new object[]
		{
			"delay",
			0.7f,
			"x",
			0,
			"time",
			1.5f,
			"easeType",
			iTween.EaseType.easeOutElastic,
			"onComplete",
			"goout",
			"oncompleteTarget",
			base.gameObject
		}));
	}

	private void goout()
	{
		iTween.MoveTo(this.Title, iTween.Hash(new object[]
		{
			"delay",
			1,
			"x",
			2000,
			"time",
			1f,
			"easeType",
			iTween.EaseType.easeInOutBack,
			"onComplete",
			"goend",
			"oncompleteTarget",
			base.gameObject
		}));
	}

	private void goend()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
