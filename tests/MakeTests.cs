/*
 * Plays the cupcake-making steps through MakeGameRoot, one test per step, after StartMake has
 * built the tip, message-box and make-screen prefabs. Each step prefab is built in code with its
 * controller on a child named controller. After StartMake the tests look that controller up by
 * name and drive it with NGUI-style touches and drags. They then advance frames, 0.1 s each by
 * default, so that timed moves and tweens can finish. The last tests cover the home button, the
 * tip slides and the touch rule for dragging a decoration.
 */
using UnityEngine;
using Xunit;

public class MakeTests : GameTest
{
    /// <summary>The tip and make-screen prefabs, and the scene's MakeGameRoot running these steps.</summary>
    private static MakeGameRoot StartMake(params GameObject[] steps)
    {
        MsgBoxPrefab();
        GameStateBuilder.Build();
        MakeTip tip = Prefab<MakeTip>("Prefabs/Make/MakeTip");
        tip.gameObject.AddComponent<UIPanel>();
        Slide(tip.tipGO, tip.gameObject, "OnTipGOMoveEnd");
        Slide(tip.inspaireGO, tip.gameObject, "OnInspaireMoveEnd");
        MakeUIVC ui = Prefab<MakeUIVC>("Prefabs/UI/MakeUIVC");
        // Next and the oven progress bar start hidden. The tests read the Next button's activeSelf
        // to tell whether a step is done.
        ui.nextBtn.AddComponent<TweenAlpha>();
        ui.nextBtn.AddComponent<TweenScale>();
        ui.nextBtn.SetActive(false);
        ui.ovenProGO.SetActive(false);
        // The root is added after all prefabs and states exist, and two frames let it start the
        // first step.
        MakeGameRoot root = new GameObject("MakeGameRoot").AddComponent<MakeGameRoot>();
        root.opPrefabs = steps;
        Frames(2);
        return root;
    }

    private static void Slide(GameObject go, GameObject receiver, string callback)
    {
        // The tween starts disabled, so it plays only when the tip code enables it. Its from value
        // (0, 500, 0) is the spot the tip test expects both panels to return to.
        TweenPosition tween = go.AddComponent<TweenPosition>();
        tween.enabled = false;
        tween.from = new Vector3(0, 500, 0);
        tween.duration = 0.5f;
        tween.eventReceiver = receiver;
        tween.callWhenFinished = callback;
    }

    /// <summary>A step prefab: its controller sits on a child of the step's root.</summary>
    private static T Step<T>(string name) where T : Component
    {
        // The controller sits on a child, so op.transform.parent is the step root that is passed
        // to StartMake.
        return Fill(Child(Host.Prefab("Prefabs/Make/" + name), "controller").AddComponent<T>());
    }

    private static GameObject NextBtn
    {
        get { return MakeUIVC._instance.nextBtn; }
    }

    [Fact]
    public void Step1IngredientsFillTheBowlThenStirringMixesTheBatter()
    {
        // op is set up on the prefab. The assertions go through live, the controller found in the
        // scene after StartMake.
        MakeOP1Controller op = Step<MakeOP1Controller>("MakeOP1");
        GameObject step = op.transform.parent.gameObject;
        op.makeBowl = op.bowlGO.AddComponent<MakeBowl>();
        op.bowlGO.AddComponent<UISprite>();
        op.bowlGO.transform.localPosition = new Vector3(100, 50, 0);
        MakeStir stir = op.toolstirGO.AddComponent<MakeStir>();
        stir.mixTarget = op.bowlGO;
        Fill(stir);
        op.toolstirGO.AddComponent<TweenPosition>().enabled = false;
        op.toolstirGO.AddComponent<UISprite>();
        string[] items = { "butter0", "egg0", "flour0", "mainmat0", "milk0", "suger0" };
        foreach (string item in items)
            Child(step, item).AddComponent<UIDragDropItem>();
        // Everything that should appear later starts hidden, so each assertion sees a change made
        // by the step.
        foreach (GameObject go in new[] { op.toolstirGO, op.batterGO, op.butter1GO, op.egg1GO, op.flour1GO, op.mainmat1GO, op.milk1GO, op.suger1GO })
            go.SetActive(false);
        StartMake(step);

        MakeOP1Controller live = Find<MakeOP1Controller>("controller");
        GameObject[] shown = { live.butter1GO, live.egg1GO, live.flour1GO, live.mainmat1GO, live.milk1GO, live.suger1GO };
        // Each drop on the bowl shows that ingredient's second sprite. The bowl container is
        // hidden only after all six drops.
        for (int i = 0; i < items.Length; i++)
        {
            Assert.True(live.bowlContainerGO.activeSelf);
            DragDrop(GameObject.Find(items[i]), live.bowlGO);
            Assert.True(shown[i].activeSelf);
        }
        Assert.False(live.bowlContainerGO.activeSelf);
        Assert.True(live.batterGO.activeSelf);
        Assert.False(live.toolstirGO.activeSelf);

        // Six frames (0.6 s) bring the bowl to the world origin and then show the stirring tool.
        Frames(6);
        Assert.Equal(Vector3.zero, live.bowlGO.transform.position);
        Assert.True(live.toolstirGO.activeSelf);

        // Stirring counts only while pressed: 1 s pressed gives batter1, 1 s released adds
        // nothing, and another 1 s gives batter2. The third stage and Next come after 11 more
        // frames.
        Touch(live.toolstirGO, "OnPress", true);
        Frames(10);
        Assert.Equal("Make/CupCakes/1/batter1", live.batterUIS.sprite2D.name);
        Touch(live.toolstirGO, "OnPress", false);
        Frames(10);
        Touch(live.toolstirGO, "OnPress", true);
        Frames(10);
        Assert.Equal("Make/CupCakes/1/batter2", live.batterUIS.sprite2D.name);
        Assert.False(NextBtn.activeSelf);
        Frames(11);
        Assert.Equal("Make/CupCakes/1/batter3", live.batterUIS.sprite2D.name);
        Assert.True(NextBtn.activeSelf);

        // Touch 1 ends its drag and touch 2 starts a new one, which moves the tool by exactly its
        // (10, 5) delta.
        Vector3 stirAt = live.toolstirGO.transform.localPosition;
        UICamera.currentTouchID = 1;
        Touch(live.toolstirGO, "OnDragStart");
        EndThenDragWithAnotherTouch(live.toolstirGO);
        Assert.Equal(stirAt + new Vector3(10, 5, 0), live.toolstirGO.transform.localPosition);
    }

