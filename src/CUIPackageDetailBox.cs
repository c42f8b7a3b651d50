/*
 * Shows a package's detail pictures as a swipeable strip that snaps to pages, with one indicator
 * dot per picture, the price and a price-type icon. Init fills everything from the parameter,
 * starts one image load per picture and hooks TweenDrag to the drag panel. TweenDrag keeps
 * PageIndex and the scroll bar on multiples of CellWidth and lights the matching dot. OnOKTweenEnd
 * and OnXClick shrink the window first. OnOK then sends CallWhenResult and destroys m_instance,
 * while OnClose destroys this object.
 */
using System.Collections;
using UnityEngine;

public class CUIPackageDetailBox : MonoBehaviour
{
  private UIShopConfirmBoxParameter parameter;
  public UIScrollBar ScrollBar;
  public GameObject Window;
  public UIGrid List;
  public UIGrid PointList;
  public UILabel Price;
  public UIDraggablePanel DraggablePanel;
  public GameObject ResultEventReceiver;
  public string CallWhenResult;
  private GameObject m_parent;
  protected GameObject m_instance;
  /// <summary>
  /// Scroll-bar distance between neighbouring pages, set in Init from the picture count.
  /// </summary>
  private float CellWidth;
  private bool NeedReposition = false;
  private int PageIndex = 0;
  /// <summary>
  /// Looked up by path on every access, so the child must exist whenever Init runs.
  /// </summary>
  private GameObject star
  {
    get
    {
      return transform.FindChild("Window/4Star/Star").gameObject;
    }
  }

  public void Init(GameObject parent, GameObject instance, UIShopConfirmBoxParameter param)
  {
    parameter = param;
    m_parent = parent;
    m_instance = instance;

    // Only a StartPrice of exactly "0" picks the other sprite.
    if (parameter.Attacher.StartPrice != "0")
      star.GetComponent<UISprite>().spriteName = "star";
    else
      star.GetComponent<UISprite>().spriteName = "prepaid_word_yuan";
    Price.text = parameter.Attacher.ProductPrice;
    string[] InfoPics = parameter.Attacher.InfoPic.Split(',');
    int InfoPicTotal = InfoPics.Length;
    // The scroll value runs from 0 to 1 across the n-1 gaps between n pages. For example, 4
    // pictures give 1/3, so page 2 sits at 0.667.
    CellWidth = 1f / (InfoPicTotal - 1);
    AddPont(InfoPicTotal);
    GameObject go = (GameObject)Resources.Load("AssetBundle/Prefab/PackageDetailPic");
    if (go)
    {
      int i = 0;
      foreach (string p in InfoPics)
      {
        GameObject item = Instantiate(go) as GameObject;
        if (item)
        {
          item.name = i + "_" + p;
          item.transform.parent = List.transform;
          item.transform.localScale = Vector3.one;
          item.transform.localPosition = Vector3.zero;
          i++;
          // Loads run concurrently, so the Reposition below lays out the items before their images
          // arrive.
          StartCoroutine(LoadPackageDetailPic(p, item));
        }
      }
      List.Reposition();
    }

    // Assigned last, so snapping only starts once CellWidth and the dots exist.
    DraggablePanel.onDragFinished = TweenDrag;
  }
  private void TweenDrag()
  {
    // Distance from the current page's position. With CellWidth 1/3, PageIndex 1 and scroll 0.40
    // this is 0.067, which moves to page 2 and tweens to 0.667. Drags that end within 0.01 either
    // way snap back to the current page.
    float offsetValue = ScrollBar.scrollValue - CellWidth * PageIndex;
    if (offsetValue > 0.01f)
    {
      PageIndex++;
      TweenScrollValue.Begin(ScrollBar.gameObject, 0.2f, CellWidth * PageIndex);
    }
    else if (offsetValue >= 0f && offsetValue <= 0.01f)
    {
      TweenScrollValue.Begin(ScrollBar.gameObject, 0.2f, CellWidth * PageIndex);
    }
    else if (offsetValue < -0.01f)
    {
      PageIndex--;
      TweenScrollValue.Begin(ScrollBar.gameObject, 0.2f, CellWidth * PageIndex);
    }
    else if (offsetValue < 0f && offsetValue >= -0.01f)
    {
      TweenScrollValue.Begin(ScrollBar.gameObject, 0.2f, CellWidth * PageIndex);
    }
    PointPosition(PageIndex);
    NeedReposition = false;
  }

  public IEnumerator  LoadPackageDetailPic(string ImageURL, GameObject Item)
  {
    yield return StartCoroutine(LobbyMenuItemIconLoader.Instance.Load(ImageURL,Item, 1));
  }
  void AddPont(int amount)
  {
    GameObject go = (GameObject)Resources.Load("AssetBundle/Prefab/Point");
    if (go)
    {
      for (int i = 0; i < amount; i++)
      {
        GameObject item = Instantiate(go) as GameObject;
        item.name = i + "_" + "Point";
        item.transform.parent = PointList.transform;
        item.transform.localScale = new Vector3(20f, 20f, 0f);
        item.transform.localPosition = Vector3.zero;
      }
      // For example, 5 dots shift the grid to x = -50.
      PointList.transform.localPosition = new Vector3(-12.5f * (amount - 1), PointList.transform.localPosition.y, PointList.transform.localPosition.z);
      PointPosition(0);
    }
  }

  void PointPosition(int p)
  {
    for (int i = 0; i < PointList.transform.childCount; i++)
    {
      GameObject item = PointList.transform.GetChild(i).gameObject;
      UISprite Sprite = item.GetComponent<UISprite>();
      // Matches the names AddPont gives, "<index>_Point", so renaming the dots there breaks the
      // highlighting.
      if (item.name == p + "_Point")
        Sprite.spriteName = "Page_1";
      else
        Sprite.spriteName = "Page_0";
    }
  }

  void OnOKTweenEnd()
  {
    GameObject window = gameObject.transform.FindChild("Window").gameObject;
    TweenScale.Begin(window, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
    window.GetComponent<TweenScale>().onFinished = delegate
    {
      OnOK();
    };
  }

  public void OnOK()
  {
    // Guarded and cleared, so a second OnOK does nothing.
    if (m_instance != null)
    {
      if (ResultEventReceiver != null)
      {
        ResultEventReceiver.SendMessage(CallWhenResult);
      }
      Destroy(m_instance);
      m_instance = null;
    }
  }

  void OnXClick()
  {
    TweenScale.Begin(transform.FindChild("Window").gameObject, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
    // The hook is set on the Window field, so that field must be the same object the tween above
    // started on.
    Window.GetComponent<TweenScale>().onFinished = delegate
    {
      OnClose();
    };
  }
  public void OnClose()
  {
    Destroy(gameObject);
  }
}
