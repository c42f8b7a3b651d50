/*
 * Creates on demand a single persistent alert root from a resource prefab and attaches popups
 * under its child panels. GetAlert loads the root once, parks it off-screen and keeps it across
 * scene loads. Every Add method goes through GetAlert, so the first call to any of them builds the
 * root. Toasts, message boxes and loading modals are parented to the toast, message and loading
 * panels found among the root's children, while masks sit directly on the root.
 */
using UnityEngine;

/// <summary>
/// 公共消息管理器的根节点
/// </summary>
public class UIAlert : MonoBehaviour
{
	/// <summary>
	/// 消息管理器的唯一实例
	/// </summary>
	static private GameObject mAlert = null;
	/// <summary>
	/// Later calls return the cached root. Unity's overloaded null check also reports a destroyed
	/// root as null, so a new one would be loaded.
	/// </summary>
	static public GameObject GetAlert()
	{
		// 如果消息管理器尚未建立,「载入Prefeb」
		if(mAlert == null){
			mAlert = Instantiate(Resources.Load("WWW/UIAlert")) as GameObject;
			// 隐藏UIAlert消息根节点
			mAlert.transform.localPosition = new Vector3(1000,1000,0);
			// 永生
			GameObject.DontDestroyOnLoad(mAlert);
		}
		return mAlert;
	}

	/// <summary>
	/// 添加一个Toast风格的消息弹窗
	/// </summary>
	static public UIWwwLoaderToast AddToast()
	{
		UIToastPanel panel = GetAlert().GetComponentInChildren<UIToastPanel>();
		GameObject ToastObject = Instantiate(Resources.Load("WWW/UIWwwLoaderToast")) as GameObject;
		ToastObject.transform.parent = panel.transform;
		ToastObject.transform.localScale = new Vector3(1,1,1);
		ToastObject.transform.localPosition = new Vector3(0,200,-300);
		return ToastObject.GetComponent<UIWwwLoaderToast>();
	}

	/// <summary>
	/// 添加一个对话框风格的消息弹窗
	/// </summary>
	static public UIMessageBox AddUIMessageBox(string type = "WWW/UIMessageBox")
	{
		// 获取弹窗面板
		UIMessagePanel panel = GetAlert().GetComponentInChildren<UIMessagePanel>();
		// 实例化对话框对象
		GameObject MessageBox = GameObject.Instantiate(Resources.Load(type)) as GameObject;
		// 设置对话框对象到弹窗面板下
		MessageBox.transform.parent = panel.transform;
		// Starts at zero scale so the box stays invisible until the ready state shows it and sets
		// its scale to one.
		MessageBox.transform.localScale = new Vector3(0,0,0);
		MessageBox.transform.localPosition = new Vector3(0,0,-300);
		// 向对话框添加对话框控制组件
		MessageBox.AddComponent<UIMessageBoxPrepareState>();
		return MessageBox.GetComponent<UIMessageBox>();
	}

	/// <summary>
	/// Builds an empty object named after T under the loading panel and attaches T to it, so T has
	/// to create its own visuals.
	/// </summary>
	static public T AddUILoading<T>() where T : UILoadingModal
	{
		UILoadingPanel panel = GetAlert().GetComponentInChildren<UILoadingPanel>();

		GameObject loading = new GameObject(typeof(T).Name);
		loading.transform.parent = panel.transform;
		loading.transform.localScale = new Vector3(1, 1, 1);
		loading.transform.localPosition = new Vector3(0, 0, 0);
		return loading.AddComponent<T>() as T;
	}

	static public GameObject AddMask()
	{
		GameObject Mask = Instantiate(Resources.Load("WWW/UIWwwMask")) as GameObject;
		Mask.transform.parent = UIAlert.GetAlert().transform;
		// Scaled to 2048 in x and y so it spreads far beyond the popups, and placed at z -200,
		// between the root and the -300 depth used for toasts and message boxes.
		Mask.transform.localScale = new Vector3(2048,2048,1);
		Mask.transform.localPosition = new Vector3(0,0,-200);
		return Mask;
	}

}