    [Fact]
    public void Step2LinersGoIntoTheSlotsThenBatterInAllFourEndsTheStep()
    {
        MakeOP2Controller op = Step<MakeOP2Controller>("MakeOP2");
        GameObject step = op.transform.parent.gameObject;
        MakeLinerSlot[] slots = new MakeLinerSlot[4];
        for (int i = 0; i < 4; i++)
            slots[i] = Fill(Child(step, "slot" + (i + 1)).AddComponent<MakeLinerSlot>());
        op.slot1 = slots[0];
        op.slot2 = slots[1];
        op.slot3 = slots[2];
        op.slot4 = slots[3];
        op.linerIconGrid.AddComponent<UIGrid>();
        op.linerIconPrefab = Prefab<MakeIconLiner>("Prefabs/Make/LinerIcon").gameObject;
        StartMake(step);
        // Three more frames let the liner icons appear in the grid.
        Frames(3);

        MakeOP2Controller live = Find<MakeOP2Controller>("controller");
        Transform grid = live.linerIconGrid.transform;
        // Icons are in liner order: index 5 has ID 6 and is open, and index 6 is locked. A locked
        // icon dropped anywhere stays where it was.
        Assert.Equal(47, grid.childCount);
        MakeIconLiner six = grid.GetChild(5).GetComponent<MakeIconLiner>(), seven = grid.GetChild(6).GetComponent<MakeIconLiner>();
        Assert.Equal("6", six.LinerID);
        Assert.False(six.lockGO.activeSelf);
        Assert.True(seven.lockGO.activeSelf);
        Vector3 lockedAt = seven.transform.localPosition;
        DragDrop(seven.gameObject, seven.gameObject);
        Assert.Equal(lockedAt, seven.transform.localPosition);

        MakeLinerSlot[] liveSlots = { live.slot1, live.slot2, live.slot3, live.slot4 };
        for (int i = 0; i < 4; i++)
            DragDrop(grid.GetChild(i).gameObject, liveSlots[i].gameObject);
        Assert.Equal("Make/Liners/4_1", live.slot4.linerUIS.sprite2D.name);
        // 0.8 s later the pan is at (282, -10, 0) and the bowl from step 1 appears for pouring.
        Frames(8);
        Assert.Equal(new Vector3(282, -10, 0), live.panGO.transform.localPosition);
        MakeData make = GameDataService.GetInstance().makeData;
        Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { make.slot1LinerID, make.slot2LinerID, make.slot3LinerID, make.slot4LinerID });
        Assert.True(live.op1BowlGO.activeSelf);

