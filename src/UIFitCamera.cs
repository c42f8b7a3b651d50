/*
 * Sets the camera's orthographic size to 1.3 for landscape ratios under 1.5 and portrait ratios
 * above 0.68; other ratios keep the existing size.
 */
using UnityEngine;

public class UIFitCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		float height = (float)Screen.height;
        float width = (float)Screen.width;
		
		//調2D遊戲UICamera的比例, 畫面高寬為1.0//0.6的時候不需調
		if(width / height > 1.0f)
		{
			//平板
			if(width / height < 1.5f) 
			{
        		camera.orthographicSize = 1.3f;
			}
		}
		else
		{
			if(width / height > 0.68f)
			{
				//8:10
				camera.orthographicSize = 1.3f;
			}
		}
	}
}
