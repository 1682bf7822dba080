using UnityEngine;

public enum InputDirection
{
    UpInput,
    DownInput,
    LeftInput,
    RightInput,
}

/// <summary>
/// The 2048 screen. A drag on it is a swipe, in the direction of its larger axis, that goes to
/// gameRoot while a game runs.
/// </summary>
public class Game2048VC : UIViewController
{
    public GameObject startBtn;             //开始游戏按钮
    public GameObject homeBtn;              //home按钮
    public Game2048Root gameRoot;

    private Vector2 mSwipe;

    void Start()
    {
        UIEventListener.Get(startBtn).onClick += OnStartBtnClicked;
        UIEventListener.Get(homeBtn).onClick += OnHomeBtnClicked;
    }

    /// <summary>
    /// Shows the result; Confirm starts a new game.
    /// </summary>
    public void OnGameOver(bool win)
    {
        string score = "Score: " + GameDataService.GetInstance().g2048Data.curScore;
        UIMaster.Instance.ShowMsgBox(win ? "WIN" : "GAME OVER", score, UIMsgBox.Style.JustConfirm, OnGameOverBack);
    }

    private void OnGameOverBack(UIMsgBox.ClickIndex index)
    {
        gameRoot.BeginNewGame();
    }

    private void OnStartBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        startBtn.SetActive(false);
        gameRoot.BeginNewGame();
    }

    private void OnHomeBtnClicked(GameObject obj)
    {
        SoundService.Instance.PlaySoundSimple("btn");
        gameRoot.GameLeave();
        GameStateService.GetInstance().ChangeState(1u, null);
    }

    void OnDragStart()
    {
        mSwipe = Vector2.zero;
    }

    void OnDrag(Vector2 delta)
    {
        mSwipe += delta;
    }

    void OnDragEnd()
    {
        if (!gameRoot.isGaming || (mSwipe.x == 0 && mSwipe.y == 0))
        {
            return;
        }
        // Screen y grows upward, and row 0 of the board is its top row.
        if (Mathf.Abs(mSwipe.x) > Mathf.Abs(mSwipe.y))
        {
            gameRoot.DealwithInput(mSwipe.x > 0 ? InputDirection.RightInput : InputDirection.LeftInput);
        }
        else
        {
            gameRoot.DealwithInput(mSwipe.y > 0 ? InputDirection.UpInput : InputDirection.DownInput);
        }
    }
}
