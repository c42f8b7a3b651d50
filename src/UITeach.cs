/*
 * Pages through tutorial images with horizontal swipes. A release to the right of the press point
 * tweens the strip back one screen width, and any other release tweens it forward. Input is
 * ignored until the running tween finishes. Moving forward from the last page stores the read
 * flag, starts the login flow and disables this component.
 */
using UnityEngine;
using System.Linq;

public class UITeach : MonoBehaviour
{

	private Vector3 downPosition = Vector3.zero;
	/// <summary>
	/// One-based index of the current page, kept between 1 and the child count.
	/// </summary>
	private int idx = 1;
	private bool isInTween = false;

	private UIGrid textures {
		get {
			return GetComponent<UIGrid>();
		}
	}

	/// <summary>
	/// True once the tutorial has been finished, through the "UITeach_Readed" preference that Next
	/// sets.
	/// </summary>
	static public bool IsReaded()
	{
		return PlayerPrefs.GetInt("UITeach_Readed", 0) == 1;
	}

	void Start ()
	{
		// 设置每张图片的长度为屏幕的长度
		textures.cellWidth = Screen.width;
		// Cells are as wide as the screen, so each tween step of Screen.width lands exactly on the
		// next page.
		textures.Reposition();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonUp(0)){
			if(isInTween){
				return;
			}
			// A release with no horizontal movement counts as a forward swipe.
			if(Input.mousePosition.x - downPosition.x > 0){
				Prev();
			}else{
				Next();
			}
		}
		if(Input.GetMouseButtonDown(0)){
			downPosition = Input.mousePosition;
		}
	}

	// 是否可以往右滑动
	bool IsNextInRange(){
		return idx + 1 <= transform.childCount ;
	}

	// 是否可以往左滑动
	bool IsPrevInRange(){
		return idx - 1 >= 1;
	}

	void OnTweenFinish(){
		isInTween = false;
	}

	
	void Next(){
		if(IsNextInRange()){
			TweenPosition t = UITweener.Begin<TweenPosition>(this.gameObject, 0.3f);
			t.from = transform.localPosition;
			t.to = new Vector3(transform.localPosition.x - Screen.width, 0 ,0);
			t.eventReceiver = gameObject;
			t.callWhenFinished = "OnTweenFinish";
			isInTween = true;
			idx ++;
		}else{
			// 设置已阅读标志记录
			PlayerPrefs.SetInt("UITeach_Readed", 1);
			
			// 开始登陆流程
			GameObject go = new GameObject("LoginFlow");
			UILoginFlow flow = go.AddComponent<UILoginFlow>();
			// 登陆流程只开始一次
			enabled = false;
		}
	}

	void Prev(){
		if(IsPrevInRange()){
			TweenPosition t = UITweener.Begin<TweenPosition>(this.gameObject, 0.3f);
			t.from = transform.localPosition;
			t.to = new Vector3(transform.localPosition.x + Screen.width, 0 ,0);
			t.eventReceiver = gameObject;
			t.callWhenFinished = "OnTweenFinish";
			isInTween = true;
			idx --;
		}
	}




}
