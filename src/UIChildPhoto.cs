using UnityEngine;

public class UIChildPhoto : MonoBehaviour
{
    public string Sex;
    public string Url;

    void Start()
    {
        Initial();
        QueryChildPhoto();
    }

    protected virtual void Initial()
    {
        // Only "F" selects the girl texture; any other value, including null or empty, shows the
        // boy texture.
        if (Sex == "F")
        {
            UIGirlChildPhoto girl = GetComponentInChildren<UIGirlChildPhoto>();
            girl.gameObject.GetComponent<UITexture>().enabled = true;

            UIBoyChildPhoto boy = GetComponentInChildren<UIBoyChildPhoto>();
            boy.gameObject.GetComponent<UITexture>().enabled = false;
        }
        else
        {
            UIGirlChildPhoto girl = GetComponentInChildren<UIGirlChildPhoto>();
            girl.gameObject.GetComponent<UITexture>().enabled = false;

            UIBoyChildPhoto boy = GetComponentInChildren<UIBoyChildPhoto>();
            boy.gameObject.GetComponent<UITexture>().enabled = true;
        }
    }

    private UITexture SexPhoto()
    {
        if (Sex == "F")
        {
            UIGirlChildPhoto girl = GetComponentInChildren<UIGirlChildPhoto>();
            return girl.gameObject.GetComponent<UITexture>();
        }
        else
        {
            UIBoyChildPhoto boy = GetComponentInChildren<UIBoyChildPhoto>();
            return boy.gameObject.GetComponent<UITexture>();
        }
    }

    private void OnChildPhotoLoadedSuccess(Texture2D image)
    {
        // The download can finish after this component was destroyed, so the Unity null check
        // stops work on a dead object.
        if (this == null) { return; }
        UITexture texture = SexPhoto();
        if (texture == null) { return; }

        // The downloaded image becomes _MainTex while _AlphaTex is copied from the current
        // material, so the photo is clipped to the existing mask.
        Material mat = new Material(Shader.Find("Custom/Custom - MaskClipShader (AlphaClip)"));
        mat.SetTexture("_MainTex", image);
        mat.SetTexture("_AlphaTex", texture.material.GetTexture("_AlphaTex"));
        texture.material = mat;
    }

    private void QueryChildPhoto()
    {
        if (Url.StartsWith("http://"))
        {
            WwwTextureLoader loader = WwwTextureLoader.Create();
            loader.Setup.BaseUrl = Url;
            // Cached textures are reused across cards until the flows clear
            // WwwLoaderMemoryCache<Texture2D>.
            loader.Setup.IsUsedMemoryCache = true;
            loader.OnLoadedFinish += OnChildPhotoLoadedSuccess;
            loader.Load();
        }
    }
}
