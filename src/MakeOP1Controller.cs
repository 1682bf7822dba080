/*
 * Runs the first making step: dragged ingredients appear in a bowl, and once the bowl is full the
 * batter is stirred until mixing ends and the game root is told the step is done. Start assigns
 * four MakeBowl callbacks, then InitMakeOP1 loads the chosen cupcake's sprites from
 * GameDataService and schedules the guide tips. Each handler reacts to one bowl event:
 * OnBowlDropedItem for each drop, OnBowlDropFull when the bowl is full, OnBowlMixProgress while
 * stirring, and OnBowlMixOver at the end. The ingredient objects, batter sprite and stir tool are
 * switched on here and are not switched off again in this class.
 */
using UnityEngine;
using System.Collections;
using Assets.Plugins.Common;
using UnityEngine.Advertisements;

public class MakeOP1Controller : MonoBehaviour
{
    //筛子
    public GameObject bowlGO;
    //勺子
    public GameObject toolstirGO;

    //粉色主料
	public UI2DSprite mainmat0UIS;
    public GameObject mainmat1GO;
    public UI2DSprite mainmat1UIS;
    public GameObject butter1GO;
    //鸡蛋2个
    public GameObject egg1GO;
    //面粉
    public GameObject flour1GO;
    //牛奶
    public GameObject milk1GO;
    //方糖
    public GameObject suger1GO;
    public GameObject batterGO;
    public UI2DSprite batterUIS;
    private MakeGameRoot _mmakeGameRoot;
    /// <summary>
    /// Looks up MakeGameRoot on the grandparent transform and caches it. This assumes the
    /// controller sits two levels below the object that holds MakeGameRoot; while the lookup finds
    /// nothing, it is repeated on every access.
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
    public MakeBowl makeBowl;

    public GameObject bowlContainerGO;
    // Use this for initialization
    void Start()
    {
        // These are assignments rather than additions, so each one replaces any earlier callback
        // on the bowl.
        makeBowl.onDropedItem = OnBowlDropedItem;
        makeBowl.onFull = OnBowlDropFull;
        makeBowl.onMixOver = OnBowlMixOver;
        makeBowl.onMixProgress = OnBowlMixProgress;

        InitMakeOP1();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitMakeOP1()
    {
        //init mainmat0
        mainmat0UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeMainMat0Sprite();
        // The second main-material layer and the batter start hidden; each appears only when its
        // ingredient is dropped or the bowl fills.
        mainmat0UIS.enabled = true;
        mainmat0UIS.MakePixelPerfect();
        mainmat1UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeMainMat1Sprite();
        mainmat1UIS.enabled = false;
        mainmat1UIS.MakePixelPerfect();
        batterUIS.enabled = false;
        // Index 0 is the first batter frame; mixing later switches to frames 1 and 2, and finally
        // to 3.
        batterUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(0);
        batterUIS.MakePixelPerfect();

        //init hands
        StartCoroutine(Delay2Tip());
    }
    IEnumerator Delay2Tip()
    {
        // The guide tip appears 0.35 s after the step starts, and the hand hint 1.5 s after that.
        yield return new WaitForSeconds(0.35f);
        MakeTip.Instance.ShowTipWithTipID("guide1");
        yield return new WaitForSeconds(1.5f);
        MakeTip.Instance.ShowOp1HandTip();
    }
    /// <summary>
    /// 添加材料
    /// </summary>
    /// <param name="go"></param>
    public void OnBowlDropedItem(GameObject go)
    {
        MakeTip.Instance.HideenOp1HandTip();
        //butter11
        string nname = go.name;
        // Takes the dragged object's name up to its first '0' and appends "1" to get the key for
        // the object to show. For example, "egg02" becomes "egg" and then "egg1". A name with no
        // '0' keeps its full text.
        string sdn = (nname.Split('0'))[0];
        string showname = sdn + "1";
        //disable drag go
        Destroy(go);
        // Matching is by suffix and runs in order; the first branch that matches wins.
        if (showname.EndsWith("butter1"))
        {            
            SoundService.Instance.PlaySoundSimple("addpowder");
            butter1GO.SetActive(true);          
        }
        else if (showname.EndsWith("egg1"))
        {            
            SoundService.Instance.PlaySoundSimple("addegg");
            egg1GO.SetActive(true);
        }
        else if (showname.EndsWith("flour1"))
        {            
            SoundService.Instance.PlaySoundSimple("addpowder");
            flour1GO.SetActive(true);
        }
        else if (showname.EndsWith("mainmat1"))
        {            
            SoundService.Instance.PlaySoundSimple("addliquid");
            mainmat1GO.SetActive(true);
            mainmat1UIS.enabled = true;
            mainmat1UIS.MakePixelPerfect();
        }
        else if (showname.EndsWith("milk1"))
        {            
            SoundService.Instance.PlaySoundSimple("addliquid");
            milk1GO.SetActive(true);
        }
        else if (showname.EndsWith("suger1"))
        {
            SoundService.Instance.PlaySoundSimple("addpowder");
            suger1GO.SetActive(true);          
        }
       
    }
    /// <summary>
    /// step1 over
    /// </summary>
    public void OnBowlDropFull()
    {
        // Hides the ingredient container, shows the batter in its place and slides the bowl to the
        // world origin over 0.5 s. The stir tool appears only in OnBowlMoveCenter, after the move
        // has finished.
        bowlContainerGO.SetActive(false);
        batterGO.SetActive(true);

        batterUIS.enabled = true;
        batterUIS.MakePixelPerfect();
        Hashtable ha = new Hashtable();
        ha["position"] = Vector3.zero;
        ha["time"] = 0.5f;
        // iTween calls this method by name on the oncompletetarget object, so the string must
        // match OnBowlMoveCenter exactly.
        ha["oncomplete"] = "OnBowlMoveCenter";
        ha["oncompletetarget"] = this.gameObject;
        iTween.MoveTo(bowlGO, ha);
        MakeTip.Instance.ShowInspaireWithIID("hint13");
        MakeTip.Instance.ShowOp1_1HandTip();
    }
    private void OnBowlMoveCenter()
    {
        toolstirGO.SetActive(true);
    }
    /// <summary>
    /// step2mix over
    /// </summary>
    void OnBowlMixProgress(int i)
    {
        //begin to change update
        int bi = i > 5 ? 2 : 1;
        batterUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(bi);
    }
    public void OnBowlMixOver()
    {
        // Frame 3 is the finished batter, the same frame the liner step loads for its bowl.
        batterUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(3);
        // Resets the batter's rotation and turns off its rotation tween, then plays the stir
        // tool's position tween backwards to move it away.
        batterGO.transform.rotation = Quaternion.identity;
        TweenRotation rt = batterGO.GetComponent<TweenRotation>();
        if (rt) rt.enabled = false;
        TweenPosition tp = toolstirGO.GetComponent<TweenPosition>();
        tp.enabled = true;
        tp.PlayReverse();
        MakeTip.Instance.ShowInspaireWithIID("hint13");
        //to next step
        makeGameRoot.OnOpDone();
    }
}
