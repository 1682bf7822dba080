using UnityEngine;

/// <summary>
/// A round of the M2 mini game: gameTime seconds counted down on M2GameVC while it plays. At zero
/// the round ends and m2Data keeps the best score.
/// </summary>
public class M2GameRoot : MonoBehaviour
{
    public float gameTime = 120f;

    private M2GameVC mGameVc;
    private float mLeftTime;
    private bool mIsGaming = false;

    void Start()
    {
        mGameVc = UIMaster.Instance.ChangeViewState("M2GameVC") as M2GameVC;
        mGameVc.game = this;
        mLeftTime = gameTime;
    }

    /// <summary>
    /// Starts the round, or goes on with it after PauseGame. A round that has ended stays over.
    /// </summary>
    public void BeginGame()
    {
        mIsGaming = mLeftTime > 0;
    }

    public void PauseGame()
    {
        mIsGaming = false;
    }

    public void RestartGame()
    {
        mLeftTime = gameTime;
        GameDataService.GetInstance().m2Data.curScore = 0;
        mGameVc.UpdateTime(FormatTime());
        BeginGame();
    }

    void Update()
    {
        if (!mIsGaming)
        {
            return;
        }
        mLeftTime -= Time.deltaTime;
        if (mLeftTime > 0)
        {
            mGameVc.UpdateTime(FormatTime());
            return;
        }
        mLeftTime = 0;
        mIsGaming = false;
        GameDataService.GetInstance().m2Data.SycBestScore();
        mGameVc.OnGameOver();
    }

    // mm:ss
    private string FormatTime()
    {
        int seconds = Mathf.FloorToInt(mLeftTime);
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
