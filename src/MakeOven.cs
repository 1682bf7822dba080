/*
 * Models the oven as a bake timer. Clicking the switch toggles baking, and Update adds time only
 * while the oven is on. Progress goes out through onWorking as elapsed time over maxOvenTime, and
 * running past maxOvenTime stops the oven and fires onTimeBad. The elapsed time carries over when
 * the oven is stopped and restarted. OnDrop places the dropped pan and shrinks it, then
 * OnPanEnterEnd closes the door, enables the switch and fires onReadyOver. Every callback is
 * checked for null before it is called.
 */
using UnityEngine;
using UnityEngine.Events;

using Assets.Plugins.Common;

/// <summary>
/// oven工作.
/// </summary>
public class MakeOven : MonoBehaviour
{
    public delegate void MakeOvenEnteredPan();
    /// <summary>
    /// Receives whether the oven is now on, together with the fraction of the bake time elapsed at
    /// that moment.
    /// </summary>
    public delegate void MakeOvenSwitch(bool isopen, float percent);
    public delegate void MakeOvenTimeBad();
    public delegate void MakeOvenWorkingDelegate(float percent);

    public UISprite doorUIS;
    //work flag
    private bool mIsWorking = false;
    //工作时候实际已用时间
    private float mIsOvenedTime = 0;
    //onworking
    public MakeOvenWorkingDelegate onWorking;
    //onovertime
    public MakeOvenTimeBad onTimeBad;
    public MakeOvenEnteredPan onReadyOver;
    public GameObject switchBtn;
    public UISprite switchUIS;
    /// <summary>
    /// Holds the ID of the looping bake sound, which is -2 before any bake starts; stopping uses
    /// StopAllSingelSound instead of this ID.
    /// </summary>
    private int soundID = -2;
    public MakeOvenSwitch onSwitch;

    /// <summary>
    /// 成个总时间
    /// </summary>
    public float maxOvenTime = 10f;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(switchBtn).onClick += OnSwitchBtnClicked;
        // The switch stays unclickable from here until OnPanEnterEnd enables it after a pan has
        // entered.
        switchBtn.GetComponent<Collider>().enabled = false;
    }
    /// <summary>
    /// 打开门
    /// </summary>
    public void OpenDoor()
    {
        SoundService.Instance.PlaySoundSimple("open_the_oven");
        doorUIS.spriteName = "oven_door1";
    }
    /// <summary>
    /// work handler
    /// </summary>
    /// <param name="obj"></param>
    void OnSwitchBtnClicked(GameObject obj)
    {
        if (!mIsWorking)
        {
            //start
            SoundService.Instance.PlaySoundSimple("ovenbutton_press");
            mIsWorking = true;
            // The switch shows "btn_off" while baking and "btn_on" while stopped.
            switchUIS.spriteName = "btn_off";
            //start sound 
            soundID = SoundService.Instance.PlaySoundSingel("ovenbake", true);
            doorUIS.spriteName = "oven_door2";
            // The percent includes time from earlier bakes, so restarting after stopping at 4 s of
            // 10 reports 0.4.
            float percent = mIsOvenedTime / maxOvenTime;
            if (onSwitch != null)
            {
                onSwitch.Invoke(true, percent);
            }
        }
        else
        {
            //stop
            SoundService.Instance.PlaySoundSimple("ovenbutton_press");
            mIsWorking = false;
            switchUIS.spriteName = "btn_on";
            //stop all sound
            SoundService.Instance.StopAllSingelSound();
            //close
            doorUIS.spriteName = "oven_door0";
            float percent = mIsOvenedTime / maxOvenTime;
            if (onSwitch != null)
            {
                onSwitch.Invoke(false, percent);
            }
        }
    }
    void Update()
    {
        if (!mIsWorking) return;
        // Adds each frame's delta time. The total can pass maxOvenTime partway through a frame, so
        // onWorking may report a value slightly above 1 in the frame before the oven stops.
        mIsOvenedTime += Time.deltaTime;
        float percent = mIsOvenedTime / maxOvenTime;
        if (onWorking != null)
        {
            onWorking.Invoke(percent);
        }
        // Passing maxOvenTime stops the bake and fires onTimeBad exactly once, because mIsWorking
        // becomes false. The switch stays clickable and shows stopped, so the player can restart
        // baking from the start.
        if (mIsOvenedTime > maxOvenTime)
        {
            //over times
            mIsWorking = false;
            mIsOvenedTime = 0;
            switchUIS.spriteName = "btn_on";
            SoundService.Instance.StopAllSingelSound();
            if (onTimeBad != null)
            {
                onTimeBad.Invoke();
            }
        }
    }
    /// <summary>
    /// Stops the looping bake sound when the oven goes.
    /// </summary>
    void OnDestroy()
    {
        SoundService.Instance.StopAllSingelSound();
    }
    /// <summary>
    /// Turns off the dropped object's collider and snaps it to a fixed local position. It then
    /// shrinks the object to half size over 0.5 s after a 0.5 s delay, after which iTween calls
    /// OnPanEnterEnd by name.
    /// </summary>
    public void OnDrop(GameObject go)
    {
        SoundService.Instance.PlaySoundSimple("select_item");
        if (go.GetComponent<Collider>() != null)
        {
            go.GetComponent<Collider>().enabled = false;
        }
        go.transform.localPosition = new Vector3(-66f, -117f, 0f);
        //iTween scaleto
        iTween.ScaleTo(go, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f, "delay", 0.5f, "oncomplete", "OnPanEnterEnd", "oncompletetarget", this.gameObject, "islocal", true));
    }
    void OnPanEnterEnd()
    {
        // Turns off this oven's own collider so it takes no further drops, then makes the switch
        // usable.
        this.gameObject.GetComponent<Collider>().enabled = false;
        doorUIS.spriteName = "oven_door0";
        switchBtn.GetComponent<Collider>().enabled = true;
        SoundService.Instance.PlaySoundSimple("open_the_oven");
        if (onReadyOver != null)
        {
            onReadyOver.Invoke();
        }
    }
}
