/*
 * A lazily created singleton overlay for the making steps, holding per-step hand pointers, a
 * sliding guide tip and a sliding praise banner with a touch blocker. Instance loads the MakeTip
 * prefab from Resources and parents it under the object named "MakeGameRoot" when no instance
 * exists. Awake records each instance, and OnDestroy or Purge clears it. The tip and banner images
 * load by ID from Resources and slide in with their TweenPosition. OnTipGOMoveEnd and
 * OnInspaireMoveEnd start the slide back after one second, but only while the matching flag is
 * set.
 */
using UnityEngine;
using System.Collections;
using Assets.Plugins.Common;
/// <summary>
/// 1显示手势教程2显示提示修图教程3……
/// </summary>
public class MakeTip : MonoBehaviour
{
    public GameObject blockTouchGO;

    public GameObject handGO;
    public GameObject handGO1;
    public GameObject handGO2;
    public GameObject handGO3;
    public GameObject handGO4;
    public GameObject handGO5;
    public GameObject handGO6;
    public GameObject handGO7;

    public GameObject tipGO;
    public UI2DSprite tipUIS;

    public GameObject inspaireGO;
    public UI2DSprite inspaireUIS;

    /// <summary>
    /// Set in Awake and in Create, and cleared in OnDestroy and Purge.
    /// </summary>
    private static MakeTip mInst = null;

    private bool istiping = false;
    private bool isinspaireing = false;
    public static MakeTip Instance
    {
        get
        {
            if (mInst == null)
            {
                // Create needs an object named MakeGameRoot in the scene to parent the new tip
                // under.
                Create();
            }
            return mInst;
        }
    }

    public void Init()
    {
    }
    static void Create()
    {
        //instantiate the window prefab
        GameObject prefab = Resources.Load("Prefabs/Make/MakeTip", typeof(GameObject)) as GameObject;
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.name = "MakeTip";
        mInst = go.GetComponent<MakeTip>();
        //Now just set the parent of the newly created object as the root you got before
        GameObject ttRoot = GameObject.Find("MakeGameRoot");
        //Now set the parent of your object
        go.transform.parent = ttRoot.transform;
        //t change the scale and position(adjust them to your needs)
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        //--custome init
        UIPanel nguiPanel = go.GetComponent<UIPanel>();
        // A depth of 90 draws the tip panel above NGUI panels with a lower depth.
        nguiPanel.depth = 90;
    }
    public void Load()
    {
    }

    public static void Purge()
    {
        if (mInst != null)
        {
            Destroy(mInst.gameObject);
            // The reference is cleared at once because Destroy takes effect at the end of the
            // frame, so calling Instance later in the same frame creates a new tip.
            mInst = null;
        }
    }
    void Awake()
    {
        mInst = this;
    }

    // Use this for initialization
    void Start()
    {
        blockTouchGO.SetActive(false);

        handGO.SetActive(false);
        // A hint shown in the frame the tip was made, before this Start, stays up.
        if (!isinspaireing)
            inspaireGO.SetActive(false);

        UIEventListener.Get(blockTouchGO).onClick += OnBlockTouchGoTouched;

    }

    /// <summary>
    /// Clears mInst, so the next Instance makes a new tip.
    /// </summary>
    void OnDestroy()
    {
        mInst = null;
    }
    /// <summary>
    /// Raises the text BG move end event.
    /// </summary>
    public void OnTipGOMoveEnd()
    {
        if (istiping)
        {
            // The flag is cleared before the reverse slide plays, so when that slide ends and
            // calls this method again, no second slide-out starts.
            StartCoroutine("Delay2MissTip");
        }
    }
    public void OnInspaireMoveEnd()
    {
        if (isinspaireing)
        {
            StartCoroutine("Delay2MissInspaire");
        }
    }
    IEnumerator Delay2MissTip()
    {
        yield return new WaitForSeconds(1f);
        TweenPosition tp = tipGO.GetComponent<TweenPosition>();
        istiping = false;
        tp.PlayReverse();
    }
    IEnumerator Delay2MissInspaire()
    {
        yield return new WaitForSeconds(1f);
        // Hiding the banner also hides the touch blocker and the first hand pointer.
        blockTouchGO.SetActive(false);
        handGO.SetActive(false);
        TweenPosition ta = inspaireGO.GetComponent<TweenPosition>();
        isinspaireing = false;
        ta.PlayReverse();
    }
    //--事件处理
    void OnBlockTouchGoTouched(GameObject obj)
    {
        // Tapping the blocker hides it along with the first hand pointer.
        blockTouchGO.SetActive(false);
        handGO.SetActive(false);
    }


    public void ShowOp1HandTip()
    {     
        handGO.SetActive(true);
    }
    public void ShowOp1_1HandTip()
    {
        handGO1.SetActive(true);
    }
    /// <summary>
    /// Hides all eight hand pointers, not only the step-1 pointer; the step controllers call it to
    /// clear earlier hints.
    /// </summary>
    public void HideenOp1HandTip()
    {
        handGO.SetActive(false);
        handGO1.SetActive(false);
        handGO2.SetActive(false);
        handGO3.SetActive(false);
        handGO4.SetActive(false);
        handGO5.SetActive(false);
        handGO6.SetActive(false);
        handGO7.SetActive(false);
    }
    public void ShowOp2HandTip()
    {
        handGO2.SetActive(true);
    }
    public void ShowOp3HandTip()
    {
        handGO3.SetActive(true);
    }
    public void ShowOp4HandTip()
    {
        handGO4.SetActive(true);
    }
    public void ShowOp5HandTip()
    {
        handGO5.SetActive(true);
    }
    public void ShowOp6HandTip()
    {
        handGO6.SetActive(true);
    }
    public void ShowOp7HandTip()
    {
        handGO7.SetActive(true);
    }
    public void ShowTipWithTipID(string tid)
    {
        // Tip images load from Resources at "Make/Tips/" plus the ID; an ID with no matching
        // sprite gives a null sprite.
        Sprite tex = Resources.Load("Make/Tips/" + tid, typeof(Sprite)) as Sprite;
        tipUIS.sprite2D = tex;
        tipUIS.MakePixelPerfect();
        //move
        TweenPosition tp = tipGO.GetComponent<TweenPosition>();
        istiping = true;
        tp.PlayForward();
    }
    public void ShowInspaireWithIID(string tid)
    {
        Sprite tex = Resources.Load("Make/Tips/" + tid, typeof(Sprite)) as Sprite;
        inspaireUIS.sprite2D = tex;
        inspaireUIS.MakePixelPerfect();
        // The banner object is activated here because Start deactivates it.
        inspaireGO.SetActive(true);
        TweenPosition ta = inspaireGO.GetComponent<TweenPosition>();
        isinspaireing = true;
        ta.PlayForward();
    }
}
