/*
 * Background picture chooser popup. Album, camera and default buttons call the matching
 * PhotoManager action, then destroy the popup when the pressed button's colour tween ends. Cancel
 * shrinks the Window object and destroys the popup when that scale tween finishes.
 */
using UnityEngine;

public class UISelectPicture : MonoBehaviour {

    public UIButtonMessage AlbumButton;
    public UIButtonMessage CameraButton;

    public UILabel TitleLabel;
    public UILabel AlbumLabel;
    public UILabel CameraLabel;
    public UILabel DefaultLabel;

    public GameObject Window;

    private PhotoManager _photoManager;

	void Start () {
	    // Requires a sibling named "PhotoManager" under the same parent that has a PhotoManager
	    // component.
	    _photoManager = transform.parent.FindChild("PhotoManager").gameObject.GetComponent<PhotoManager>();
	}

	void Update () {

	}


    private void OnAlbumButtonClick(GameObject button)
    {
        _photoManager.OpenAlbumBackground();
        // The popup is destroyed only after the press colour tween ends, so the button feedback
        // plays out. Assigning onFinished replaces any earlier callback on that tween.
        button.GetComponent<UIButton>().tweenTarget.GetComponent<TweenColor>().onFinished = (delegate(UITweener a)
        {
            Destroy(gameObject);
        });
    }

    private void OnCameraButtonClick(GameObject button)
    {
        _photoManager.OpenCameraBackground();
        button.GetComponent<UIButton>().tweenTarget.GetComponent<TweenColor>().onFinished = (delegate(UITweener a)
        {
            Destroy(gameObject);
        });
    }

    private void OnDefaultButtonClick(GameObject button)
    {
        _photoManager.SetDefaultBackground();
        button.GetComponent<UIButton>().tweenTarget.GetComponent<TweenColor>().onFinished = (delegate(UITweener a)
        {
            Destroy(gameObject);
        });
    }


    private void OnCancelClick()
    {
        // TweenScale.Begin adds the tween to the child named "Window", and the callback is set on
        // the Window field, so that field must reference the same child.
        TweenScale.Begin(transform.FindChild("Window").gameObject, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
        Window.GetComponent<TweenScale>().onFinished = (delegate(UITweener a)
        {
            OnClose();
        });        
    }

    /// <summary>
    /// Destroying the root object removes the whole popup, window included.
    /// </summary>
    private void OnClose()
    {
        Destroy(gameObject);
    }
}
