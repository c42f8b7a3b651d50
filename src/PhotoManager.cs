/*
 * Handles the choice of background picture. OnSelectPicture opens a selection window with
 * localized labels, and the album, camera or default actions follow from it. The album and camera
 * flows lock landscape and tell the Java side to report back to this GameObject by name. The
 * default path resets the Java background and refreshes every UIBackground at once.
 */
using UnityEngine;

public class PhotoManager : MonoBehaviour 
{
	public static PhotoManager Instance{
		get {
			// The scene is searched on every access; nothing is cached, and a newly created object
			// is not kept across scene loads.
			PhotoManager instance = FindObjectOfType(typeof(PhotoManager)) as PhotoManager;

			if( instance == null ) {
				GameObject newInstance = new GameObject("PhotoManager");	
				instance = newInstance.AddComponent<PhotoManager>();
			}
			
			return instance;
		}
			
	}

		
	void Start() {
		QuizSaveData.InitialAll();
	}
		
	public void SetDefaultBackground(){
		AndroidBackground.SetDefault();
		OnFinish();
	}

	public void OpenAlbumBackground(){
		ScreenOrientationController.LandscapeAndOnlyLandscape();
		AndroidPhotoTaker taker = new AndroidPhotoTaker();
		// The Java side uses this name to find the receiver; no function name is set here.
		taker.SetGameObjectName(this.gameObject.name);
		taker.SetBackgroundCutMode();
		taker.StartAlbumFlow();
	}

	public void OpenCameraBackground(){
		ScreenOrientationController.LandscapeAndOnlyLandscape();
		AndroidPhotoTaker taker = new AndroidPhotoTaker();
		taker.SetGameObjectName(this.gameObject.name);
		taker.SetBackgroundCutMode();
		taker.StartCameristFlow();
	}

	public void OnSelectPicture()
	{
		UISelectPicture picture = null;
		GameObject pobj = Daemon<CUITool>.Instance.OpenWindow("AssetBundle/Prefab/UISelectPicture",
				               this.transform.parent.gameObject,
				                CUITool.WindowType.WT_WINODW,
				               Vector2.zero,
				                Vector3.one);
		if (pobj != null)
		{
			picture = pobj.GetComponent<UISelectPicture>();
			if (picture != null)
			{
				picture.AlbumLabel.text = Daemon<CommonData>.Instance.UIContent(300001);
				picture.CameraLabel.text = Daemon<CommonData>.Instance.UIContent(300002);
				picture.DefaultLabel.text = Daemon<CommonData>.Instance.UIContent(300004);
			}
		}
	}
	
	private void OnFinish(){
		foreach(UIBackground b in FindObjectsOfType<UIBackground>()){
			b.Reflash();
		}
	}

}