        // Batter in three slots is not enough; Next shows only once the fourth slot is filled.
        for (int i = 0; i < 3; i++)
            DragDrop(live.op1BowlGO, liveSlots[i].gameObject);
        Assert.False(NextBtn.activeSelf);
        DragDrop(live.op1BowlGO, live.slot4.gameObject);
        Assert.True(NextBtn.activeSelf);
        // By the end of this step the game has set the Unity Ads game id.
        Assert.Equal("YOUR_UNITY_ADS_GAME_ID", UnityEngine.Advertisements.Advertisement.gameId);
    }

    [Fact]
    public void Step3BakesOffersNextInTheWindowFailsWhenTooLongAndStopsTheSoundWithTheOven()
    {
        // The oven, its switch and the pan get colliders. The pan's collider starts off, and
        // BakeReady checks when the step turns it on.
        MakeOP3Controller op = Step<MakeOP3Controller>("MakeOP3");
        GameObject step = op.transform.parent.gameObject;
        GameObject oven = Child(step, "oven");
        oven.AddComponent<Collider>();
        op.oven = Fill(oven.AddComponent<MakeOven>());
        op.oven.switchBtn.AddComponent<Collider>();
        GameObject pan = Child(step, "pan");
        pan.AddComponent<Collider>().enabled = false;
        Fill(pan.AddComponent<MakeOP3Pan>());
        StartMake(step);
        MakeUIVC ui = MakeUIVC._instance;

        MakeOven liveOven = Find<MakeOven>("oven");
        // Once the oven is ready to bake, the progress bar is shown.
        BakeReady(liveOven);
        Assert.True(ui.ovenProGO.activeSelf);
        // A single 5 s frame moves the indicator to (0, 280, 0) and lights dot1. Switching off at
        // that point shows Next.
        Click(liveOven.switchBtn);
        Frames(1, 5f);
        Assert.Equal(new Vector3(0, 280, 0), ui.ovenIndicatorGO.transform.localPosition);
        Assert.Equal("dot1", ui.ovenProIndicatorUIS.spriteName);
        Click(liveOven.switchBtn);
        Assert.True(NextBtn.activeSelf);

        // Switching on again and running six 1 s frames bakes too long: Next hides and a FAIL box
        // opens.
        Click(liveOven.switchBtn);
        Frames(6, 1f);
        Assert.False(NextBtn.activeSelf);
        Assert.Equal("FAIL", MsgBox().titleLabel.text);
        // Confirming resets the indicator and dot and replaces the oven. The old oven compares
        // equal to null because Unity's == treats a destroyed object as null.
        Click(MsgBox().confirmBtn);
        Frames(1);
        Assert.Equal(new Vector3(0, -240, 0), ui.ovenIndicatorGO.transform.localPosition);
        Assert.Equal("dot0", ui.ovenProIndicatorUIS.spriteName);
        Assert.True(liveOven == null);

        MakeOven freshOven = Find<MakeOven>("oven");
        BakeReady(freshOven);
        Click(freshOven.switchBtn);
        // The bake sound on sound0 plays while baking and has stopped one frame after the oven is
        // destroyed.
        AudioSource bakeSound = Find<AudioSource>("sound0");
        Assert.True(bakeSound.isPlaying);
        Object.Destroy(freshOven.gameObject);
        Frames(1);
        Assert.False(bakeSound.isPlaying);
    }

    /// <summary>The pan, draggable after 2.5 s, dropped into the oven; the switch turns on once it is in.</summary>
    private static void BakeReady(MakeOven oven)
    {
        GameObject pan = GameObject.Find("pan");
        // The pan's collider is still off after 2.4 s and on by 2.6 s, which is consistent with a
        // 2.5 s wait at 0.1 s per frame.
        Frames(24);
        Assert.False(pan.GetComponent<Collider>().enabled);
        Frames(2);
        DragDrop(pan, oven.gameObject);
        // Clicking the switch while the pan is still being scaled sets no sprite. 1.1 s later the
        // pan is at half scale.
        Click(oven.switchBtn);
        Assert.Null(oven.switchUIS.spriteName);
        Frames(11);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), pan.transform.localScale);
    }

    [Fact]
    public void Step4ShowsTheChosenLinersAndAfterTheLastStepTheGameGoesHome()
    {
        MakeOP4Controller op = Step<MakeOP4Controller>("MakeOP4");
        GameObject[] cakes = { op.c1, op.c2, op.c3, op.c4 };
        for (int i = 0; i < 4; i++)
        {
            // Cupcake i is tied to slot i + 1 through makeID and starts hidden.
            Fill(cakes[i].AddComponent<MakeOP4CupCake>()).makeID = "slot" + (i + 1);
            cakes[i].SetActive(false);
        }
        MakeData make = GameDataService.GetInstance().makeData;
        // Liner IDs as step 2 stores them; the cupcakes must show these in slot order.
        make.slot1LinerID = "3";
        make.slot2LinerID = "5";
        make.slot3LinerID = "1";
        make.slot4LinerID = "6";
        // An empty first step lets the test finish it by hand with OnOpDone, then press Next to
        // reach step 4.
        MakeGameRoot root = StartMake(Host.Prefab("Prefabs/Make/Empty"), op.transform.parent.gameObject);

        root.OnOpDone();
        Click(NextBtn);
        Assert.False(NextBtn.activeSelf);
        // After 0.7 s, each cupcake shows its slot's liner sprite with suffix _0, and Next is
        // offered again.
        Frames(7);
        MakeOP4Controller live = Find<MakeOP4Controller>("controller");
        GameObject[] liveCakes = { live.c1, live.c2, live.c3, live.c4 };
        string[] liners = { "3", "5", "1", "6" };
        for (int i = 0; i < 4; i++)
        {
            Assert.True(liveCakes[i].activeSelf);
            Assert.Equal("Make/Liners/" + liners[i] + "_0", liveCakes[i].GetComponent<MakeOP4CupCake>().linerUIS.sprite2D.name);
        }
        Assert.True(NextBtn.activeSelf);

        // A message box is open by now, and confirming it loads Home.
        Click(MsgBox().confirmBtn);
        Frames(1);
        Assert.Equal("Home", Application.loadedLevelName);
    }

    [Fact]
    public void HomeFromTheMakeScreenGoesHomeAndOffersARewardedVideo()
    {
        StartMake(Host.Prefab("Prefabs/Make/Empty"));
        // A rewarded video is loaded first so that leaving by Home can show it. The show call then
        // appears in Host.logged.
        admob.Admob.Instance().loadRewardedVideo("test");
        Click(MakeUIVC._instance.homeBtn);
        Frames(1);
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Contains("Admob showRewardedVideo", Host.logged);
    }

    [Fact]
    public void ATipAndAHintSlideInAndBackASecondLater()
    {
        StartMake(Host.Prefab("Prefabs/Make/Empty"));
        MakeTip tip = MakeTip.Instance;
        tip.ShowTipWithTipID("guide1");
        tip.ShowInspaireWithIID("hint13");
        // Both panels are at the origin after 0.6 s, past the 0.5 s slide. They are still there at
        // 1.2 s and are back at (0, 500, 0) by 2.3 s.
        Frames(6);
        Assert.True(tip.inspaireGO.activeSelf);
        Assert.Equal(Vector3.zero, tip.tipGO.transform.localPosition);
        Assert.Equal(Vector3.zero, tip.inspaireGO.transform.localPosition);
        Frames(6);
        Assert.Equal(Vector3.zero, tip.tipGO.transform.localPosition);
        Frames(11);
        Assert.Equal(new Vector3(0, 500, 0), tip.tipGO.transform.localPosition);
        Assert.Equal(new Vector3(0, 500, 0), tip.inspaireGO.transform.localPosition);
    }

    /// <summary>Touch 1 ends its drag; then touch 2 drags by (10, 5).</summary>
    private static void EndThenDragWithAnotherTouch(GameObject go)
    {
        // Ending touch 1 first is what lets touch 2 take over the drag.
        UICamera.currentTouchID = 1;
        Touch(go, "OnDragEnd");
        UICamera.currentTouchID = 2;
        Touch(go, "OnDragStart");
        Touch(go, "OnDrag", new Vector2(10, 5));
    }

    [Fact]
    public void ADecorationFollowsItsOwnDragScaledByTheRootAndATapRemovesIt()
    {
        GameObject ui = new GameObject("UIRoot");
        // pixelSizeAdjustment 2 doubles each drag delta, so (10, 5) moves the widget by (20, 10).
        ui.AddComponent<UIRoot>().pixelSizeAdjustment = 2f;
        DressWidget widget = Child(ui, "widget").AddComponent<DressWidget>();
        Frames(1);
        UICamera.currentTouchID = 1;
        Touch(widget.gameObject, "OnDragStart");
        Touch(widget.gameObject, "OnDrag", new Vector2(10, 5));
        // Touch 2 drags while touch 1 still holds the drag, so its delta is ignored and the widget
        // stays at (20, 10).
        UICamera.currentTouchID = 2;
        Touch(widget.gameObject, "OnDrag", new Vector2(10, 5));
        Assert.Equal(new Vector3(20, 10, 0), widget.transform.localPosition);
        // Once touch 1 has ended, touch 2's drag counts: (20, 10) plus 2 × (10, 5) gives (40, 20).
        EndThenDragWithAnotherTouch(widget.gameObject);
        Assert.Equal(new Vector3(40, 20, 0), widget.transform.localPosition);

        // A tap removes the widget, and it is destroyed by the next frame.
        Touch(widget.gameObject, "OnClick");
        Frames(1);
        Assert.True(widget == null);
    }
}
