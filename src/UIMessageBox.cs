/*
 * Shows message boxes one at a time, as a queue. A new box carries a prepare state, and its first
 * Show swaps that state for a ready state. Each frame, UIMessagePanel shows a ready box only when
 * no box under it is in the showing state. Showing a ready box calls Show on every showable child,
 * such as the button bar and the content, restores the box's scale and moves it to the showing
 * state. Destroying the box, which every added button does on click, removes the showing state and
 * lets the next ready box appear.
 */
using System;
using UnityEngine;

public abstract class UIMessageShowable : MonoBehaviour
{
	abstract public void Show();
}

public abstract class UIMessageBoxState : MonoBehaviour
{
	abstract public void Show();

	private UIMessageBoxSetup _setup = null;
	public UIMessageBoxSetup setup{
		get{
			if(_setup == null){
				_setup = GetComponent<UIMessageBoxSetup>();
			}
			return _setup;
		}
	}
}

public class UIMessageBoxPrepareState : UIMessageBoxState
{
	public override void Show(){
		gameObject.AddComponent<UIMessageBoxReadyState>();
		// DestroyImmediate removes the old state at once, so GetComponent finds only the new
		// state, even within the same frame.
		DestroyImmediate(this);
	}
}



public class UIMessageBoxReadyState : UIMessageBoxState
{
	public override void Show(){
		UIMessageShowable[] showables = GetComponentsInChildren<UIMessageShowable>();
		foreach(UIMessageShowable showable in showables){
			showable.Show();
		}
		transform.localScale = new Vector3(1,1,1);
		gameObject.AddComponent<UIMessageBoxShowingState>();
		DestroyImmediate(this);
	}
}

public class UIMessageBoxShowingState : UIMessageBoxState
{
	/// <summary>
	/// The box is already visible, so further Show calls do nothing.
	/// </summary>
	public override void Show(){
	}
}


/// <summary>
/// 弹出对话框
/// </summary>
[RequireComponent(typeof(UIMessageBoxSetup))]
public class UIMessageBox : MonoBehaviour
{
	public event Action OnCloseClick = null;
	
	private UIMessageBoxSetup _setup = null;
	public UIMessageBoxSetup setup{
		get{
			if(_setup == null){
				_setup = GetComponent<UIMessageBoxSetup>();
			}
			return _setup;
		}
	}
	
	public T AddContent<T>() where T : UIMessageBoxContent
	{
		GameObject contentObject = new GameObject(string.Format("Content({0})", typeof(T).Name));
		contentObject.transform.parent = transform;
		contentObject.transform.localScale = new Vector3(1,1,1);
		contentObject.transform.localPosition = new Vector3(0,0,-300);
		return contentObject.AddComponent<T>();
	}

	/// <summary>
	/// 为对话框增加按钮
	/// </summary>
	public T AddButton<T>() where T : UIMessageBoxButton
	{
		UIMessageBoxBar bar = GetComponentInChildren<UIMessageBoxBar>();
		T b = bar.AddButton<T>();
		// Every button closes the box on click, in addition to any handlers the caller attaches.
		b.OnClick += ()=>Destroy(gameObject);
		return b;
	}
	
	/// <summary>
	/// 对话框显示
	/// </summary>
	public void Show(){
		// A state component is required here; AddUIMessageBox supplies the prepare state.
		UIMessageBoxState state = GetComponent<UIMessageBoxState>();
		state.Show();
	}
	
	void OnReceiveCloseClichNotify(){
		if(OnCloseClick != null){
			OnCloseClick();
		}
		Destroy(gameObject);
	}

}


[RequireComponent(typeof(UIGrid))]
[RequireComponent(typeof(UICenterChildren))]
public class UIMessageBoxBar : UIMessageShowable
{
	/// <summary>
	/// 为MessageBox提供按钮
	/// </summary>
	public T AddButton<T>() where T : UIMessageBoxButton
	{
		GameObject buttonObject = new GameObject(string.Format("Button({0})", typeof(T).Name));
		buttonObject.transform.parent = transform;
		buttonObject.transform.localScale = new Vector3(1,1,1);
		buttonObject.transform.localPosition = new Vector3(0,0,-300);
		return buttonObject.AddComponent<T>();
	}

	private UIGrid mGrid = null;
	private UICenterChildren mCenter = null;

	void Awake(){
		mGrid = GetComponent<UIGrid>();
		mCenter = GetComponent<UICenterChildren>();
	}

	public override void Show(){
		UIMessageBoxButton[] buttons = GetComponentsInChildren<UIMessageBoxButton>();
		foreach(UIMessageBoxButton button in buttons){
			button.Show();
		}
		
		Reposition();
	}

	public void Reposition(){
		// Sets both flags so the grid and the centering lay out the buttons again on their next
		// update.
		mGrid.repositionNow = true;
		mCenter.repositionNow = true;
	}
}


public abstract class UIMessageBoxContent : UIMessageShowable
{
	public string ResourcePath = null;
}

public class UIMessageBoxFont : MonoBehaviour
{
	private static UIFont mFont = null;
	void Awake(){
		// A single font is instantiated and shared by every label that uses this component; its
		// spacing is set again on each Awake.
		if(mFont == null){
			GameObject goFont = Instantiate(Resources.Load("SIMYOU")) as GameObject;
			mFont = goFont.GetComponent<UIFont>();
		}
		mFont.verticalSpacing = 20;
		GetComponent<UILabel>().font = mFont;
	}
}


public class UIMessageBoxSetup : MonoBehaviour
{

}

public class UIMessageBoxTextContent : UIMessageBoxContent
{
	public string Text;

	public override void Show(){
		// ResourcePath and Text must be set before Show, which instantiates that prefab and writes
		// Text into its first label.
		GameObject txtContent = Instantiate(Resources.Load(ResourcePath)) as GameObject;
		txtContent.transform.parent = transform;
		txtContent.transform.localScale = new Vector3(1,1,1);
		txtContent.transform.localPosition = new Vector3(0,0,0);
		txtContent.GetComponentInChildren<UILabel>().text = Text;
	}
}

public class UIMessagePanel : MonoBehaviour
{
	void Update(){
		// Searches all children, so any box in the showing state holds back every ready box.
		UIMessageBoxShowingState showingComponent = GetComponentInChildren<UIMessageBoxShowingState>();
		if(showingComponent == null){
			UIMessageBoxReadyState readyComponent = GetComponentInChildren<UIMessageBoxReadyState>();
			if(readyComponent != null){
				readyComponent.Show();
			}
		}
	}
}

public class UIToastPanel : MonoBehaviour
{
}
