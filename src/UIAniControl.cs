/*
 * Plays an idle animation on one randomly picked sprite out of five. After a 3 or 4 second timer,
 * one sprite is shown, tweened up 47 units and given a non-looping sprite animation. Once Update
 * sees that animation end, all five sprites are tweened back to their start heights, stripped of
 * the animation and hidden, and the timer restarts. The first five entries of UISprite must be
 * assigned.
 */
using UnityEngine;

public class UIAniControl : MonoBehaviour {
	public static int NowFocus = 0;
	public GameObject[] UISprite;
	private Vector3[] PosInit = new Vector3[5];
	private bool AniPlaying = false;
	private int PlayCount = 0;
	/// <summary>
	/// Index of the sprite whose animation is playing; it is read only while AniPlaying is true.
	/// </summary>
	private int NowAni = 100;
	private string wtf;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < 5; i++) {
			PosInit[i] = UISprite[i].transform.localPosition;
			UISprite[i].SetActive(false);
		}
		// RotateTo with only a delay acts as a timer: the integer Random.Range(3,5) gives 3 or 4
		// seconds before GoAni runs.
		iTween.RotateTo(gameObject, iTween.Hash("delay", Random.Range(3, 5), "oncomplete", "GoAni", "oncompeteTarget", gameObject));
	}

	// Update is called once per frame
	void Update () {
		if (AniPlaying) {
			if (!UISprite[NowAni].GetComponent<UISpriteAnimation>().isPlaying) {
				AniPlaying = false;
				closeallani();
			}
		}
	}
		
	void GoAni() {
		// The integer range 0 to 5 picks one of the five sprites, index 0 to 4.
		int num = Random.Range(0,5);
		TweenAni(num);
	}
	void TweenAni(int i){
		UISprite[i].gameObject.SetActive(true);
		UISprite[i].transform.localPosition = PosInit[i];
		iTween.MoveTo(this.UISprite[i].gameObject, iTween.Hash("y", PosInit[i].y + 47, "time", 0.5f,"islocal", true, "oncomplete","anistart","oncompletetarget",this.gameObject,"oncompleteparams",i));
	}
	void anistart(int AniNum){
		// A fresh animation component is added on each run, because anistop destroys the previous
		// one when the sprite returns.
		UISprite[AniNum].AddComponent("UISpriteAnimation");
		UISpriteAnimation UIAni = UISprite[AniNum].GetComponent<UISpriteAnimation>();
		if(UISprite[AniNum].name == "Ani_Bear1") {
			UIAni.namePrefix = "SC";
		}else if(UISprite[AniNum].name == "Ani_Bear2") {
			UIAni.namePrefix = "SD";
		}else if(UISprite[AniNum].name == "Ani_Bear3") {
			UIAni.namePrefix = "SE";
		}else if(UISprite[AniNum].name == "Ani_Rabbit1") {
			UIAni.namePrefix = "SA";
		}else {
			UIAni.namePrefix = "SB";
		}
		UIAni.framesPerSecond = 8;
		UIAni.loop = false;
		AniPlaying = true;
		NowAni = AniNum;
	}
	void anistop(int AniNum){
		if (UISprite[AniNum].GetComponent<UISpriteAnimation>() != null) {
			Destroy(UISprite[AniNum].GetComponent<UISpriteAnimation>());
			UISprite[AniNum].SetActive(false);
		}
	}
	void closeallani() {
		AniPlaying = false;
		for (int i = 0; i < 5; i ++) {
			// Each sprite's tween passes its own index, so anistop removes that sprite's animation
			// and hides it once it is back.
			iTween.MoveTo(this.UISprite[i].gameObject, iTween.Hash("y", PosInit[i].y, "time", 0.5f,"islocal", true, "oncomplete","anistop","oncompletetarget",this.gameObject,"oncompleteparams",i));
		}
		iTween.RotateTo(gameObject, iTween.Hash("delay", Random.Range(3, 5), "oncomplete", "GoAni", "oncompeteTarget", gameObject));
	}
}
