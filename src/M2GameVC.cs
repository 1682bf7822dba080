/*
 * Runs the mini-game screen by wiring the home, start and restart buttons to an M2GameRoot and
 * showing the score and time text the game pushes in. On game over it plays a sound, shows the
 * restart button and resets the time text. The home button pauses the game before a confirm box
 * opens. Whatever the answer, the box's callback shows a rewarded video if one is ready and asks
 * for another load. It then changes state on confirm, or resumes through BeginGame otherwise.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using Assets.Plugins.Common;

public class M2GameVC : UIViewController 
{
    //--ui ele
    public GameObject startBtn;             //开始游戏按钮
    public UILabel scoreLabel;              //分数
    public UILabel bestscoreLabel;          //最高分
    public GameObject homeBtn;              //home按钮
    public GameObject restartBtn;           //重新开始游戏按钮
    public UILabel timeLabel;               //时间
    private admob.Admob ad;
    public M2GameRoot game; 

    void Start()
    {     
        UIEventListener.Get(homeBtn).onClick += OnHomeBtnClicked;
        UIEventListener.Get(restartBtn).onClick += OnReStartBtnClicked;
        UIEventListener.Get(startBtn).onClick += OnStartBtnClicked;
        scoreLabel.text = "0";
        // The best score is read only once here, and nothing in this class refreshes it afterward.
        bestscoreLabel.text = GameDataService.GetInstance().m2Data.BestScore.ToString();
    }

    public void OnGameOver()
    {
        SoundService.Instance.PlaySoundSimple("over");
        restartBtn.SetActive(true);
        // The time label is set back to 02:00 whenever the game ends.
        timeLabel.text = "02:00";
    }

    public void UpdateScore(string ss)
    {
        scoreLabel.text = ss;            
    }

    public void UpdateTime(string ss)
    {
        timeLabel.text = ss;
    }

    private void OnHomeBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        UIMaster.Instance.ShowMsgBox("Alert", "Are you sure you want to leave the mini game?",
            UIMsgBox.Style.ConfirmAndCancel, OnHomeAlertBack);
        // The game stays paused while the box is open, until OnHomeAlertBack either leaves the
        // screen or calls BeginGame.
        game.PauseGame();
    }

    private void OnHomeAlertBack(UIMsgBox.ClickIndex index)
    {
        if (ad == null)
        {
            ad = admob.Admob.Instance();
        }       
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
        }       
        ad.loadRewardedVideo("ca-app-pub-0000000000000000/0000000000");
        if (index == UIMsgBox.ClickIndex.Confirm)
        {
            GameStateService.GetInstance().ChangeState(1u, null);
        }
        else
        {
            game.BeginGame();           
        }
    }

    private void OnStartBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        // Without a game root the click only plays the sound, and the start button stays visible.
        if (game != null)
        {
            game.BeginGame();
            startBtn.SetActive(false);
        }
    }

    private void OnReStartBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        restartBtn.SetActive(false);
        scoreLabel.text = "0";
        game.RestartGame();
    }

    

    
}
