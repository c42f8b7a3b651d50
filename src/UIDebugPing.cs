/*
 * Pings a fixed address, waits frame by frame for the reply, shows the time, and repeats every
 * five seconds.
 */
using UnityEngine;
using System.Collections;

public class UIDebugPing : MonoBehaviour {
	UILabel mContent;
	
	void Awake() {
		mContent = GetComponent<UILabel>();
		mContent.text = string.Empty;
		StartCoroutine(DoPing());
	}
	
	IEnumerator DoPing() {
		Ping ping = new Ping("203.0.113.10");
		
		while (!ping.isDone) {
			yield return null;
		}
		
		mContent.text = string.Format("Ping : {0}", ping.time.ToString());
		
		yield return new WaitForSeconds(5);
		
		StartCoroutine(DoPing());
	}
}
