/*
 * Draws one finished cupcake from the chosen cake sprite and the liner stored for the slot named
 * in makeID, using variant 0. Each instance needs makeID set to its own slot name; the default is
 * "slot1".
 */
using UnityEngine;
using Assets.Plugins.Common;
public class MakeOP4CupCake : MonoBehaviour
{
    public UI2DSprite mainUIS;
    public UI2DSprite linerUIS;
    public string makeID = "slot1";
    // Use this for initialization
    void Start()
    {
        InitSelf();
    }
    private void InitSelf()
    {
        mainUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeCakeSprite();
        mainUIS.enabled = true;
        mainUIS.MakePixelPerfect();
        linerUIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSlotLinerSprite(makeID, 0);
        linerUIS.enabled = true;
        linerUIS.MakePixelPerfect();
    }
}
