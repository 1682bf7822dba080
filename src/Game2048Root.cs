/*
 * Runs a 4x4 2048 game. It keeps the board as a jagged int array, applies swipes, adds random
 * tiles, tracks the score and the highest tile, and decides win or loss. Start links this root to
 * the view controller obtained from UIMaster and shows the stored best score. BeginNewGame must
 * run before any input, because it creates the board. Each DealwithInput call slides and merges in
 * one direction, adds a tile if the board changed, asks Game2048Show to redraw, and then checks
 * for a win and then a loss.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Plugins.Common;

public class Game2048Root : MonoBehaviour
{
    /// <summary>
    /// Cleared by OnGameWin or OnGameOver and set again by BeginNewGame; those two methods test it
    /// so the end-of-game handling runs once per game.
    /// </summary>
    public bool isGaming = false;
    /// <summary>
    /// Running score for the current game, copied into the data service's curScore on every change.
    /// </summary>
    private int mCurGameScore = 0;
    public Game2048Show gs;

    private Game2048VC mGameVc;

    public UILabel bestScoreLabel;
    public UILabel curScoreLabel;

    //--------Help-----------
    public UISprite curMaxSprite;
    /// <summary>
    /// Highest tile value shown so far; its string doubles as the sprite name, so a sprite must
    /// exist for each tile value.
    /// </summary>
    private int mCurMax;

    /// <summary>
    /// Board coordinate used when collecting empty cells: x is the outer (row) index and y the
    /// inner (column) index of mGameArray.
    /// </summary>
    public struct TileDataPosition
    {
        public int x;
        public int y;
        public TileDataPosition(int xValue, int yValue)
        {
            this.x = xValue;
            this.y = yValue;
        }
    }

    private void Awake()
    {
        this.mCurGameScore = 0;
    }

    void Start()
    {

        // Hands this root to the view controller so the controller can call back into it.
        this.mGameVc=(UIMaster.Instance.ChangeViewState("Game2048VC") as Game2048VC);
        this.mGameVc.gameRoot = this;
        SoundService.Instance.PlayBgMusic("2048/bg",true);
        this.bestScoreLabel.text = GameDataService.GetInstance().g2048Data.BestScore.ToString();
        this.curScoreLabel.text = this.mCurGameScore.ToString();
        this.mCurMax = 2;
        this.curMaxSprite.spriteName = "2";
    }


    /// <summary>
    /// Creates a fresh board with two 2s, zeroes the score in both the label and the data service,
    /// resets the max-tile sprite and redraws; mGameArray stays null until this runs.
    /// </summary>
    public void BeginNewGame()
    {
        this.CreateNewGameData();
        this.mCurGameScore = 0;
        GameDataService.GetInstance().g2048Data.curScore = this.mCurGameScore;
        this.curScoreLabel.text = this.mCurGameScore.ToString();
        this.mCurMax = 2;
        this.curMaxSprite.spriteName = "2";
        //显示下
        this.isGaming = true;
        //刷新下视图
        this.gs.Update2048Panel();
    }

    public void  GameLeave()
    {
        // Pushes the best score through the data service without changing isGaming.
        GameDataService.GetInstance().g2048Data.SycBestScore();
    }

    /// <summary>
    /// A new tile is added only after a swipe that changed the board, as each move method reports.
    /// </summary>
    public void DealwithInput(InputDirection dir)
    {
        // The move sound plays on every swipe, even one that changes nothing.
        this.TipMove();
        int changed = 0;
        switch (dir)
		{
            case InputDirection.UpInput:
                changed = this.upmove();
                break;
            case InputDirection.DownInput:
                changed = this.downmove();
                break;
            case InputDirection.RightInput:
                changed = this.rightmove();
                break;
            case InputDirection.LeftInput:
                changed = this.leftmove();
                break;
            default:
                break;
        }
       
        // changed stays 0 for an unmatched direction or a swipe that neither slid nor merged
        // anything, so no tile is added then.
        if (changed == 1)
        {
            this.addrandomnewnumber();
        }
        this.gs.Update2048Panel();
        // Win is checked first; OnGameWin clears isGaming, so if the board is also stuck
        // OnGameOver returns early and the game ends once, as a win.
        if (this.ifwin()==1){
            this.OnGameWin();
        }
        if (this.ifGameOver() == 1)
        {
            this.OnGameOver();
        }
	}

    private void TipMove()
    {
        SoundService.Instance.PlaySoundSimple("2048/move", false);
    }

    /// <summary>
    /// Adds twice the merged tile's value, so merging two 8s adds 16; the position arguments do not
    /// affect the score.
    /// </summary>
    private void TipMerge(int endx,int endy,int value)
    {
        SoundService.Instance.PlaySoundSimple("2048/merge", false);
        this.mCurGameScore += value * 2;
        GameDataService.GetInstance().g2048Data.curScore = this.mCurGameScore;
        this.curScoreLabel.text = this.mCurGameScore.ToString();
    }

    public void TipMax()
    {
        // Only raises the shown maximum and never lowers it, so the sprite keeps the highest tile
        // seen since the game began.
        int tmpMax=this.mGameArraymax();
        if (tmpMax > this.mCurMax)
        {
            this.mCurMax = tmpMax;
            this.curMaxSprite.spriteName = tmpMax.ToString();
            SoundService.Instance.PlaySoundSimple("2048/ps_star", false);
        }
    }

    private void OnGameOver()
    {
        if (!this.isGaming)
        {
            return;
        }
        this.isGaming = false;
        SoundService.Instance.PlaySoundSimple("2048/fail", false);
        GameDataService.GetInstance().g2048Data.SycBestScore();
        this.mGameVc.OnGameOver(false);
    }

    private void OnGameWin()
    {
        if (!this.isGaming)
        {
            return;
        }
        this.isGaming = false;
        SoundService.Instance.PlaySoundSimple("2048/level_completed", false);
        GameDataService.GetInstance().g2048Data.SycBestScore();
        this.mGameVc.OnGameOver(true);
    }

    private int[][] mGameArray;
    /// <summary>
    /// Read by Game2048Show to draw the board; null until BeginNewGame has run.
    /// </summary>
    public int[][] GameArray
    {
        get
        {
            return this.mGameArray;
        }
    }

    private void Show2048UIItems()
    {
        this.gs.Update2048Panel();
    }

    private void CreateNewGameData()
    {
        //创建一个新的棋盘
        if (this.mGameArray != null)
        {
            this.mGameArray= null;
        }
        this.mGameArray = new int[4][];
        this.mGameArray[0] = new int[4];
        this.mGameArray[1] = new int[4];
        this.mGameArray[2] = new int[4];
        this.mGameArray[3] = new int[4];

        //先初始化2个
        int ii = Random.Range(0, 10) % 4;
        int jj = Random.Range(0, 10) % 4;
        int kk = Random.Range(0, 10) % 4;
        int ll = Random.Range(0, 10) % 4;
        // If both picks hit the same cell, fixed cells [0][0] and [3][0] are used, so the board
        // always starts with two tiles.
        if ((ii == kk) && (jj == ll))
        {
            ii = 0;
            kk = 3;
            jj = 0;
            ll = 0;
        }
        this.mGameArray[ii][jj] = this.mGameArray[kk][ll] = 2;
    }

    #region 游戏 虚拟  判断
    //上移
    private int upmove()
    {
        // Slides each column toward row 0 and merges equal tiles, returning 1 if anything moved or
        // merged. For each target row i, k finds the first nonzero tile below it: an empty target
        // takes that tile, an equal target merges with it, and break ends the scan either way.
        int changed = 0;
        for (int j = 0; j <= 3; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int k = i + 1; k <= 3; k++)
                {
                    if (this.mGameArray[k][j] > 0)
                    {
                        if (this.mGameArray[i][j] == 0)
                        {
                            this.mGameArray[i][j] = this.mGameArray[k][j];
                            this.mGameArray[k][j] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            // Decrementing i cancels the loop's increment, so the filled target is
                            // tested again against the next tile below. Example, column 2,2,4,0
                            // from the top: i=0 merges to 4,0,4,0; i=1 pulls the 4 up to 4,4,0,0;
                            // row 0 is never revisited, so each tile merges at most once per move.
                            i--;
                        }
                        else if (this.mGameArray[i][j] == this.mGameArray[k][j])
                        {
                            // TipMerge runs before the doubling, so it receives the value of one
                            // of the two merged tiles.
                            this.TipMerge(i, j, this.mGameArray[i][j]);
                            this.mGameArray[i][j] = 2 * this.mGameArray[i][j];
                            this.mGameArray[k][j] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            // Runs after the doubling so the new tile value is compared against
                            // the shown maximum.
                            this.TipMax();
                        }
                        break;
                    }
                }
            }
        }
        return changed;
    }

    //下移
    private int downmove()
    {
        // Mirror of upmove: targets start at row 3 and k scans upward, so tiles gather at the
        // bottom.
        int changed = 0;
        for (int j = 0; j <= 3; j++)
        {
            for (int i = 3; i > 0; i--)
            {
                int k;
                for (k = i - 1; k >= 0; k--)
                {
                    if (this.mGameArray[k][j] > 0)
                    {
                        if (this.mGameArray[i][j] == 0)
                        {
                            this.mGameArray[i][j] = this.mGameArray[k][j];
                            this.mGameArray[k][j] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            // Incrementing undoes the loop's decrement so the same target row is
                            // re-examined, as in upmove.
                            i++;
                        }
                        else if (this.mGameArray[i][j] == this.mGameArray[k][j])
                        {
                            this.TipMerge(i, j, this.mGameArray[i][j]);
                            changed = 1;//changed=1,说明矩阵必定有变化
                            this.mGameArray[i][j] = 2 * this.mGameArray[i][j];
                            this.mGameArray[k][j] = 0;
                            this.TipMax();
                        }
                        break;
                    }
                }
            }
        }
        return changed;
    }

    //左移
    private int leftmove()
    {
        // Same scheme as upmove applied along each row toward column 0, with j as the target
        // column and k scanning right.
        int changed = 0;
        for (int i = 0; i <= 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for (int k = j + 1; k <= 3; k++)
                {
                    if (this.mGameArray[i][k] > 0)
                    {
                        if (this.mGameArray[i][j] == 0)
                        {
                            this.mGameArray[i][j] = this.mGameArray[i][k];
                            this.mGameArray[i][k] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            j--;
                        }
                        else if (this.mGameArray[i][j] == this.mGameArray[i][k])
                        {
                            this.TipMerge(i, j, this.mGameArray[i][j]);
                            this.mGameArray[i][j] = 2 * this.mGameArray[i][j];
                            this.mGameArray[i][k] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            this.TipMax();
                        }
                        break;
                    }
                }
            }
        }
        return changed;
    }

    //右移
    private int rightmove()
    {
        // Along each row toward column 3, with k scanning left; j++ revisits the target as in the
        // other moves.
        int changed = 0;
        for (int i = 0; i <= 3; i++)
        {
            for (int j = 3; j > 0; j--)
            {
                for (int k = j - 1; k >= 0; k--)
                {
                    if (this.mGameArray[i][k] > 0)
                    {
                        if (this.mGameArray[i][j] == 0)
                        {
                            this.mGameArray[i][j] = this.mGameArray[i][k];
                            this.mGameArray[i][k] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            j++;
                        }
                        else if (this.mGameArray[i][j] == this.mGameArray[i][k])
                        {
                            this.TipMerge(i, j, this.mGameArray[i][j]);
                            this.mGameArray[i][j] = 2 * this.mGameArray[i][j];
                            this.mGameArray[i][k] = 0;
                            changed = 1;//changed=1,说明矩阵必定有变化
                            this.TipMax();
                        }
                        break;
                    }
                }
            }
        }
        return changed;
    }

    //测试能否上移
    private int testup()
    {
        // Tile values are powers of two, so the sum of two neighbours is a power of two when one
        // cell is empty (0+4=4) or the two tiles are equal (4+4=8), but not for two different
        // tiles (2+4=6). A result of 1 means some vertical move is possible.
        int i, j, changed = 0;//changed=1,必有数相同或为0；
        for (j = 0; j <= 3; j++)
        {
            for (i = 0; i < 3; i++)
            {
                if (Mathf.IsPowerOfTwo(this.mGameArray[i][j] + this.mGameArray[i + 1][j]))
                {
                    changed = 1;//changed=1,表明可以移动
                }
            }
        }
        return changed;
    }

    //测试能否下移
    private int testdown()
    {
        // Tests the same vertical pairs as testup, visited from the bottom.
        int i, j, changed = 0;
        for (j = 0; j <= 3; j++)
        {
            for (i = 3; i > 0; i--)
            {
                if (Mathf.IsPowerOfTwo(this.mGameArray[i][j] + this.mGameArray[i - 1][j]))
                {
                    changed = 1;
                }
            }
        }
        return changed;
    }

    //测试能否左移
    private int testleft()
    {
        // Same power-of-two test as testup, on horizontally adjacent cells.
        int i, j, changed = 0;
        for (i = 0; i <= 3; i++)
        {
            for (j = 0; j < 3; j++)
            {
                if (Mathf.IsPowerOfTwo(this.mGameArray[i][j] + this.mGameArray[i][j + 1]))
                {
                    changed = 1;
                }
            }
        }
        return changed;
    }

    //测试能否右移
    private int testright()
    {
        // Tests the same horizontal pairs as testleft, visited from the right.
        int i, j, changed = 0;
        for (i = 0; i <= 3; i++)
        {
            for (j = 3; j > 0; j--)
            {
                if (Mathf.IsPowerOfTwo(this.mGameArray[i][j] + this.mGameArray[i][j - 1]))
                {
                    changed = 1;
                }
            }
        }
        return changed;
    }

    //判断最大分数
    private int mGameArraymax()
    {
        int i, j, maxscore;
        // Seeding from the first cell gives the same result as seeding from zero, since cells only
        // hold 0 or positive tile values.
        maxscore = this.mGameArray[0][0];
        for (i = 0; i <= 3; i++)
        {
            for (j = 0; j <= 3; j++)
            {
                if (this.mGameArray[i][j] > maxscore)
                {
                    maxscore = this.mGameArray[i][j];
                }
            }
        }
        return maxscore;
    }

    //if win
    private int ifwin()
    {
        int win = 0;
        // Exact match: the game is won as soon as any tile equals 2048.
        if (this.mGameArraymax() == 2048)
        {
            win = 1;
        }
        return win;
    }

    //if game over lost
    private int ifGameOver()
    {
        int lose = 0, test1, test2, test3, test4;
        test1 = this.testup();
        test2 = this.testdown();
        test3 = this.testleft();
        test4 = this.testright();

        // The game is lost only when none of the four tests finds an empty cell next to a tile or
        // two equal neighbours.
        if ((test1 + test2 + test3 + test4) == 0)
        {
            lose = 1;
        }
        return lose;
    }
    #endregion

    // 增加新的数字
    private void addrandomnewnumber()
    {
        // Collects every empty cell so that the new tile is placed uniformly among them.
        List<TileDataPosition> l = new List<TileDataPosition>();

        for (int i = 0; i <= 3; i++)
        {
            for (int j = 0; j <= 3; j++)
            {
                if (this.mGameArray[i][j] == 0)
                {
                    l.Add(new TileDataPosition(i, j));
                }
            }
        }

        // With no empty cells, nothing is added.
        if (l.Count > 0)
        {
            int index = Random.Range(0, l.Count);
            TileDataPosition t = l[index];

            // Random.value lies in [0, 1], so values above 0.9 give a 4, about one new tile in
            // ten; otherwise the new tile is a 2.
            this.mGameArray[t.x][t.y] = (Random.value > 0.9f) ? 4 : 2;
        }
    }
}
