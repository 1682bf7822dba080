/*
 * Checks services that sit beside the games: the sound service's switches and source pool, the
 * viewport camera, the analytics hooks and the iOS plugin wrappers. Each test drives a service
 * directly and asserts on engine state or on what Host logs.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void SoundSwitchesAreKeptAndThePoolOfFiveHandsOutFreeSources()
    {
        SoundService sound = SoundService.Instance;
        sound.PlayBgMusic("bg", true);
        Assert.True(Find<AudioSource>("music player").isPlaying);
        // Turning music off stops the playing background track at once.
        sound.IsMusicOn = false;
        sound.IsAudioOn = false;
        Assert.False(Find<AudioSource>("music player").isPlaying);
        Object.Destroy(sound.gameObject);
        Frames(1);

        // A new instance reads both switches back as off, so they are kept outside the service.
        // With them off, background music, one-shots and pooled sounds all stay silent, and
        // PlaySoundSingel returns -1.
        sound = SoundService.Instance;
        Assert.False(sound.IsMusicOn);
        Assert.False(sound.IsAudioOn);
        sound.PlayBgMusic("bg", true);
        sound.PlaySoundSimple("btn");
        Assert.Equal(-1, sound.PlaySoundSingel("ovenbake", true));
        Assert.False(Find<AudioSource>("music player").isPlaying);
        Assert.Null(GameObject.Find("One shot audio"));

        sound.IsAudioOn = true;
        sound.PlaySoundSimple("btn");
        // A one-shot now plays. The object name checked is the one Unity's
        // AudioSource.PlayClipAtPoint gives its temporary source.
        Assert.NotNull(GameObject.Find("One shot audio"));
        // Pooled sounds take the lowest free slot: 0 to MaxSoundCount - 1 in turn, then -1 when
        // all are busy, slot 2 again once it is stopped, and 0 and 1 after all are stopped.
        for (int i = 0; i < SoundService.MaxSoundCount; i++)
            Assert.Equal(i, sound.PlaySoundSingel("ovenbake", true));
        Assert.Equal(-1, sound.PlaySoundSingel("ovenbake", true));
        sound.StopSingelSound(2);
        Assert.Equal(2, sound.PlaySoundSingel("ovenbake", true));
        sound.StopAllSingelSound();
        Assert.Equal(0, sound.PlaySoundSingel("ovenbake", true));
        Assert.Equal(1, sound.PlaySoundSingel("ovenbake", true));
    }

    [Fact]
    public void TheViewportFollowsItsCornersAndAHiddenCornerTurnsTheCameraOff()
    {
        // The corners are in screen pixels on a 1000 × 500 screen: x = 100 / 1000 = 0.1, y = 150 /
        // 500 = 0.3, width = (600 - 100) / 1000 = 0.5 and height = (400 - 150) / 500 = 0.5. The
        // orthographic size is fullSize 10 scaled by that height, giving 5.
        Host.SetScreen(1000, 500);
        GameObject go = new GameObject("viewport");
        Camera camera = go.AddComponent<Camera>();
        UIViewport viewport = Fill(go.AddComponent<UIViewport>());
        viewport.topLeft.position = new Vector3(100, 400, 0);
        viewport.bottomRight.position = new Vector3(600, 150, 0);
        viewport.fullSize = 10f;
        Frames(1);
        Assert.Equal(new Rect(0.1f, 0.3f, 0.5f, 0.5f), camera.rect);
        Assert.Equal(5f, camera.orthographicSize);
        Assert.True(camera.enabled);

        // An inactive corner switches the camera off on the next frame.
        viewport.topLeft.gameObject.SetActive(false);
        Frames(1);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void AnalyticsRecordsLevelsAndHearsPauseResumeAndQuit()
    {
        new GameObject("Example").AddComponent<Example>();
        new GameObject("UmengManager").AddComponent<UmengManager>();
        // One frame lets the manager set the app key and channel. The log is then cleared so only
        // the calls below are compared.
        Frames(1);
        Assert.Equal("app key", Umeng.Analytics.appKey);
        Assert.Equal("App Store", Umeng.Analytics.channelId);
        Host.logged.Clear();

        // Level start and finish come from the sample's buttons, while pause, resume and quit
        // reach the analytics through application events.
        Host.ClickButton("StartLevel");
        Frames(1);
        Host.ClickButton("FinishLevel");
        Frames(1);
        Host.Pause(true);
        Host.Pause(false);
        Application.Quit();
        Frames(1);
        Assert.Equal(new[] { "Umeng StartLevel your level name", "Umeng FinishLevel your level name", "Umeng onPause", "Umeng onResume", "Umeng onKillProcess" }, Host.logged);
    }

    [Fact]
    public void IOSPluginsDoNotReachNativeCodeOffIPhone()
    {
        // The native entry points are not linked here: a call that reached one would throw.
        Assert.NotEqual(RuntimePlatform.IPhonePlayer, Application.platform);
        // Each wrapper must return without reaching native code when the platform is not iPhone;
        // the test passes if none of them throws.
        UAlbumPlugin.AddShareImageToOSAlbum("share.png");
        UGCPlugin.SubmitScore("board", 10);
        UGCPlugin.ShowLeaderBoard("board");
        UFaceBookPlugin.SendMessage2Facebook("hi");
        UFaceBookPlugin.ShareImageToFacebook("share.png");
        UEmailPlugin.EmailGameMessage("hi");
        UEmailPlugin.EmailGameMessageWithImage("hi", "share.png");
        UADSystemPlugin.PrepareFullAD();
        UADSystemPlugin.ShowBannerAD();
        UADSystemPlugin.ShowFullAD();
        UADSystemPlugin.DisShowBannerAD();
        UADSystemPlugin.RemoveAllAD();
    }
}
