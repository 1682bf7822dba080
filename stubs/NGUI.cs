// Stand-in for NGUI, the Unity UI plug-in: the widgets and events the game calls. Widgets keep their
// state, touches arrive through UICamera.Notify, tweens play over frames; nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UISprite : UIWidget
{
    public string spriteName;

    /// <summary>The widget's rectangle, placed relative to relativeParent.</summary>
    public Bounds CalculateBounds(Transform relativeParent)
    {
        return new Bounds(transform.position - relativeParent.position, new Vector3(width, height, 0));
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;

    /// <summary>Blank placeholder sprites have no size to take.</summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIRoot : MonoBehaviour
{
    public float pixelSizeAdjustment = 1f;

    /// <summary>Screen pixels to UI units, by the UIRoot above the object.</summary>
    public static float GetPixelSizeAdjustment(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIRoot root = t.GetComponent<UIRoot>();
            if (root != null) return root.pixelSizeAdjustment;
        }
        return 1f;
    }
}

public class UICamera : MonoBehaviour
{
    public static int currentTouchID = -1;

    /// <summary>The object under the touch when a drag is released.</summary>
    public static GameObject hoveredObject;

    /// <summary>
    /// A touch event (OnClick, OnPress, OnDragStart, OnDrag, OnDragEnd, OnDrop, ...) reaching go, as
    /// a touch does: only an active object whose collider, if it has one, is enabled.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj = null)
    {
        if (go == null || !go.activeInHierarchy) return;
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled) return;
        go.SendMessage(funcName, obj);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>Follows the drag while enabled; on release reports the surface it was dropped on.</summary>
public class UIDragDropItem : MonoBehaviour
{
    protected Transform mTrans;
    private bool mDragging;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    void OnDragStart()
    {
        mDragging = enabled;
    }

    void OnDrag(Vector2 delta)
    {
        if (mDragging) mTrans.localPosition += (Vector3)delta * UIRoot.GetPixelSizeAdjustment(gameObject);
    }

    void OnDragEnd()
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
    }
}

/// <summary>Nothing scrolls in this stand-in.</summary>
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    /// <summary>Lays the children out in cells, left to right, maxPerLine to a row (0: one row).</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            transform.GetChild(i).localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0);
        }
    }
}

/// <summary>
/// Plays from its start to its end over duration seconds while enabled, forwards or back, then
/// disables itself and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    private float mFactor;
    private int mDirection = 1;

    void Update()
    {
        mFactor = Math.Clamp(mFactor + mDirection * Time.deltaTime / duration, 0f, 1f);
        Sample(mFactor);
        if (mFactor != (mDirection > 0 ? 1f : 0f)) return;
        enabled = false;
        if (eventReceiver != null) eventReceiver.SendMessage(callWhenFinished);
    }

    public void PlayForward()
    {
        mDirection = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        Sample(mFactor);
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f, value = 1f;

    protected override void Sample(float factor) { value = from + (to - from) * factor; }
}

/// <summary>Rotation is not applied in this stand-in; the tween only keeps time.</summary>
public class TweenRotation : UITweener
{
    protected override void Sample(float factor)
    {
    }
}

/// <summary>Frames are not drawn in this stand-in.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public void ResetToBeginning()
    {
    }
}
