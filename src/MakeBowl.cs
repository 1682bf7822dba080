using UnityEngine;

/// <summary>
/// The bowl of the first step. It takes the ingredients dropped on it until it holds fullCount of
/// them; then, while the stir tool is on it, it mixes through mixStageCount stages of
/// mixStageTime seconds each.
/// </summary>
public class MakeBowl : MonoBehaviour
{
    public delegate void MakeBowlDropedItem(GameObject go);
    public delegate void MakeBowlFull();
    public delegate void MakeBowlMixProgress(int stage);
    public delegate void MakeBowlMixOver();

    public MakeBowlDropedItem onDropedItem;
    public MakeBowlFull onFull;
    public MakeBowlMixProgress onMixProgress;
    public MakeBowlMixOver onMixOver;

    public int fullCount = 6;
    public int mixStageCount = 10;
    public float mixStageTime = 0.3f;

    private int mDropedCount = 0;
    private bool mIsStirring = false;
    private float mMixedTime = 0;
    private int mMixStage = 0;

    void OnDrop(GameObject go)
    {
        if (mDropedCount >= fullCount)
        {
            return;
        }
        mDropedCount++;
        if (onDropedItem != null)
        {
            onDropedItem.Invoke(go);
        }
        if (mDropedCount == fullCount && onFull != null)
        {
            onFull.Invoke();
        }
    }

    void OnStirEnter()
    {
        mIsStirring = mDropedCount >= fullCount;
    }

    void OnStirOut()
    {
        mIsStirring = false;
    }

    void Update()
    {
        if (!mIsStirring || mMixStage >= mixStageCount)
        {
            return;
        }
        mMixedTime += Time.deltaTime;
        if (mMixedTime < (mMixStage + 1) * mixStageTime)
        {
            return;
        }
        mMixStage++;
        if (onMixProgress != null)
        {
            onMixProgress.Invoke(mMixStage);
        }
        if (mMixStage == mixStageCount && onMixOver != null)
        {
            onMixOver.Invoke();
        }
    }
}
