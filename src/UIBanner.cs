/*
 * Downloads the banner image from the server banner URL through a memory-cached loader, shows it
 * in the child texture and hides the loading sprite.
 */
using UnityEngine;

public class UIBanner : MonoBehaviour {
	void Start () {
		var loader = WwwTextureLoader.Create();
		loader.Setup.BaseUrl = ServerDefine.BannerUrl;
		loader.Setup.IsUsedMemoryCache = true;
		loader.OnLoadedFinish += OnBannerLoadedSuccess;
		loader.Load();
	}

	void OnBannerLoadedSuccess(Texture2D image){
		// The download can finish after this component is destroyed, and Unity's overloaded null
		// check catches that case.
		if (this == null)return;

		image.filterMode = FilterMode.Bilinear;
		image.wrapMode = TextureWrapMode.Clamp;
		// 更新图片
		UITexture texture = GetComponentInChildren<UITexture>();
		if (texture == null)return;
		texture.mainTexture = image;
		// 隐藏下载标尺
		UISprite spriteLoader = GetComponentInChildren<UISprite>();
		if (spriteLoader == null) return;
		spriteLoader.gameObject.SetActive(false);

	}
}
