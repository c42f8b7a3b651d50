/*
 * Test panel that opens the community photo flow from the camera or the album. Each button creates
 * a fresh AndroidCommunityPhotoTaker with width size 150 before starting its flow.
 */
using UnityEngine;

public class UIUnitTestCamerist : UIUnitTestBase
{
	public override void OnGUILayout()
    {
        if (GUILayout.Button("Open Camera", GUILayoutDefine.Options))
        {
            OpenCommunityCamera();
        }
        if (GUILayout.Button("Open Album", GUILayoutDefine.Options))
        {
            OpenCommunityAlbum();
        }
    }

    void OpenCommunityCamera()
    {
        AndroidCommunityPhotoTaker agent = new AndroidCommunityPhotoTaker();
        agent.setWidthSize(150);
        agent.StartCameristFlow();
    }
    void OpenCommunityAlbum()
    {
        AndroidCommunityPhotoTaker agent = new AndroidCommunityPhotoTaker();
        agent.setWidthSize(150);
        agent.StartAlbumFlow();
    }
}
