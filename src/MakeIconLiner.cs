using UnityEngine;

/// <summary>
/// A liner icon in the second step's picker, dragged onto a pan slot. A locked one shows its lock
/// and cannot be dragged.
/// </summary>
public class MakeIconLiner : UIDragDropItem
{
    public UI2DSprite iconUIS;
    public GameObject lockGO;

    private string mLinerID;

    public string LinerID
    {
        get { return mLinerID; }
    }

    public void SetLinerID(string linerID)
    {
        mLinerID = linerID;
        iconUIS.sprite2D = GameDataService.GetInstance().makeData.GetLinerSprite(linerID, 0);
    }

    public void SetIsLock(bool isLock)
    {
        lockGO.SetActive(isLock);
        enabled = !isLock;
    }
}
