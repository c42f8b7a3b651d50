/*
 * Awake places the InitLoading prefab under this object and registers the TeleportationFlow with
 * the JoinFlow. When the join fires, it sends AfterTeleport to this object's scripts, with no
 * receiver required. The other two components draw Teleportation.Progress each frame, as a
 * percentage label and as a bar width.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(TeleportationFlow))]
[RequireComponent(typeof(JoinFlow))]
public class UITeleportation : MonoBehaviour
{
	void Awake()
	{
		var go = Resources.Load("Teleportation/InitLoading");
		var real = Instantiate(go) as GameObject;
		real.transform.parent = transform;

		var join = GetComponent<JoinFlow>();
		if (join == null)
		{ join = gameObject.AddComponent<JoinFlow>(); };
		var tp = GetComponent<TeleportationFlow>();
		if (tp == null)
		{ tp = gameObject.AddComponent<TeleportationFlow>(); }
		join.Flows.Add(tp);
		join.OnJoin += OnJoin;
	}

	void OnJoin()
	{
		SendMessage("AfterTeleport", SendMessageOptions.DontRequireReceiver);
	}
}

public class UITeleportationNotifition : MonoBehaviour
{
	void Update()
	{
		var l = GetComponent<UILabel>();
		// Convert.ToInt32 rounds rather than truncates: a progress of 0.456 becomes 45.6 and shows
		// as "46%".
		l.text = string.Format("{0}%",
			Convert.ToInt32(Teleportation.Progress() * 100).ToString());
	}
}

public class UITeleportationProgreesBar : MonoBehaviour
{
	UISprite mBar;
	Vector3 mFactor = new Vector3();
	void Awake()
	{
		mBar = GetComponent<UISprite>();
		// The scale captured here is the full-width size; a progress of 0.5 halves its x scale and
		// leaves y and z unchanged.
		mFactor = mBar.transform.localScale;
	}

	void Update()
	{
		Vector3 tmp = new Vector3(Teleportation.Progress(), 1, 1);
		mBar.transform.localScale = new Vector3(
			tmp.x * mFactor.x, tmp.y * mFactor.y, tmp.z * mFactor.z);
	}
}
