/*
 * Test panel with three loads: a text request with one post field, a texture, and a local text
 * page. Text results are logged. A loaded texture is applied to every UITexture in a new Child
 * prefab instance.
 */
using UnityEngine;

public class UIUnitTestWWW : UIUnitTestBase
{
	public override void OnGUILayout()
	{
		GUILayoutOption[] load = {
			GUILayout.Width (200), 
			GUILayout.Height(100), 
		};
		if( GUILayout.Button("Load", load))
		{
			// A new loader is created on each press, so repeated presses run separate requests.
			WwwTextLoader loader = IWwwLoaderBase<WwwTextLoader, string>.Create();
			// The method group resolves to the string overload because this loader's finish event
			// carries text.
			loader.OnLoadedFinish += OnLoadedFinish;
			loader.Setup.BaseUrl = "http://assets.server.example/";
			loader.Setup.Post.Add("a", "b");
			loader.Load();
		}
		if( GUILayout.Button("WwwTexture", load))
		{
			WwwTextureLoader loader = IWwwLoaderBase<WwwTextureLoader, Texture2D>.Create();
			loader.Setup.BaseUrl = "http://192.168.200.173:8000/memberphotos/1007_l.jpg";
			// This resolves to the Texture2D overload.
			loader.OnLoadedFinish += OnLoadedFinish;
			loader.Load();
		}
		if( GUILayout.Button("LoadLoacalServer", load))
		{
			WwwTextLoader loader = IWwwLoaderBase<WwwTextLoader, string>.Create();
			loader.OnLoadedFinish += OnLoadedFinish;
			loader.Setup.BaseUrl = "http://127.0.0.1:8080/ddd/aaa/bbb.html";
			loader.Load();
		}

	}
	
	private void OnLoadedFinish(string text)
	{
		Debug.Log(text);
	}

	/// <summary>
	/// Each finished texture creates a new Child instance instead of reusing an earlier one.
	/// </summary>
	private void OnLoadedFinish(Texture2D texture)
	{
		GameObject child = Instantiate(Resources.Load("AssetBundle/Prefab/Child")) as GameObject;
		foreach(UITexture ut in child.GetComponentsInChildren<UITexture>())
		{
			ut.mainTexture = texture;
		}
	}
}
