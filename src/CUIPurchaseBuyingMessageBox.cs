/*
 * Purchase confirmation box that extends CUIMessageBox: once the attached PlayerMoney component
 * reports the player's balances, it writes a product-specific confirmation text and chooses the
 * currency icon. Its OK shows a waiting object and reports the result without closing, so the
 * caller closes the box with DestroyMessageBox.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PlayerMoney))]
public class CUIPurchaseBuyingMessageBox : CUIMessageBox
{
    public UIShopConfirmBoxParameter Parameter;
    /// <summary>
    /// Looked up through MessageBox on every access, so the child 5Star, and 6Star below, must
    /// exist.
    /// </summary>
    private GameObject star1
    {
        get 
        {
            return this.gameObject.transform.FindChild("MessageBox").transform.FindChild("5Star").gameObject;
        }
    }

    private GameObject star2
    {
        get
        {
            return this.gameObject.transform.FindChild("MessageBox").transform.FindChild("6Star").gameObject;
        }
    }

    private PlayerMoney money
    {
        get
        {
            return GetComponent<PlayerMoney>();
        }
    }

    public GameObject Waiting;
    static Dictionary<string, int> dq;

    /// <summary>
    /// This Awake hides the base one, so it calls it first to find the label and buttons;
    /// SetConfirmMessage is subscribed before Load so that even an immediate load result reaches
    /// it.
    /// </summary>
    void Awake()
    {
        base.Awake();

        money.OnLoadedFinish += SetConfirmMessage;
        money.Load();
    }

    public void DisableStar()
    {
        star1.SetActive(false);
        star2.SetActive(false);
    }

    /// <summary>
    /// Unlike the base, m_instance is kept and nothing is destroyed, so each further OK press sends
    /// the messages again until DestroyMessageBox runs.
    /// </summary>
    public override void OnOK()
    {
        if (m_instance != null)
        {
            Waiting.SetActive(true);
            if (CloseEventReceiver != null)
            {
                CloseEventReceiver.SendMessage(CallWhenClose, SendMessageOptions.DontRequireReceiver);
            }

            if (ResultEventReceiver != null)
            {
                ResultPacket packet;
                packet.m_id = IDOK;
                packet.m_objData = m_objData;
                ResultEventReceiver.SendMessage(CallWhenResult, packet, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Reads Parameter, which CUIManager.UIShopConfirmBox assigns after opening the box. The
    /// balance, ProductPrice and ProductName go in as format arguments 0, 1 and 2. For a song with
    /// StartPrice "0", the icons become prepaid_word_yuan and uCoin is argument 0; any other
    /// StartPrice uses the star icon and startPoint.
    /// </summary>
    void SetConfirmMessage(string startPoint, string uCoin)
    {
        switch (Parameter.Attacher.ProductType)
        {
            case "free":
                Message = Daemon<CommonData>.Instance.UIContent(200002);
                star1.SetActive(false);
                star2.SetActive(false);
                break;
            case "song":
                if (Parameter.Attacher.StartPrice != "0")
                {
                    star1.GetComponent<UISprite>().spriteName = "star";
                    star2.GetComponent<UISprite>().spriteName = "star";
                    this.Message = string.Format(Daemon<CommonData>.Instance.UIContent(200004), startPoint, Parameter.Attacher.ProductPrice, Parameter.Attacher.ProductName);
                }
                else
                {
                    star1.GetComponent<UISprite>().spriteName = "prepaid_word_yuan";
                    star2.GetComponent<UISprite>().spriteName = "prepaid_word_yuan";
                    this.Message = string.Format(Daemon<CommonData>.Instance.UIContent(200004), uCoin, Parameter.Attacher.ProductPrice, Parameter.Attacher.ProductName);
                }
                break;
            case "story":
                if (Parameter.Attacher.StartPrice != "0")
                { 
                    star1.GetComponent<UISprite>().spriteName = "star";
                    star2.GetComponent<UISprite>().spriteName = "star";
                    this.Message = string.Format(Daemon<CommonData>.Instance.UIContent(200003), startPoint, Parameter.Attacher.ProductPrice, Parameter.Attacher.ProductName);
                }
                else
                {
                    star1.GetComponent<UISprite>().spriteName = "prepaid_word_yuan";
                    star2.GetComponent<UISprite>().spriteName = "prepaid_word_yuan";
                    this.Message = string.Format(Daemon<CommonData>.Instance.UIContent(200003), uCoin, Parameter.Attacher.ProductPrice, Parameter.Attacher.ProductName);
                }
                break;
            // Unknown product types leave the icons as they were.
            default:
                this.Message = "unkonow";
                break;
        }
    }

    public void DestroyMessageBox()
    {
        Destroy(m_instance);
        m_instance = null;
    }
}
