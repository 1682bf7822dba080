/*
 * A draggable pan that shows the four cupcakes from the liner step, each with its slot's liner and
 * the same batter frame. Start runs the base drag setup, fills in the sprites and turns the
 * collider on 2.5 s later. Release is handled by an empty override.
 */
using UnityEngine;
using System.Collections;

using Assets.Plugins.Common;
using System.Collections.Generic;

//盘子拖动到模子上成dish需要的控件
public class MakeOP3Pan : UIDragDropItem
{
    public UI2DSprite liner1UIS;
    public UI2DSprite liner2UIS;
    public UI2DSprite liner3UIS;
    public UI2DSprite liner4UIS;

    public UI2DSprite main1UIS;
    public UI2DSprite main2UIS;
    public UI2DSprite main3UIS;
    public UI2DSprite main4UIS;

    // Use this for initialization
    protected override void Start()
    {
        // Calls the base Start so that UIDragDropItem's own setup still runs.
        base.Start();
        InitWithOP2Info();
        StartCoroutine(Delay2EnableDrag());
    }
    IEnumerator Delay2EnableDrag()
    {
        yield return new WaitForSeconds(2.5f);
        // The collider is turned on only after 2.5 s, so the pan can be picked up only from then
        // on.
        gameObject.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Sets the liners and mains.
    /// </summary>
    private void InitWithOP2Info()
    {
        // Liner sprites are looked up by slot name using variant 1; the finished-cupcake view uses
        // variant 0.
        liner1UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSlotLinerSprite("slot1", 1);
        liner2UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSlotLinerSprite("slot2", 1);
        liner3UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSlotLinerSprite("slot3", 1);
        liner4UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSlotLinerSprite("slot4", 1);

        // All four cups use batter frame 5, unlike frame 3 in the earlier steps.
        main1UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(5);
        main2UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(5);
        main3UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(5);
        main4UIS.sprite2D = GameDataService.GetInstance().makeData.GetCurSelCupCakeBatterSprite(5);

        main1UIS.enabled = true;
        main2UIS.enabled = true;
        main3UIS.enabled = true;
        main4UIS.enabled = true;
    }

    /// <summary>
    /// This override replaces UIDragDropItem's release handling, so nothing runs here when the pan
    /// is let go.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
    }
}
