/*
 * Checks the framework the games run on: the boot sequence, event dispatch by method name, the
 * state service and the stored best score. Each test starts on the fresh engine and singletons
 * that GameTest sets up. It drives the services directly and asserts on what they log or leave in
 * the scene.
 */
using System.Collections.Generic;
using Assets.Plugins.Common;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
    [Fact]
    public void BootLoadsTheServicesOneFrameApartThenEntersStateZero()
    {
        new GameObject("Boot").AddComponent<Boot>();
        // Two frames of 0.1 s. The first services exist, but the sound service does not yet and no
        // state has been entered, so boot spreads its loading over frames.
        Frames(2);
        Assert.NotNull(GameObject.Find("ScheduleService"));
        Assert.NotNull(GameObject.Find("_AppTracker"));
        Assert.Null(GameObject.Find("_SoundService"));
        Assert.Equal(StateMachine.NoStateID, GameStateService.GetInstance().TopStateID);

        // Three more frames finish the boot. State 0 is entered and Title is loaded, while the
        // Boot object itself stays in the scene.
        Frames(3);
        Assert.NotNull(GameObject.Find("_SoundService"));
        Assert.NotNull(GameObject.Find("_UIMaster"));
        Assert.Equal(0u, GameStateService.GetInstance().TopStateID);
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Boot"));
    }

    /// <summary>
    /// Handlers are looked up by method name, so a plain class with private methods can receive
    /// events. Each one records what reached it.
    /// </summary>
    private class Listener
    {
        public List<string> got = new List<string>();
        public System.Action onTest;

        void OnTest(EventArg arg)
        {
            got.Add("test " + ((EventDeclare.TestEventArg)arg).Test);
            if (onTest != null) onTest();
        }

        void OnOther(EventArg arg)
        {
            got.Add("other");
        }

        void OnString(EventArg arg)
        {
            got.Add(((EventDeclare.StringEventArg)arg).ParamString);
        }
    }

    [Fact]
    public void EventsReachTheirHandlersByMethodNameUntilRemoved()
    {
        EventService events = Singleton<EventService>.GetInstance();
        Listener a = new Listener(), b = new Listener();
        events.AddEventHandler(EventId.TestEvent, a, "OnTest");
        // A second method for the same listener and event is never called: a.got below holds no
        // "other", so only the first registration counts.
        events.AddEventHandler(EventId.TestEvent, a, "OnOther");
        events.AddEventHandler(EventId.StringEvent, a, "OnString");
        events.AddEventHandler(EventId.TestEvent, b, "OnTest");
        events.AddEventHandler(EventId.StringEvent, b, "OnString");
        events.SendEvent(EventId.TestEvent, new EventDeclare.TestEventArg { Test = 7 });
        events.SendEvent(EventId.StringEvent, new EventDeclare.StringEventArg { ParamString = "hi" });
        Assert.Equal(new[] { "test 7", "hi" }, a.got);
        Assert.Equal(new[] { "test 7", "hi" }, b.got);

        // Removing with an event id drops a from that event only, so a still hears StringEvent.
        // Removing b without an id drops it from every event.
        events.RemoveEventHandler(EventId.TestEvent, a);
        events.RemoveEventHandler(b);
        events.SendEvent(EventId.TestEvent, new EventDeclare.TestEventArg { Test = 8 });
        events.SendEvent(EventId.StringEvent, new EventDeclare.StringEventArg { ParamString = "again" });
        Assert.Equal(new[] { "test 7", "hi", "again" }, a.got);
        Assert.Equal(new[] { "test 7", "hi" }, b.got);
    }

    [Fact]
    public void HandlersRemovedDuringASendGetNothingAndTheOthersKeepTheirPlace()
    {
        EventService events = Singleton<EventService>.GetInstance();
        Listener[] l = { new Listener(), new Listener(), new Listener(), new Listener() };
        foreach (Listener each in l)
            events.AddEventHandler(EventId.TestEvent, each, "OnTest");
        // l[0] runs first and removes l[1] and l[2] during the first send. Neither receives even
        // that send, and l[3] still gets both.
        l[0].onTest = () => { events.RemoveEventHandler(l[1]); events.RemoveEventHandler(EventId.TestEvent, l[2]); };

        events.SendEvent(EventId.TestEvent, new EventDeclare.TestEventArg { Test = 1 });
        events.SendEvent(EventId.TestEvent, new EventDeclare.TestEventArg { Test = 2 });
        Assert.Equal(new[] { "test 1", "test 2" }, l[0].got);
        Assert.Empty(l[1].got);
        Assert.Empty(l[2].got);
        Assert.Equal(new[] { "test 1", "test 2" }, l[3].got);
    }

    private class State : IState
    {
        public string name;
        public List<string> log;

        /// <summary>
        /// userData is concatenated as it is, so a ChangeState call without data logs "enter a "
        /// with a trailing space.
        /// </summary>
        public void OnEnter(object userData) { log.Add("enter " + name + " " + userData); }

        public void OnLeave() { log.Add("leave " + name); }
    }

    private class Watcher : IStateEvent
    {
        public List<string> log;

        public void OnStateChanged(uint fromStateID, uint toStateID) { log.Add(fromStateID + ">" + toStateID); }
    }

    [Fact]
    public void ChangeStateLeavesTheTopStateEntersTheNewOneAndTellsTheStateEvents()
    {
        List<string> log = new List<string>();
        GameStateService states = GameStateService.GetInstance();
        states.RegisteState(5u, new State { name = "a", log = log });
        states.RegisteState(6u, new State { name = "b", log = log });
        Watcher watcher = new Watcher { log = log };
        states.RegisteEvent(watcher);
        states.ChangeState(5u, "x");
        states.ChangeState(6u, "y");
        states.UnregisteEvent(watcher);
        states.ChangeState(9u);
        states.ChangeState(5u);

        // Each state is entered before the watchers hear the change. ChangeState(9u), an id that
        // was never registered, leaves b and enters nothing, so the later switch to 5 logs no
        // second leave.
        Assert.Equal(new[] { "enter a x", StateMachine.NoStateID + ">5", "leave a", "enter b y", "5>6", "leave b", "enter a " }, log);
        Assert.Equal(5u, states.TopStateID);
    }

    [Fact]
    public void TheBestScoreKeepsTheHigherScoreAcrossANewDataService()
    {
        ScoreData scores = GameDataService.GetInstance().g2048Data;
        scores.curScore = 50;
        // SycBestScore keeps the larger score, so 50 stays the best after 20.
        scores.SycBestScore();
        scores.curScore = 20;
        scores.SycBestScore();
        // A new GameDataService still reads 50, so the best score is kept outside the instance.
        // The m2 scores are held apart and stay 0.
        Singleton<GameDataService>.DestroyInstance();

        Assert.Equal(50, GameDataService.GetInstance().g2048Data.BestScore);
        Assert.Equal(0, GameDataService.GetInstance().m2Data.BestScore);
    }
}
