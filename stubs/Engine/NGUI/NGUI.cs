// Stand-in for the NGUI 2.x plug-in: widgets hold their values (a label's new text is printed), UIGrid lays
// children out, UIButtonMessage sends its function on a click, tweens run on the simulated clock and then
// call onFinished and eventReceiver.callWhenFinished, and UICamera turns the host's taps into
// OnPress/OnClick messages.
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// Does nothing in this stub; NGUI's MakePixelPerfect snaps the widget's position, and for
    /// sprites and labels its scale, to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public UIFont font;
    public string text
    {
        get { return mText; }
        set
        {
            value = value ?? "";
            if (value == mText) return;
            mText = value;
            if (Engine.IsLive(gameObject)) Engine.Print("label", Engine.PathOf(gameObject) + ": " + value);
        }
    }
}

public class UISprite : UIWidget { public string spriteName; }

public class UITexture : UIWidget
{
    public Material material;
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get { return mTexture ?? material?.mainTexture; } set { mTexture = value; } }
}

public class UIStretch : MonoBehaviour { public Vector2 initialSize = Vector2.one; }

public static class NGUITools
{
    public static GameObject GetRoot(GameObject go) { return go.transform.root.gameObject; }
}

public class UIScrollBar : MonoBehaviour
{
    public float barSize = 1;
    [SerializeField] float mValue;
    public float scrollValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();
    /// <summary>
    /// Never invoked in this stub, since no panel is dragged; NGUI calls it when a drag on the
    /// panel ends.
    /// </summary>
    public OnDragFinished onDragFinished;
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    /// <summary>
    /// Only holds the side here; NGUI's UIAnchor moves the object to that side of the screen or its
    /// container as it updates.
    /// </summary>
    public Side side = Side.Center;
}

public class UIPanel : MonoBehaviour { }
/// <summary>Tints its tweenTarget on press and back on release (a TweenColor over 0.2 s).</summary>
public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.7f, 0.7f, 0.7f);
    void OnPress(bool down)
    {
        var t = UITweener.Begin<TweenColor>(tweenTarget ?? gameObject, 0.2f);
        t.from = down ? Color.white : pressed;
        t.to = down ? pressed : Color.white;
    }
}

public class UIButtonSound : MonoBehaviour
{
    public AudioClip audioClip;
    void OnClick() { if (audioClip != null) Engine.Print("audio", audioClip.name); }
}

/// <summary>Plays the sprite frames named namePrefix*; with no atlas here, a clip has a fixed eight frames.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
    public bool loop = true;
    float time;
    public bool isPlaying { get { return loop || time * framesPerSecond < 8; } }
    void Update() { time += Time.deltaTime; }
}

public class UIFont : MonoBehaviour { public int verticalSpacing; }

public class UIRoot : MonoBehaviour { public int manualHeight = 720; }

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200, cellHeight = 200;
    public bool repositionNow, sorted, hideInactive = true;

    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    /// <summary>Places the active children in rows (or columns) of maxPerLine cells, by name when sorted.</summary>
    public void Reposition()
    {
        var kids = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf);
        if (sorted) kids = kids.OrderBy(t => t.name, System.StringComparer.Ordinal);
        int x = 0, y = 0;
        foreach (var t in kids.ToList())
        {
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z)
                : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    /// <summary>
    /// The OnMouseOver, OnMouseOut and OnDoubleClick triggers never send here, since no hover or
    /// double-click arrives; NGUI sends them from OnHover and OnDoubleClick.
    /// </summary>
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnPress(bool down) { if (down ? trigger == Trigger.OnPress : trigger == Trigger.OnRelease) Send(); }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        var t = target ?? gameObject;
        if (includeChildren) t.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);
    public OnFinished onFinished;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float duration = 1, delay;
    float factor;
    bool forward = true;

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var t = go.GetComponent<T>() ?? go.AddComponent<T>();
        t.duration = duration;
        t.factor = 0;
        t.forward = true;
        t.enabled = true;
        return t;
    }

    public void Play(bool forward) { this.forward = forward; enabled = true; }
    public void Reset() { factor = forward ? 0 : 1; Sample(factor); }

    void Update()
    {
        factor += (forward ? 1 : -1) * Time.deltaTime / (duration <= 0 ? Time.deltaTime : duration);
        bool end = forward ? factor >= 1 : factor <= 0;
        factor = Mathf.Clamp01(factor);
        Sample(factor);
        if (!end) return;
        enabled = false;
        onFinished?.Invoke(this);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    /// <summary>
    /// Only a UIWidget on the object is tinted here; NGUI's TweenColor also tints a renderer's
    /// material or a light.
    /// </summary>
    protected override void Sample(float f) { var w = GetComponent<UIWidget>(); if (w != null) w.color = Color.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        return t;
    }
}

/// <summary>The UI event system: the host's tap on an object with an enabled collider sends it OnPress and OnClick.</summary>
public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static void Press(GameObject go)
    {
        hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
    }
    public static void Release(GameObject go)
    {
        if (go == null) return;
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (go.activeInHierarchy) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        hoveredObject = null;
    }
}
