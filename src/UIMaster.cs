using UnityEngine;

/// <summary>
/// Shows the screens and message boxes from their prefabs in Resources/Prefabs/UI/. Created on
/// first use, on a GameObject that survives scene loads.
/// </summary>
public class UIMaster : MonoBehaviour
{
    private static UIMaster mInst = null;
    private UIViewController mCurView;

    public static UIMaster Instance
    {
        get
        {
            if (mInst == null)
            {
                Create();
            }
            return mInst;
        }
    }

    private static void Create()
    {
        GameObject go = new GameObject("_UIMaster");
        DontDestroyOnLoad(go);
        mInst = go.AddComponent<UIMaster>();
    }

    public void Load()
    {
    }

    /// <summary>
    /// Replaces the shown screen by the one of that name. A screen belongs to its level, so a level
    /// load removes it with the rest of the scene.
    /// </summary>
    public UIViewController ChangeViewState(string name)
    {
        if (mCurView != null)
        {
            Destroy(mCurView.gameObject);
        }
        mCurView = CreateFromPrefab(name).GetComponent<UIViewController>();
        return mCurView;
    }

    /// <summary>
    /// The box hangs under this kept object, so it stays open across a level load.
    /// </summary>
    public void ShowMsgBox(string title, string message, UIMsgBox.Style style, UIMsgBox.UIMsgBoxCallback callback)
    {
        GameObject go = CreateFromPrefab("UIMsgBox");
        go.transform.parent = transform;
        go.GetComponent<UIMsgBox>().Show(title, message, style, callback);
    }

    private GameObject CreateFromPrefab(string name)
    {
        GameObject prefab = Resources.Load("Prefabs/UI/" + name, typeof(GameObject)) as GameObject;
        GameObject go = Instantiate(prefab) as GameObject;
        go.name = name;
        return go;
    }
}
