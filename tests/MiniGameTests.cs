/*
 * Plays the mini games through their views: the escape-to-quit box from the boot scene, 2048, and
 * the timed M2 game. The 2048 tests build the board scene by hand, write cells straight into
 * GameArray and swipe by dragging the view. They then read the labels, sprites and message boxes
 * the game shows. The M2 test runs its clock with 1 s frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
    [Fact]
    public void EscapeAsksOnceCancelLetsItAskAgainAndConfirmQuits()
    {
        MsgBoxPrefab();
        new GameObject("Boot").AddComponent<Boot>();
        Frames(5);
        Transform boxes = GameObject.Find("_UIMaster").transform;
        // Two presses in separate frames still open only one box under _UIMaster.
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.Equal(1, boxes.childCount);
        Assert.Equal("Quit", MsgBox().titleLabel.text);

        // Cancel closes the box without quitting, and the next Escape asks again.
        Click(MsgBox().cancelBtn);
        Frames(1);
        Assert.Equal(0, boxes.childCount);
        Assert.False(Host.HasQuit);

        Host.PressKey(KeyCode.Escape);
        Frames(1);
        Click(MsgBox().confirmBtn);
        Frames(1);
        Assert.True(Host.HasQuit);
    }

    private static Game2048Root Start2048()
    {
        MsgBoxPrefab();
        Prefab<Game2048VC>("Prefabs/UI/Game2048VC");
        GameStateBuilder.Build();
        GameObject scene = new GameObject("Game2048");
        Game2048Root root = Fill(scene.AddComponent<Game2048Root>());
        Game2048Show show = scene.AddComponent<Game2048Show>();
        // Sixteen sprites, one per cell in row-major order, which the swipe test later checks
        // against the board.
        show.ui2048Items = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            show.ui2048Items[i] = Child(scene, "item" + i);
            show.ui2048Items[i].AddComponent<UISprite>();
        }
        // Root and show are linked both ways by hand. Two frames let them start before the start
        // button is clicked.
        root.gs = show;
        show.gc = root;
        Frames(2);
        Click(GameObject.Find("startBtn"));
        return root;
    }

    private static void SetBoard(Game2048Root root, params int[] cells)
    {
        for (int i = 0; i < 16; i++)
            root.GameArray[i / 4][i % 4] = i < cells.Length ? cells[i] : 0;
    }

    private static int Tiles(Game2048Root root)
    {
        return root.GameArray.Sum(row => row.Count(v => v != 0));
    }

    private static void Swipe(float x, float y)
    {
        GameObject view = GameObject.Find("Game2048VC");
        Touch(view, "OnDragStart");
        // The drag is read by its larger axis, so (-50, 5) counts as a left swipe.
        Touch(view, "OnDrag", new Vector2(x, y));
        Touch(view, "OnDragEnd");
    }

    [Fact]
    public void SwipesMergeAndScoreAddATileOnlyAfterAMoveAndTheSpritesShowTheBoard()
    {
        Game2048Root root = Start2048();
        // A new game starts with two tiles, both 2.
        Assert.Equal(2, Tiles(root));
        Assert.Equal(2, root.GameArray.Sum(row => row.Count(v => v == 2)));

        // On the left swipe, 8 and 8 merge into 16 at the row start and the 4 slides to column 0.
        // The new tile may land in row 0, so values up to 4 are masked there. That leaves three
        // tiles, and the merge scores 16.
        SetBoard(root, 8, 8, 0, 0, 0, 0, 0, 4);
        Swipe(-50, 5);
        Assert.Equal(new[] { 16, 0, 0, 0 }, root.GameArray[0].Select(v => v > 4 ? v : 0));
        Assert.Equal(4, root.GameArray[1][0]);
        Assert.Equal(3, Tiles(root));
        Assert.Equal("16", root.curScoreLabel.text);
        Assert.Equal("16", root.curMaxSprite.spriteName);
        for (int i = 0; i < 16; i++)
            Assert.Equal(root.GameArray[i / 4][i % 4].ToString(), root.gs.ui2048Items[i].GetComponent<UISprite>().spriteName);

        // A lone 16 in cell 0 moves under neither swipe, so no tile is added and the game goes on.
        SetBoard(root, 16);
        Swipe(-50, 0);
        Swipe(0, 50);
        Assert.Equal(1, Tiles(root));
        Assert.True(root.isGaming);

        // Leaving by Home saves the best score of 16 and loads Home.
        Click(GameObject.Find("homeBtn"));
        Frames(1);
        Assert.Equal(16, GameDataService.GetInstance().g2048Data.BestScore);
        Assert.Equal("Home", Application.loadedLevelName);
    }

    [Fact]
    public void A2048TileWinsAndABoardThatCannotMoveLoses()
    {
        Game2048Root root = Start2048();
        // 1024 + 1024 makes 2048, which wins and stops play. The merge also scores 2048, which
        // later stays the best score.
        SetBoard(root, 1024, 1024);
        Swipe(-50, 0);
        Assert.False(root.isGaming);
        Assert.Equal("2048", root.curMaxSprite.spriteName);
        Assert.Equal("WIN", MsgBox().titleLabel.text);

        // Confirming starts a new game with two tiles and the score reset to 0.
        Click(MsgBox().confirmBtn);
        Frames(1);
        Assert.True(root.isGaming);
        Assert.Equal(2, Tiles(root));
        Assert.Equal("0", root.curScoreLabel.text);

        // A checkerboard of 2 and 4 has no empty cell and no equal neighbours, so any swipe ends
        // the game with score 0.
        SetBoard(root, 2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 2);
        Swipe(0, 50);
        Assert.False(root.isGaming);
        Assert.Equal("GAME OVER", MsgBox().titleLabel.text);
        Assert.Equal("Score: 0", MsgBox().messageLabel.text);
        Assert.Equal(2048, GameDataService.GetInstance().g2048Data.BestScore);
    }

    [Fact]
    public void M2CountsDownEndsKeepsTheBestScoreRestartsAndHomeAsks()
    {
        MsgBoxPrefab();
        // restartBtn starts hidden so the test can check that it shows when the round ends.
        Prefab<M2GameVC>("Prefabs/UI/M2GameVC").restartBtn.SetActive(false);
        GameStateBuilder.Build();
        ScoreData scores = GameDataService.GetInstance().m2Data;
        // A best score of 7 is stored before the game starts and appears on its label.
        scores.curScore = 7;
        scores.SycBestScore();
        new GameObject("M2").AddComponent<M2GameRoot>();
        Frames(2);
        M2GameVC view = Find<M2GameVC>("M2GameVC");
        Assert.Equal("7", view.bestscoreLabel.text);

        Click(view.startBtn);
        // The clock counts down from 02:00: ten 1 s frames leave 01:50. After 110 more the round
        // ends, the best score becomes 30, restart shows and the label resets to 02:00.
        Frames(10, 1f);
        Assert.Equal("01:50", view.timeLabel.text);
        scores.curScore = 30;
        Frames(110, 1f);
        Assert.Equal(30, scores.BestScore);
        Assert.True(view.restartBtn.activeSelf);
        Assert.Equal("02:00", view.timeLabel.text);

        // Restart zeroes the score and the clock runs again.
        Click(view.restartBtn);
        Assert.Equal(0, scores.curScore);
        Frames(5, 1f);
        Assert.Equal("01:55", view.timeLabel.text);

        // While the Home box is open the clock holds at 01:55, and cancelling lets it run again.
        Click(view.homeBtn);
        Frames(5, 1f);
        Assert.Equal("01:55", view.timeLabel.text);
        Click(MsgBox().cancelBtn);
        Frames(5, 1f);
        Assert.Equal("01:50", view.timeLabel.text);

        Host.logged.Clear();
        // Confirming Home shows a rewarded video and then loads another with the game's ad unit
        // id.
        Click(view.homeBtn);
        Click(MsgBox().confirmBtn);
        Frames(1);
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal(new[] { "Admob showRewardedVideo", "Admob loadRewardedVideo ca-app-pub-0000000000000000/0000000000" }, Host.logged);
    }
}
