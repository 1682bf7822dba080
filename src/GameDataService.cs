using Assets.Plugins.Common;
using UnityEngine;

/// <summary>
/// The game's data: the scores of the two mini games and what the cupcake-making steps share.
/// </summary>
public class GameDataService : Singleton<GameDataService>
{
    public ScoreData g2048Data;
    public ScoreData m2Data;
    public MakeData makeData;

    public override bool Initialize()
    {
        g2048Data = new ScoreData("2048BestScore");
        m2Data = new ScoreData("M2BestScore");
        makeData = new MakeData();
        return true;
    }
}

/// <summary>
/// The score of one game; the best score is kept in PlayerPrefs under the game's own key.
/// </summary>
public class ScoreData
{
    private string mKey;
    public int curScore = 0;

    public ScoreData(string key)
    {
        mKey = key;
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt(mKey); }
    }

    /// <summary>
    /// Keeps the current score as the best one when it is higher.
    /// </summary>
    public void SycBestScore()
    {
        if (curScore > BestScore)
        {
            PlayerPrefs.SetInt(mKey, curScore);
        }
    }
}

/// <summary>
/// The cupcake in use and the liners chosen for the four pan slots. Sprites load from
/// Resources/Make/CupCakes/(cupcake)/ and Resources/Make/Liners/.
/// </summary>
public class MakeData
{
    public string cupCakeID = "1";

    public string slot1LinerID;
    public string slot2LinerID;
    public string slot3LinerID;
    public string slot4LinerID;

    public Sprite GetCurSelCupCakeMainMat0Sprite()
    {
        return LoadCupCakeSprite("mainmat0");
    }

    public Sprite GetCurSelCupCakeMainMat1Sprite()
    {
        return LoadCupCakeSprite("mainmat1");
    }

    /// <summary>
    /// 0 is the unmixed batter, 1 to 3 the stages of mixing, 4 batter in a liner, 5 in the oven pan.
    /// </summary>
    public Sprite GetCurSelCupCakeBatterSprite(int index)
    {
        return LoadCupCakeSprite("batter" + index);
    }

    public Sprite GetCurSelCupCakeCakeSprite()
    {
        return LoadCupCakeSprite("cake");
    }

    /// <summary>
    /// The liner chosen for the slot ("slot1" to "slot4").
    /// </summary>
    public Sprite GetCurSlotLinerSprite(string slotID, int index)
    {
        switch (slotID)
        {
            case "slot1":
                return GetLinerSprite(slot1LinerID, index);
            case "slot2":
                return GetLinerSprite(slot2LinerID, index);
            case "slot3":
                return GetLinerSprite(slot3LinerID, index);
            default:
                return GetLinerSprite(slot4LinerID, index);
        }
    }

    /// <summary>
    /// Index 0 is the liner of a finished cupcake, 1 the liner in the pan.
    /// </summary>
    public Sprite GetLinerSprite(string linerID, int index)
    {
        return Resources.Load("Make/Liners/" + linerID + "_" + index, typeof(Sprite)) as Sprite;
    }

    private Sprite LoadCupCakeSprite(string name)
    {
        return Resources.Load("Make/CupCakes/" + cupCakeID + "/" + name, typeof(Sprite)) as Sprite;
    }
}
