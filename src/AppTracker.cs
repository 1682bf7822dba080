/*
 * Lazily provides one persistent AppTracker: the first read of Instance builds a GameObject, adds
 * the component and caches it for every later read.
 */
using System;
using UnityEngine;

public class AppTracker : MonoBehaviour
{

    private static readonly String AppTrackerKey = "YOUR_APP_TRACKER_KEY";
    private static AppTracker mInst;
    public static AppTracker Instance
    {
        get
        {
            if (mInst == null)
            {
                AppTracker.Create();
            }
            return mInst;
        }
    }
	
	public void Load() {
		
	}
	
    private static void Create()
    {
        GameObject go = new GameObject("_AppTracker");
        // Keeps the host object across scene loads so the cached instance stays valid.
        DontDestroyOnLoad(go);
        mInst = go.AddComponent<AppTracker>();
    }
	
	void Start () {
		
	}
}
