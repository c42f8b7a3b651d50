/*
 * Turns the profiler on and shows Mono and Unity heap usage on this label, refreshed about once a
 * second.
 */
using UnityEngine;
using System.Collections;

public class UIDebugMemory : MonoBehaviour {
	UILabel mContent;
	
	void Awake() {
		UnityEngine.Profiler.enabled = true;

		mContent = GetComponent<UILabel>();
		
		StartCoroutine(DoShowMemory());
	}
	
	IEnumerator DoShowMemory() {		
		// Integer division truncates, so 1.9 MB shows as 1.
		long monoMem = UnityEngine.Profiler.GetMonoUsedSize() / (1024 * 1024);
		long unityMem = UnityEngine.Profiler.usedHeapSize / (1024 * 1024);
		
		mContent.text = string.Format("Memory (mono, unity) => ({0} MB, {1} MB)", monoMem.ToString(), unityMem.ToString());
		
		yield return new WaitForSeconds(1);
		
		StartCoroutine(DoShowMemory());
	}
}
