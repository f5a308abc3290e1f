/*
 * Tests the tutorial overlays and the Swipe motion they use: the first-rocket tutorial that pauses
 * the game, tutorial boxes closed by their Exit buttons, Swipe position and transition events
 * under changing time scales, and the HelperBox fade. TutorialBoxPrefab builds a prefab with text,
 * background, Exit button, SwipeScale and TutorialBox, and Open instantiates it with both swipe
 * offsets set. Pausing is read from the static UIStuff.Pause flag.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : WorldTest
{
    static GameObject TutorialBoxPrefab()
    {
        GameObject box = Host.Prefab("TutorialBox");
        Make<TextMesh>("Description", box);
        Make<tk2dSprite>("BG", box);
        Button<UIButton>("Exit", box).gameObject.AddComponent<MeshRenderer>();
        box.AddComponent<SwipeScale>();
        box.AddComponent<TutorialBox>();
        return box;
    }

    [Fact]
    public void TheFirstRocketTutorialPausesGrowsInAndTheTapItAsksForClosesIt()
    {
        StaticGameVariables.MissileShootTutorial = true; // Game.Start's reading of the unset flag
        StaticGameVariables.LaserRechargeTime = 0f;
        // Static tutorial and launcher state is cleared so earlier tests cannot decide whether the
        // tutorial opens.
        PlayerLook.m_LaserTutorial = null;
        Launcher.FireDirection = Vector3.zero;
        Make<BoxCollider>("Player", null, 0f, 8f).size = new Vector3(40f, 24f, 1f);
        var look = Make<PlayerLook>("PlayerLook");
        look.gameCamera = Camera.main;
        look.TutorialBox = TutorialBoxPrefab();
        look.MissileLauncher = LauncherPrefab();

        // The box must appear between 1.4 and 1.6 seconds, pausing the game and recording the
        // tutorial as seen in PlayerPrefs.
        Host.Run(1.4f);
        Assert.Null(Object.FindObjectOfType(typeof(TutorialBox)));
        Host.Run(0.2f);
        var box = (TutorialBox)Object.FindObjectOfType(typeof(TutorialBox));
        Assert.True(UIStuff.Pause);
        Assert.Equal(1, PlayerPrefs.GetInt("MissileShootTutorial"));
        float scale = box.transform.localScale.x;
        Host.Run(2f);
        // The scale sampled right after opening lies between 0 and 6, while two seconds later it
        // is exactly 12, 12, 1, so the box grows in.
        Assert.InRange(scale, 0f, 6f);
        Assert.Equal(new Vector3(12f, 12f, 1f), box.transform.localScale);
        Assert.Equal("Tap anywhere on screen\nto fire rockets\n", box.GetComponentInChildren<TextMesh>().text);
        Assert.Null(Object.FindObjectOfType(typeof(Rocket_Script)));

        // One tap closes the tutorial, unpauses and also fires the rocket that was held back while
        // the box was open.
        Host.Click(Camera.main.WorldToScreenPoint(new Vector3(5f, 10f)));
        Assert.False(UIStuff.Pause);
        Assert.NotNull(Object.FindObjectOfType(typeof(Rocket_Script)));
        Host.Run(2f);
        Assert.True(box == null);
        Assert.False(UIStuff.Pause);
        Host.Run(2f);
        Assert.Null(Object.FindObjectOfType(typeof(TutorialBox)));
    }

    static TutorialBox Open(GameObject prefab, float x)
    {
        var box = ((GameObject)Object.Instantiate(prefab, new Vector3(x, 8f, -30f), Quaternion.identity)).GetComponent<TutorialBox>();
        box.GetComponent<Swipe>().BeginOffset = box.GetComponent<Swipe>().FinishOffset = new Vector3(0f, -6f, 0f);
        return box;
    }

    [Fact]
    public void ATutorialBoxClosedByItsExitUnpausesOnlyIfItPausedTheGame()
    {
        GameObject prefab = TutorialBoxPrefab();
        // A frame passes between the opens, so the first box meets an unpaused game and the second
        // a paused one; closing the second leaves the pause, closing the first ends it.
        TutorialBox first = Open(prefab, -8f);
        Host.Frame();
        TutorialBox second = Open(prefab, 8f);
        Host.Run(2f);

        Click(second.transform.Find("Exit").gameObject);
        Host.Run(2f);
        Assert.True(second == null);
        Assert.True(UIStuff.Pause);
        Click(first.transform.Find("Exit").gameObject);
        Host.Run(2f);
        Assert.True(first == null);
        Assert.False(UIStuff.Pause);
    }

    [Fact]
    public void ASwipeLandsOnItsTargetsSignalsEachTransitionOnceAndSkipsFramesLongInRealTime()
    {
        var swipe = Make<Swipe>("Swipe", null, 0f, 8f, -20f);
        swipe.BeginOffset = new Vector3(0f, -10f, 0f);
        swipe.FinishOffset = new Vector3(10f, 0f, 0f);
        int arrived = 0, leaving = 0, left = 0;
        swipe.OnInTransition += s => arrived++;
        swipe.OnStartOutTransition += s => leaving++;
        swipe.OnOutTransition += s => left++;

        Time.timeScale = 0.1f;
        // Starting 10 units below its home y of 8, the swipe is still at -2 after this frame; the
        // next frame, under time scale 5, must move it up.
        Host.Frame(0.1f);
        Assert.Equal(new Vector3(0f, -2f, -20f), swipe.transform.position);
        Time.timeScale = 5f;
        Host.Frame();
        Assert.True(swipe.transform.position.y > -2f);
        Time.timeScale = 1f;
        Host.Run(2f);
        Assert.Equal(new Vector3(0f, 8f, -20f), swipe.transform.position);
        Assert.Equal(1, arrived);

        // Setting OUTGOING twice must still raise each outgoing event once, as the final counts
        // show.
        swipe.SwipesState = Swipe.SwipeState.OUTGOING;
        swipe.SwipesState = Swipe.SwipeState.OUTGOING;
        Host.Run(2f);
        Assert.Equal(new Vector3(10f, 8f, -20f), swipe.transform.position);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { arrived, leaving, left });
    }

    [Fact]
    public void AHelperBoxArrivesOpaqueAndItsExitFadesItOutDestroysItAndUnpauses()
    {
        GameObject box = Make("HelperBox", null, 0f, 8f, -20f);
        GameObject exit = Button<UIButton>("Exit", box, 3f).gameObject;
        var art = Make<tk2dSprite>("Art", box);
        var helper = box.AddComponent<HelperBox>();
        helper.BeginOffset = new Vector3(0f, -10f, 0f);
        helper.FinishOffset = new Vector3(0f, 10f, 0f);
        UIStuff.Pause = true;

        Host.Frame(0.1f);
        Assert.Equal(new Vector3(0f, -2f, -20f), box.transform.position);
        Assert.Equal(-0.25f, art.color.a);
        Host.Run(2f);
        Assert.Equal(new Vector3(0f, 8f, -20f), box.transform.position);
        Assert.Equal(1.25f, art.color.a);

        Click(exit);
        Host.Run(0.1f);
        Assert.InRange(art.color.a, 0f, 1.2f);
        Assert.True(UIStuff.Pause);
        Host.Run(1f);
        Assert.True(box == null);
        Assert.False(UIStuff.Pause);
    }
}
