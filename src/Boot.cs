/*
 * Boots the app as a singleton MonoBehaviour. Start sets up common services and framework
 * singletons, caps the frame rate, then runs a coroutine that loads AppTracker, SoundService and
 * UIMaster one frame apart before switching GameStateService to state 0. On quit it releases
 * framework singletons before common ones, then clears SingletonManager. LateUpdate offers a quit
 * confirmation on Escape, with a flag that blocks a second box until the callback runs.
 */
using Assets.Plugins.Common;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Boot : MonoSingleton<Boot>
{
    /// <summary>
    /// Set when the quit box opens and cleared in UIMsgBoxBack whatever button is clicked, so
    /// holding or repeating Escape opens only one box.
    /// </summary>
    private bool mShowingQuitTip;

    public override bool Initialize()
    {
        return true;
    }

    public override void Uninitialize()
    {
    }

    void Awake()
    {
        Debug.Log(Application.persistentDataPath);
        // Keeps Boot, and so the LoadApp coroutine, alive across scene changes.
        DontDestroyOnLoad(gameObject);
    }

	void Start ()
	{
        // Common setup runs first, so Log exists before the framework singletons are created.
        InitCommon(true);
        InitFramework(true);

        Application.targetFrameRate = 45;

        StartCoroutine(LoadApp());
    }

    IEnumerator LoadApp()
    {
        print(Application.persistentDataPath);
        // Each yield ends the frame, so every Load call below runs in its own frame.
        yield return null;

        AppTracker.Instance.Load();
        yield return null;

        SoundService.Instance.Load();
        yield return null;

        UIMaster.Instance.Load();
        yield return null;

        // Runs only after all three loads, passing state 0 with a null argument.
        Singleton<GameStateService>.GetInstance().ChangeState(0u, null);
    }

    /// <summary>公用模块初始化</summary>
    public void InitCommon(bool initialize)
    {
        if (initialize)
        {
            // The explicit cast keeps only the low 32 bits of the tick count.
            UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
            Singleton<Log>.GetInstance();
        }
        else
        {
            Log.DestroyInstance();
        }
    }

    /// <summary>框架初始化</summary>
    public void InitFramework(bool initialize)
    {
        if (initialize)
        {
            MonoSingleton<ScheduleService>.GetInstance();
            Singleton<EventService>.GetInstance();
            Singleton<GameDataService>.GetInstance();
            Singleton<GameStateService>.GetInstance();
            // Runs after GameStateService has been created on the line above.
            GameStateBuilder.Build();
        }
        else
        {
            // 游戏状态
            Singleton<GameStateService>.DestroyInstance();
            Singleton<EventService>.DestroyInstance();
            // 任务调度
            ScheduleService.DestroyInstance();
            // 游戏数据
            Singleton<GameDataService>.DestroyInstance();
        }
    }


    protected void OnApplicationQuit()
    {
        // 释放游戏所有的单件实例
        InitFramework(false);
        InitCommon(false);
        // Runs after the explicit teardown, which releases framework singletons before common
        // ones.
        SingletonManager.Clear();
    }

    private void LateUpdate() {

        if(Input.GetKeyDown(KeyCode.Escape)&&!mShowingQuitTip) {
            mShowingQuitTip = true;
            UIMaster.Instance.ShowMsgBox("Quit", "Are you sure!", UIMsgBox.Style.ConfirmAndCancel, UIMsgBoxBack);
        }
	}

    private void UIMsgBoxBack(UIMsgBox.ClickIndex index) {
        mShowingQuitTip = false;
        if(index == UIMsgBox.ClickIndex.Confirm) {
            Application.Quit();
        }
    }
}
