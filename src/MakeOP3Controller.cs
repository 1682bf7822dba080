/*
 * Runs the baking step through MakeOven's callbacks. After a short delay it shows a guide and
 * opens the oven door, and it passes bake progress on to MakeUIVC. If the oven is switched off
 * between 30% and 80% of the bake time, the next button appears. Reaching 80% or more when the
 * switch is used, or overrunning the full bake time, shows a failure box, and confirming that box
 * asks MakeUIVC to resume the current game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Plugins.Common;

public class MakeOP3Controller : MonoBehaviour
{
    public MakeUIVC makeUIVC;
    public MakeOven oven;

    // Use this for initialization
    void Start()
    {
        //init
        oven.onWorking = OnOvenWorking;
        // These are assignments, so they replace any earlier callbacks on this oven.
        oven.onTimeBad = OnOvenWorkBad;
        oven.onReadyOver = OnOvenReady;
        oven.onSwitch = OnOvenSwitch;

        makeUIVC = MakeUIVC._instance;
        StartCoroutine(Delay2OpenOven());
        MakeTip.Instance.ShowOp4HandTip();
    }
    IEnumerator Delay2OpenOven()
    {
        yield return new WaitForSeconds(1.2f);
        MakeTip.Instance.ShowTipWithTipID("guide4");
        yield return new WaitForEndOfFrame();
        oven.OpenDoor();
    }
    void OnOvenWorking(float percent)
    {
        makeUIVC.UpdateOvenProgress(percent);
    }
    void OnOvenWorkBad()
    {
        makeUIVC.HiddenNextBtn();
        UIMaster.Instance.ShowMsgBox("FAIL", "Cake baked, please do it again！", UIMsgBox.Style.JustConfirm, UIMsgBoxBack);
    }
    void UIMsgBoxBack(UIMsgBox.ClickIndex index)
    {
        if (index == UIMsgBox.ClickIndex.Confirm)
        {
            makeUIVC.ResumeCurGame();
        }
    }
    void OnOvenSwitch(bool isworking, float percented)
    {
        MakeTip.Instance.HideenOp1HandTip();
        // The percent is elapsed time over maximum bake time; with a 10 s maximum, stopping
        // between 3 s and 8 s succeeds. The 80% check below runs whether the switch started or
        // stopped the oven, and it shows the failure box 1.5 s later.
        if (!isworking && percented > 0.3f && percented < 0.8f)
        {
            makeUIVC.ShowNextBtn();
            MakeTip.Instance.ShowInspaireWithIID("hint15");
        }
        //烤太久了
        if (percented >= 0.8f)
        {
            StartCoroutine(waitForBad());
        }
    }
    IEnumerator waitForBad()
    {
        yield return new WaitForSeconds(1.5f);
        //强制停掉所有声音
        SoundService.Instance.StopAllSingelSound();
        OnOvenWorkBad();
    }
    void OnOvenReady()
    {
        makeUIVC.ShowOvenPro();
        MakeTip.Instance.HideenOp1HandTip();
        MakeTip.Instance.ShowOp5HandTip();
    }
}
