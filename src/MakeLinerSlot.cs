using UnityEngine;

/// <summary>
/// One of the four pan slots of the second step; its object is named slot1 to slot4. A liner icon
/// dropped on it puts that liner in the slot; anything else dropped on it is the batter bowl.
/// </summary>
public class MakeLinerSlot : MonoBehaviour
{
    public delegate void MakeLinerSlotDropedLiner(string linerID, string slotID);
    public delegate void MakeLinerSlotDropedBatter(string slotID);

    public UI2DSprite linerUIS;
    public UI2DSprite batterUIS;

    public MakeLinerSlotDropedLiner onDropedLiner;
    public MakeLinerSlotDropedBatter onDropedBatter;

    void OnDrop(GameObject go)
    {
        MakeIconLiner icon = go.GetComponent<MakeIconLiner>();
        if (icon != null)
        {
            linerUIS.sprite2D = GameDataService.GetInstance().makeData.GetLinerSprite(icon.LinerID, 1);
            linerUIS.enabled = true;
            if (onDropedLiner != null)
            {
                onDropedLiner.Invoke(icon.LinerID, gameObject.name);
            }
        }
        else
        {
            batterUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(4);
            batterUIS.enabled = true;
            if (onDropedBatter != null)
            {
                onDropedBatter.Invoke(gameObject.name);
            }
        }
    }
}
