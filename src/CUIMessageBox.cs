/*
 * Drives a modal message box built from an NGUI prefab: it finds the message label and the OK and
 * Cancel buttons among its children, shows the buttons picked by a bit mask and covers the screen
 * with a collider while open. Init must run before Start, since Start reads the button visibility
 * that Init sets. Each outcome first shrinks the box with a tween, then notifies the close
 * receiver by method name, sends the result receiver a ResultPacket with the outcome id and the
 * data given to Init, and destroys the instance once.
 */
using UnityEngine;


public class CUIMessageBox : MonoBehaviour
{
    /// <summary>
    /// Bit flags combined in Init's buttonKind, e.g. 3 = IDOK | IDCANCEL; IDCLOSE is only ever sent
    /// as a result id.
    /// </summary>
    public const int IDOK = 0x01;
    public const int IDCANCEL = 0x02;
    public const int IDCLOSE = 0x04;
    private string m_sOK = string.Empty;
    private string m_sCancel = string.Empty;
    private const int ModalColliderZOrder = -10;
    public delegate void CloseEventHandler();
    public CloseEventHandler closeEventHandler;
    public delegate void OKEventHandler();
    public OKEventHandler okEventHandler;
    /// <summary>
    /// Receiver and method name for the close notification, sent with no argument for every
    /// outcome.
    /// </summary>
    public GameObject CloseEventReceiver = null;
    public string CallWhenClose;
    /// <summary>
    /// Receiver and method name for the ResultPacket that carries the outcome id and m_objData.
    /// </summary>
    public GameObject ResultEventReceiver = null;
    public string CallWhenResult;
    private GameObject m_parent;
    /// <summary>
    /// Set by Init; the outcome handlers act only while it is non-null and null it after
    /// destroying, so a second click does nothing.
    /// </summary>
    protected GameObject m_instance;
    private BoxCollider m_modalCollider;
    private UILabel m_lblMessage;
    private GameObject m_goOK;
    private GameObject m_goCancel;
    protected object m_objData;
    private BoxCollider m_modalForceClickCollider;
    private GameObject m_goArrowSFX;

    public void Awake()
    {
        // The prefab must contain MessageBox with the children 2Message, 3OK and 4Cancel; a
        // missing one throws here.
        GameObject MessageBox = this.gameObject.transform.FindChild("MessageBox").gameObject;
        m_lblMessage = MessageBox.transform.FindChild("2Message").GetComponent<UILabel>();
        m_goOK = MessageBox.transform.FindChild("3OK").gameObject;
        m_goCancel = MessageBox.transform.FindChild("4Cancel").gameObject;
        m_modalCollider = null;
        m_objData = null;
    }

    public void Init(GameObject parent, GameObject instance, int buttonKind)
    {
        Init(parent, instance, string.Empty, string.Empty, buttonKind, null);
    }

    public void Init(GameObject parent, GameObject instance, int buttonKind, object objData)
    {
        Init(parent, instance, string.Empty, string.Empty, buttonKind, objData);
    }

    public void Init(GameObject parent, GameObject instance, string sOK, string sCancel, int buttonKind, object objData)
    {
        m_parent = parent;
        m_instance = instance;
        m_sOK = sOK;
        m_sCancel = sCancel;
        m_objData = objData;

        // Each flag is tested on its own: kind 1 shows only OK, 2 only Cancel, 0 hides both, and
        // other bits are ignored.
        if ((buttonKind & CUIMessageBox.IDOK) == CUIMessageBox.IDOK)
        {
            m_goOK.SetActive(true);
        }
        else
        {
            m_goOK.SetActive(false);
        }

        if ((buttonKind & CUIMessageBox.IDCANCEL) == CUIMessageBox.IDCANCEL)
        {
            m_goCancel.SetActive(true);
        }
        else
        {
            m_goCancel.SetActive(false);
        }
    }

    void Start()
    {
        CreateModalCollider();

        // With both buttons visible they are spread apart, OK at x = 100 and Cancel at x = -100; a
        // single button keeps its prefab position.
        if (m_goOK.activeSelf && m_goCancel.activeSelf)
        {
            m_goOK.transform.localPosition = new Vector3(100,-100,0);
            m_goCancel.transform.localPosition = new Vector3(-100, -100, 0);
        }
    }

    private void CreateModalCollider()
    {
        if (m_modalCollider == null)
        {
            m_modalCollider = gameObject.AddComponent<BoxCollider>();
            // Sized in screen pixels on the box's own object, so while the box exists, clicks over
            // that area hit it rather than widgets behind it.
            m_modalCollider.size = new Vector3(Screen.width, Screen.height, 1f);
            m_modalCollider.center = new Vector3(0, 0, 0);
        }
    }

