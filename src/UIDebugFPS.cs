/*
 * Shows frames per second on this label, measured over windows of roughly one second of real time.
 */
using UnityEngine;
using System.Collections;

public class UIDebugFPS : MonoBehaviour {
	UILabel mContent;
	
	void Awake() {
		mContent = GetComponent<UILabel>();
		mContent.text = string.Empty;
		
		StartCoroutine(DoCalculateFPS());
	}
	
	IEnumerator DoCalculateFPS() {
		while (true) {
			var lastFrameCount = Time.frameCount;
			
			var lastTime = Time.realtimeSinceStartup;
			
			// This wait uses scaled time, so at Time.timeScale 0 the label stops updating.
			yield return new WaitForSeconds(1);
			
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			
			// For example, 58 frames in 0.98 s gives 59.18, shown as 59.
			int fps = Mathf.RoundToInt(frameCount / timeSpan);
			
			mContent.text = string.Format("FPS :{0}", fps.ToString());
		}
	}
}
