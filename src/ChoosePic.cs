/*
 * A photo-source panel. Start fills its four labels from the UIContent table. Each frame, when
 * Fire1 is released, it casts a ray from the mouse position and acts on whichever named button
 * collider it hits. Every recognised button unloads unused assets and destroys the panel.
 */
using UnityEngine;

public class ChoosePic : MonoBehaviour 
{
	Ray ray;
	RaycastHit hit = new RaycastHit();
	Vector3 mousepos,cameramousepos;
	Camera g_camera;

	public UILabel Label_Album;
	public UILabel Label_Camera;
	public UILabel Label_Cancel;
	public UILabel Label_Default;
	
	// Use this for initialization
	void Start () 
	{
        g_camera = Camera.main;
        Label_Album.text = Daemon<CommonData>.Instance.UIContent(500001);
        Label_Camera.text = Daemon<CommonData>.Instance.UIContent(500002);
        Label_Cancel.text = Daemon<CommonData>.Instance.UIContent(500003);
        Label_Default.text = Daemon<CommonData>.Instance.UIContent(500004);
	}
	
	// Update is called once per frame
	void Update () 
	{
		mousepos = Input.mousePosition;
		// The mouse position is turned into a world point with depth -500. The ray then runs along
		// +z for 2000 units to find button colliders.
		cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-500));
		if(Input.GetButtonUp("Fire1"))
		{
			ray = new Ray(cameramousepos, Vector3.forward);
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000))
			{
				// Colliders are matched by object name, so the button objects must keep these
				// exact names.
				if(hit.collider.name == "Camera_Btn")
				{
                    PhotoManager.Instance.OpenCameraBackground();
					Resources.UnloadUnusedAssets();
					Destroy(this.gameObject);
				}
				if(hit.collider.name == "Album_Btn")
				{
                    PhotoManager.Instance.OpenAlbumBackground();
					Resources.UnloadUnusedAssets();
					Destroy(this.gameObject);
				}
				if(hit.collider.name == "Cancel_Btn")
				{
					Resources.UnloadUnusedAssets();
					Destroy(this.gameObject);
				}
				if(hit.collider.name == "Default_Btn")
				{
					Resources.UnloadUnusedAssets();
					Destroy(this.gameObject);
				}
			}
		}
	 
	}
	
}
