/*
 * Runs the liner-and-fill step, in which four pan slots each get a liner and then batter. Start
 * points every slot's callbacks at shared handlers that tell the slots apart by their slot ID, and
 * InitOP hides the bowl and fills a scrolling grid with liner icons. Eight flags track each slot's
 * progress. Once all four liners are in, the picker is destroyed and the pan slides into place.
 * OnPanMoveEnd then stores the liner IDs in GameDataService and shows the bowl. Each batter drop
 * shrinks the bowl's batter, and filling all four slots tells MakeGameRoot the step is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.Common;
using UnityEngine.Advertisements;

public class MakeOP2Controller : MonoBehaviour
{
    //op1 pan
    public GameObject panGO;
    //op1 bowl
    public GameObject op1BowlGO;
    //op1 matter
    public UI2DSprite op1MainBatterUIS;
    //4 slots for liners
    public MakeLinerSlot slot1;
    public MakeLinerSlot slot2;
    public MakeLinerSlot slot3;
    public MakeLinerSlot slot4;
    public MakeUIVC makeUIVC;
    public GameObject linersSelGO;
    public Object linerIconPrefab;
    public GameObject linerIconGrid;
    public UIScrollView linerIconScroller;

    private MakeGameRoot _mmakeGameRoot;
    /// <summary>
    /// Finds MakeGameRoot on the grandparent transform and caches it; while nothing is found, the
    /// lookup is repeated on every access.
    /// </summary>
    public MakeGameRoot makeGameRoot
    {
        get
        {
            if (_mmakeGameRoot == null)
            {
                _mmakeGameRoot = this.transform.parent.parent.GetComponent<MakeGameRoot>();
            }
            return _mmakeGameRoot;
        }
    }

    /// <summary>
    /// The liner chosen for each slot. A later drop on the same slot overwrites it, and the values
    /// reach the shared make data only after all four slots have liners.
    /// </summary>
    public string slot1LinerID;
    public string slot2LinerID;
    public string slot3LinerID;
    public string slot4LinerID;

    /// <summary>
    /// Each flag is set when its slot gets a liner or batter and is never cleared in this class.
    /// </summary>
    private bool slot1IsFullLiner = false;
    private bool slot2IsFullLiner = false;
    private bool slot3IsFullLiner = false;
    private bool slot4IsFullLiner = false;

    private bool slot1IsFullBatter = false;
    private bool slot2IsFullBatter = false;
    private bool slot3IsFullBatter = false;
    private bool slot4IsFullBatter = false;
    // Use this for initialization
    void Start()
    {
        //init unity ads
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        // All four slots share one handler per event; the handlers tell the slots apart by the
        // slot ID string that each slot passes in.
        slot1.onDropedLiner = OnSlotDropedLiner;
        slot2.onDropedLiner = OnSlotDropedLiner;
        slot3.onDropedLiner = OnSlotDropedLiner;
        slot4.onDropedLiner = OnSlotDropedLiner;

        slot1.onDropedBatter = OnSlotDropedBatter;
        slot2.onDropedBatter = OnSlotDropedBatter;
        slot3.onDropedBatter = OnSlotDropedBatter;
        slot4.onDropedBatter = OnSlotDropedBatter;

        // Replaces any value set in the inspector with the shared MakeUIVC instance.
        makeUIVC = MakeUIVC._instance;

        InitOP();
        MakeTip.Instance.ShowOp2HandTip();
    }
    private void InitOP()
    {
        op1BowlGO.SetActive(false);
        // Frame 3 is the finished batter from the mixing step.
        op1MainBatterUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(3);
        //init canvas
        StartCoroutine(InitLinerIconGrid());
        StartCoroutine(Delay2Guid());

    }
    IEnumerator Delay2Guid()
    {
        yield return new WaitForSeconds(1f);
        MakeTip.Instance.ShowTipWithTipID("guide2");
        yield return null;
    }
    IEnumerator InitLinerIconGrid()
    {
        // Waits a frame before clearing the grid and again before refilling it, because Destroy
        // only removes objects at the end of the frame. The last wait lets the new icons exist
        // before the grid lays them out.
        yield return null;
        Transform gridT = linerIconGrid.transform;
        for (int i = 0; i < gridT.childCount; i++)
        {
            Transform lt = gridT.GetChild(i);
            Destroy(lt.gameObject);
        }
        yield return null;
        // Builds 47 icons, each named and given the ID "1" to "47". The first six are unlocked and
        // icons 7 and up start locked. The x offset of 214 per index is set before
        // UIGrid.Reposition lays the icons out.
        for (int i = 1; i <= 47; i++)
        {
            GameObject go = Instantiate(linerIconPrefab) as GameObject;
            go.transform.parent = gridT;
            go.name = i.ToString();
            go.transform.localPosition = new Vector3(214 * i, 0, 0);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            MakeIconLiner ml = go.GetComponent<MakeIconLiner>();
            ml.SetLinerID(i.ToString());
            if (i > 6)
            {
                ml.SetIsLock(true);
            }
            else
            {
                ml.SetIsLock(false);
            }
        }
        yield return null;
        UIGrid gg = linerIconGrid.GetComponent<UIGrid>();
        gg.Reposition();
        linerIconScroller.ResetPosition();
    }
    private void OnLockLinerClicked()
    {
    }
    private void OnSlotDropedLiner(string linerID, string slotID)
    {
        MakeTip.Instance.HideenOp1HandTip();
        // Matching is by suffix, so any slot ID ending in "slotN" fills slot N.
        if (slotID.EndsWith("slot1"))
        {
            slot1LinerID = linerID;
            slot1IsFullLiner = true;
        }
        if (slotID.EndsWith("slot2"))
        {
            slot2LinerID = linerID;
            slot2IsFullLiner = true;
        }
        if (slotID.EndsWith("slot3"))
        {
            slot3LinerID = linerID;
            slot3IsFullLiner = true;
        }
        if (slotID.EndsWith("slot4"))
        {
            slot4LinerID = linerID;
            slot4IsFullLiner = true;
        }
        // Checked after every liner drop; the pan moves when all four liner flags are set.
        CheckPanLinersIsFull();
        SoundService.Instance.PlaySoundSimple("select_item");
    }
    private void OnSlotDropedBatter(string slotID)
    {
        MakeTip.Instance.HideenOp1HandTip();
        SoundService.Instance.PlaySoundSimple("select_item");
        if (slotID.EndsWith("slot1"))
        {
            slot1IsFullBatter = true;
        }
        if (slotID.EndsWith("slot2"))
        {
            slot2IsFullBatter = true;
        }
        if (slotID.EndsWith("slot3"))
        {
            slot3IsFullBatter = true;
        }
        if (slotID.EndsWith("slot4"))
        {
            slot4IsFullBatter = true;
        }

        // Each batter drop shrinks the bowl's batter by 0.1 on every axis; starting from scale 1,
        // four drops leave 0.6.
        Vector3 oldScale = op1MainBatterUIS.transform.localScale;
        op1MainBatterUIS.transform.localScale = oldScale - new Vector3(0.1f, 0.1f, 0.1f);

        CheckPanLinersBatterIsFull();
    }
    private void CheckPanLinersIsFull()
    {
        if (slot1IsFullLiner && slot2IsFullLiner && slot3IsFullLiner && slot4IsFullLiner)
        {
            // The liner picker is deactivated and destroyed, which removes its icons from the
            // scene.
            linersSelGO.SetActive(false);
            Destroy(linersSelGO);
            MakeTip.Instance.ShowInspaireWithIID("hint13");
            Hashtable ha = new Hashtable();
            // Slides the pan in local space to (282, -10) over 0.25 s after a 0.5 s delay, then
            // iTween calls OnPanMoveEnd by name on this object.
            ha["position"] = new Vector3(282f, -10f, 0f);
            ha["delay"] = 0.5f;
            ha["time"] = 0.25f;
            ha["oncomplete"] = "OnPanMoveEnd";
            ha["oncompletetarget"] = this.gameObject;
            ha["islocal"] = true;
            iTween.MoveTo(panGO, ha);
        }
    }
    void OnPanMoveEnd()
    {
        op1BowlGO.SetActive(true);
        // Copies the four liner IDs into the shared make data only once all four have been chosen.
        GameDataService.GetInstance().makeData.slot1LinerID = slot1LinerID;
        GameDataService.GetInstance().makeData.slot2LinerID = slot2LinerID;
        GameDataService.GetInstance().makeData.slot3LinerID = slot3LinerID;
        GameDataService.GetInstance().makeData.slot4LinerID = slot4LinerID;
        MakeTip.Instance.ShowTipWithTipID("guide3");
        MakeTip.Instance.ShowOp3HandTip();
    }
    private void CheckPanLinersBatterIsFull()
    {
        if (slot1IsFullBatter && slot2IsFullBatter && slot3IsFullBatter && slot4IsFullBatter)
        {
            // The step ends only when all four slots hold batter.
            makeGameRoot.OnOpDone();
        }
    }
}
