/*
 * Shows the finished cupcakes. It shows a praise banner, reveals four cupcake objects one frame
 * apart and then shows the next button. At the same time, a confirm-or-cancel box offers to carry
 * on decorating.
 */
using UnityEngine;
using System.Collections;
using Assets.Plugins.Common;

public class MakeOP4Controller : MonoBehaviour
{
    public MakeUIVC makeUIVC;
    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public GameObject c4;
    // Use this for initialization
    void Start()
    {
        MakeTip.Instance.ShowInspaireWithIID("hint16");//good/

        makeUIVC = MakeUIVC._instance;
        StartCoroutine(Delay2ShowCupcake());

        UIMaster.Instance.ShowMsgBox("Tips", "Cute cake ! do you want it to become more cute?", UIMsgBox.Style.ConfirmAndCancel, OnHomeBtnAlertBack);
    }

    void OnHomeBtnAlertBack(UIMsgBox.ClickIndex index)
    {
        // Only Confirm moves on, through the game root's OnUiNext; Cancel and any other choice
        // leave the player on this step.
        if (index == UIMsgBox.ClickIndex.Confirm)
        {
            SoundService.Instance.PlaySoundSingel("next_arrow", false);
            makeUIVC.makeGameRoot.OnUiNext();
        }
        else if (index == UIMsgBox.ClickIndex.Cancel)
        {
            //ignore
        }
    }
    IEnumerator ShowDalog()
    {
        yield return new WaitForSeconds(2f);
    }
    IEnumerator Delay2ShowCupcake()
    {
        // Each yield delays the next cupcake by one frame, so the four appear in order and the
        // next button appears only after the last one.
        yield return null;
        c1.SetActive(true);
        yield return null;
        c2.SetActive(true);
        yield return null;
        c3.SetActive(true);
        yield return null;
        c4.SetActive(true);

        yield return null;
        makeUIVC.ShowNextBtn();
    }
}
