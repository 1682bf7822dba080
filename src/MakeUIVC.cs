/*
 * Controls the baking screen's overlay by sending next clicks to a MakeGameRoot and home clicks to
 * the state service. It also shows or hides the next button with its tweens and moves the oven
 * progress pointer. Awake stores the component in a static field, so other code can reach the most
 * recently woken one. The game side pushes progress through UpdateOvenProgress, which swaps the
 * pointer sprite and the hand tips at fixed thresholds.
 */
using UnityEngine;

public class MakeUIVC : UIViewController 
{
    public static MakeUIVC _instance = null;
    //------UIELE------------
    public GameObject nextBtn;                     //下一步按钮 
    public GameObject homeBtn;                     //退出按钮
    public GameObject ovenProGO;                   //烤箱进度节点
    public UISprite ovenProIndicatorUIS;           //烤箱进度图片资源
    public GameObject ovenIndicatorGO;             //烤箱进度指针节点
    
    public MakeGameRoot makeGameRoot;

    private admob.Admob ad;

    private void Awake()
    {
        _instance = this;
    }

    void Start ()
    {
        UIEventListener.Get(nextBtn).onClick += OnNextBtnClicked;
        UIEventListener.Get(homeBtn).onClick += OnHomeBtnClicked;
    }


    private void OnHomeBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        // The state change is requested first. After that, a rewarded video is shown if one is
        // ready, and another load is always requested.
        GameStateService.GetInstance().ChangeState(1u, null);

        if (ad == null)
        {
            ad = admob.Admob.Instance();
        }
        
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
        }

        ad.loadRewardedVideo("ca-app-pub-0000000000000000/0000000000");
    }

    private void OnNextBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSingel("next_arrow", false);
        makeGameRoot.OnUiNext();
    }

    public void ResumeCurGame()
    {
        // Puts the pointer at y = -240, below the 0 to 560 range UpdateOvenProgress uses, and
        // restores the first sprite before the game root resumes its current step.
        ovenIndicatorGO.transform.localPosition = new Vector3(0, -240, 0);
        ovenProIndicatorUIS.spriteName = "dot0";
        makeGameRoot.OnUiResumeCurOp();
    }

    //显示下一步按钮 带动画效果
    public void ShowNextBtn()
    {       
        nextBtn.SetActive(true);   
        // Enabling the alpha and scale tweens starts the button's animation each time it appears.
        nextBtn.GetComponentInChildren<TweenAlpha>().enabled = true;
        nextBtn.GetComponentInChildren<TweenScale>().enabled = true;
    }

    //隐藏下一步按钮
    public void HiddenNextBtn()
    {
        nextBtn.SetActive(false);
        // Tweens are rewound while hidden, so the search takes inactive children too, and the next
        // ShowNextBtn plays them from the start.
        nextBtn.GetComponentInChildren<TweenAlpha>(true).ResetToBeginning();
        nextBtn.GetComponentInChildren<TweenScale>(true).ResetToBeginning();
        nextBtn.GetComponentInChildren<TweenScale>(true).enabled = false;
        nextBtn.GetComponentInChildren<TweenAlpha>(true).enabled = false;
    }

    //显示烤箱进度条
    public void ShowOvenPro()
    {
        ovenProGO.SetActive(true);
    }

    //隐藏烤箱进度条
    public void HiddenOvenPro()
    {
        ovenProGO.SetActive(false);
    }

    public void UpdateOvenProgress(float percent)
    {
        // Maps percent to a y offset from 0 to 560, so 0.5 gives 280 and 1.3 is clamped to 560.
        int off = Mathf.FloorToInt(560 * percent);
        off = Mathf.Clamp(off,0,560);
        ovenIndicatorGO.transform.localPosition = new Vector3(0, off, 0);
        // Above 0.45 the sprite becomes dot1 and the op6 hand tip shows. At 0.8 or more it becomes
        // dot2 and the op1 tip hides instead. At or below 0.45 only the pointer moves.
        if (percent > 0.45f)
        {
            ovenProIndicatorUIS.spriteName = "dot1";
            if (percent < 0.8f)
            {
                MakeTip.Instance.ShowOp6HandTip();
            }
            else
            {
                MakeTip.Instance.HideenOp1HandTip();
                ovenProIndicatorUIS.spriteName = "dot2";
            }
        }
    }
 
}
