using UnityEngine;

/// <summary>
/// Runs the make steps in order, one at a time. Each step is made from its prefab right below this
/// object, so a step's controller, one transform further down, finds this root as
/// transform.parent.parent. The object is named "MakeGameRoot": MakeTip.Create finds it so.
/// </summary>
public class MakeGameRoot : MonoBehaviour
{
    public GameObject[] opPrefabs;

    private MakeUIVC mMakeUIVC;
    private int mCurOpIndex = 0;
    private GameObject mCurOpGO;

    void Start()
    {
        mMakeUIVC = UIMaster.Instance.ChangeViewState("MakeUIVC") as MakeUIVC;
        mMakeUIVC.makeGameRoot = this;
        CreateCurOp();
    }

    public void OnOpDone()
    {
        mMakeUIVC.ShowNextBtn();
    }

    /// <summary>
    /// Goes on to the next step; after the last one the game goes home (state 1).
    /// </summary>
    public void OnUiNext()
    {
        mMakeUIVC.HiddenNextBtn();
        mMakeUIVC.HiddenOvenPro();
        mCurOpIndex++;
        if (mCurOpIndex < opPrefabs.Length)
        {
            CreateCurOp();
        }
        else
        {
            GameStateService.GetInstance().ChangeState(1u, null);
        }
    }

    /// <summary>
    /// Starts the current step afresh.
    /// </summary>
    public void OnUiResumeCurOp()
    {
        CreateCurOp();
    }

    private void CreateCurOp()
    {
        if (mCurOpGO != null)
        {
            Destroy(mCurOpGO);
        }
        mCurOpGO = Instantiate(opPrefabs[mCurOpIndex]) as GameObject;
        mCurOpGO.transform.parent = transform;
        mCurOpGO.transform.localPosition = Vector3.zero;
        mCurOpGO.transform.localScale = Vector3.one;
    }
}