    private void DestroyModalCollider()
    {
        if (m_modalCollider != null)
        {
            Destroy(m_modalCollider);
            m_modalCollider = null;
        }
    }

    /// <summary>
    /// Write-only; the value goes straight to the label found in Awake.
    /// </summary>
    public string Message
    {
        set
        {
            m_lblMessage.text = value;
        }
    }

    void OnCloseTweenEnd()
    {
        GameObject goMessageBoxBg = this.gameObject.transform.FindChild("MessageBox").gameObject;
        // Shrinks the MessageBox child to 0.001 scale over 0.3 seconds, and the outcome runs only
        // when the tween finishes.
        TweenScale.Begin(goMessageBoxBg, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
        // Assigning onFinished replaces any earlier callback, so the last outcome started is the
        // one that fires.
        goMessageBoxBg.GetComponent<TweenScale>().onFinished = delegate(UITweener tween)
        {
            OnClose();
        };
    }

    void OnOKTweenEnd()
    {
        GameObject goMessageBoxBg = this.gameObject.transform.FindChild("MessageBox").gameObject;
        TweenScale.Begin(goMessageBoxBg, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
        goMessageBoxBg.GetComponent<TweenScale>().onFinished = delegate(UITweener tween)
        {
            OnOK();
        };
    }

    void OnCancelTweenEnd()
    {
        GameObject goMessageBoxBg = this.gameObject.transform.FindChild("MessageBox").gameObject;
        TweenScale.Begin(goMessageBoxBg, 0.3f, new Vector3(0.001f, 0.001f, 0.001f));
        goMessageBoxBg.GetComponent<TweenScale>().onFinished = delegate(UITweener tween)
        {
            OnCancel();
        };
    }

    void OnClose()
    {
        if (m_instance != null)
        {
            // The close receiver is told before the result receiver, and both before the object is
            // destroyed.
            if (CloseEventReceiver != null)
            {
                CloseEventReceiver.SendMessage(CallWhenClose, SendMessageOptions.DontRequireReceiver);
            }

            if (ResultEventReceiver != null)
            {
                ResultPacket packet;
                packet.m_id = IDCLOSE;
                packet.m_objData = m_objData;
                // DontRequireReceiver keeps SendMessage silent when no method of that name exists.
                ResultEventReceiver.SendMessage(CallWhenResult, packet, SendMessageOptions.DontRequireReceiver);
            }

            Destroy(m_instance);
            m_instance = null;
        }
    }

    /// <summary>
    /// Virtual so a subclass can change what OK does, for example keeping the box open.
    /// </summary>
    public virtual void OnOK()
    {
        if (m_instance != null)
        {
            if (CloseEventReceiver != null )
            {
                CloseEventReceiver.SendMessage(CallWhenClose, SendMessageOptions.DontRequireReceiver);
            }

            if (ResultEventReceiver != null )
            {
                ResultPacket packet;
                packet.m_id = IDOK;
                packet.m_objData = m_objData;
                ResultEventReceiver.SendMessage(CallWhenResult, packet, SendMessageOptions.DontRequireReceiver);
            }

            Destroy(m_instance);
            m_instance = null;
        }
    }

    void OnCancel()
    {
        if (m_instance != null)
        {
            if (CloseEventReceiver != null)
            {
                CloseEventReceiver.SendMessage(CallWhenClose, SendMessageOptions.DontRequireReceiver);
            }

            if (ResultEventReceiver != null)
            {
                ResultPacket packet;
                packet.m_id = IDCANCEL;
                packet.m_objData = m_objData;
                ResultEventReceiver.SendMessage(CallWhenResult, packet, SendMessageOptions.DontRequireReceiver);
            }

            Destroy(m_instance);
            m_instance = null;
        }
    }

    void OnDestroy()
    {
        // Removes the screen collider added in Start.
        DestroyModalCollider();
    }

    #region Help
    private void CreateForceClickModalCollider(GameObject obj)
    {
        if (m_modalForceClickCollider == null)
        {
            m_modalForceClickCollider = obj.AddComponent<BoxCollider>();
            m_modalForceClickCollider.size = new Vector3(1366, 768f, 0);
            m_modalForceClickCollider.center = new Vector3(0, 0, ModalColliderZOrder);
        }
    }

    private void DestroyForceClickModalCollider()
    {
        if (m_modalForceClickCollider != null)
        {
            DestroyImmediate(m_modalForceClickCollider);
            m_modalForceClickCollider = null;
        }
    }
    #endregion // Help
}
