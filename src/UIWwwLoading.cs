/*
 * Implements the UILoadingModal Show and Hide by turning one shared loading panel on and off. The
 * panel is instantiated from Resources by the first instance to wake.
 */
using UnityEngine;

public class UIWwwLoading : UILoadingModal
{
    public string Message;
    // Static reference
    static GameObject mUI = null;

	private void Awake()
	{
        // mUI is static, so only the first instance creates the panel and places it beside itself,
        // and later instances reuse it.
        if (mUI == null)
        {
            mUI = Instantiate(Resources.Load("WWW/UIWwwLoading")) as GameObject;
            mUI.transform.parent = transform.parent;
            mUI.transform.localPosition = new Vector3(0, 0, -200);
            mUI.transform.localScale = new Vector3(1, 1, 1);

            // The panel starts hidden until Show is called.
            mUI.SetActive(false);
        }
    }

    public override void Show()
    {
        if (Message == null)
        {
            // A null Message falls back to UI text 400001 and then keeps that value for later
            // calls.
            Message = Daemon<CommonData>.Instance.UIContent(400001);
        }

        mUI.SetActive(true);
        mUI.transform.Find("Label").GetComponent<UILabel>().text = Message;
    }

    public override void Hide()
    {
        mUI.SetActive(false);
    }
}
