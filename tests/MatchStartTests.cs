/*
 * Builds a match root with three skylights, each with a Light child, and gives its Game component
 * a countdown prefab, a "Go" prefab and a mission-brief prefab with an Exit button. Private
 * statics on Skylight and Game outlive each test's objects, so they are set by reflection in the
 * constructor and again in each test. Shown() folds the on-screen state into one string, so a
 * whole countdown can be compared as a list of distinct states.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchStartTests : WorldTest
{
    readonly Game game;
    /// <summary>
    /// One Light child per skylight; Shown counts how many of them are active.
    /// </summary>
    readonly List<GameObject> lights = new List<GameObject>();

    public MatchStartTests()
    {
        // These private statics carry over between tests, so they are reset before the match is
        // built.
        SetStatic(typeof(Skylight), "NumLights", 0);
        SetStatic(typeof(Game), "TripleRocketFire", false);
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        GameObject countDowner = Host.Prefab("CountDowner");
        countDowner.AddComponent<tk2dSprite>();
        // The countdown prefab draws its digits through Numbers, using the digit prefab.
        countDowner.AddComponent<Numbers>().m_Number = digit;
        countDowner.AddComponent<CountDownNumber>();
        GameObject go = Host.Prefab("Go");
        go.AddComponent<CountDownGo>();
        GameObject goal = Host.Prefab("Goal");
        Make<TextMesh>("Text", goal);
        goal.AddComponent<tk2dSprite>();
        goal.AddComponent<MissionBriefGoal>();
        GameObject brief = Host.Prefab("MissionBrief");
        brief.transform.position = new Vector3(0f, 8f, -20f);
        Button<UIButton>("Exit", brief, 0f, -3f);
        brief.AddComponent<GoalScreen>().GoalInst = goal;

        GameObject root = Make("Game");
        root.AddComponent<AudioSource>();
        for (int i = 0; i < 3; i++)
        {
            // The x position 4i − 4 places the three skylights at −4, 0 and 4.
            GameObject skylight = Make("Skylight", root, 4f * i - 4f);
            lights.Add(Make("Light", skylight));
            skylight.AddComponent<AudioSource>();
            skylight.AddComponent<Skylight>();
        }
        game = root.AddComponent<Game>();
        game.CountDowner = countDowner;
        game.CountDownTimerGo = go;
        game.MissionBrief = brief;
    }

    static void SetStatic(System.Type type, string name, object value)
    {
        // Both fields are non-public statics. A misspelt name makes GetField return null and
        // SetValue throw, so setup fails loudly instead of silently.
        type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    // "Go", the count-down number on screen or nothing, how many skylights are lit, and the pause.
    string Shown()
    {
        CountDownNumber number = game.GetComponentInChildren<CountDownNumber>();
        // "Go" is checked before the countdown number. With neither present the first part is
        // empty, so " 0 paused" means no countdown yet and no lights lit.
        string shown = game.GetComponentInChildren<CountDownGo>() != null ? "Go"
            : number != null ? number.GetComponent<Numbers>().DisplayNumber : "";
        // For example, a countdown showing 2 with one light on while paused gives "2 1 paused".
        return shown + " " + lights.Count(light => light.active) + (UIStuff.Pause ? " paused" : " playing");
    }

    [Fact]
    public void ALaterMatchWaitsForTheLoadingScreenThenCountsThreeTwoOneLightingASkylightPerTickAndGoes()
    {
        SetStatic(typeof(Game), "FirstGameInstance", false);
        // While the loading screen counts as alive, the match waits: half a second later nothing
        // has counted.
        LoadingGame.IsAlive = true;
        Host.Run(0.5f);
        Assert.Equal(" 0 paused", Shown());

        LoadingGame.IsAlive = false;
        var seen = new List<string>();
        // A state is recorded only when it differs from the last one, so the list holds the order
        // of states rather than how long each lasted.
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            if (seen.Count == 0 || seen[seen.Count - 1] != Shown()) seen.Add(Shown());
        }

        // Each number appears first and a light comes on under it, so three ticks light all three
        // skylights. Then "Go" unpauses the match and leaves.
        Assert.Equal(new[] { "3 0 paused", "3 1 paused", "2 1 paused", "2 2 paused", "1 2 paused", "1 3 paused",
            "Go 3 playing", " 3 playing" }, seen);
    }

    [Fact]
    public void TheFirstMatchShowsTheMissionBriefAndCountsDownOnlyOnceItLeaves()
    {
        // On the first match the brief appears, and the countdown waits for it to be closed.
        SetStatic(typeof(Game), "FirstGameInstance", true);

        Host.Run(1f);
        var brief = (GoalScreen)Object.FindObjectOfType(typeof(GoalScreen));
        // The brief shows one goal per GoalManager slot, in A, B, C order.
        Assert.Equal(new[] { GoalManager.GoalA, GoalManager.GoalB, GoalManager.GoalC },
            brief.GetComponentsInChildren<MissionBriefGoal>().Select(goal => goal.Goal));
        Assert.Equal(" 0 paused", Shown());

        Click(brief.transform.Find("Exit").gameObject);
        Host.Frame();

        Assert.True(brief == null);
        Assert.Equal("3 0 paused", Shown());
        // No level is requested: the countdown runs within the current scene.
        Assert.Empty(Host.Levels);
    }

    [Fact]
    public void BoughtShotsMergeIntoTheMatchCountsTheSavedGoalsLoadAndUnusedShotsAreKept()
    {
        SetStatic(typeof(Game), "FirstGameInstance", false);
        // Saved plus bought counts are 5 for bullet time, 3 for scatter rockets and 4 for laser.
        // The match ends up with 6, 5 and 5, and the asserts pin those exact values.
        PlayerPrefs.SetInt("BulletTimeShots", 2);
        PlayerPrefs.SetInt("PurchasedBulletTimeShots", 3);
        PlayerPrefs.SetInt("TripleRocketShots", 1);
        PlayerPrefs.SetInt("PurchasedTripleRocketShots", 2);
        PlayerPrefs.SetInt("triplerocket", 1);
        PlayerPrefs.SetInt("PurchasedLaserShots", 4);
        PlayerPrefs.SetInt("GoalA", 4);
        PlayerPrefs.SetInt("GoalB", GoalManager.Survive1Min30Sec);
        PlayerPrefs.SetInt("GoalC", GoalManager.Survive45Seconds);
        // 22.4 half-seconds is 44.8 s of play, just short of the 45-second goal.
        GameUIControlCenter.ManualTime = 22.4f;

        Host.Frame();

        Assert.Equal(6, StaticGameVariables.BulletTimeShots);
        Assert.Equal(5, StaticGameVariables.TripleRocketShots);
        Assert.Equal(5, StaticGameVariables.LaserShots);
        // The bought counts are zeroed once merged, so a later match does not add them again.
        Assert.Equal(0, PlayerPrefs.GetInt("PurchasedBulletTimeShots") + PlayerPrefs.GetInt("PurchasedTripleRocketShots") + PlayerPrefs.GetInt("PurchasedLaserShots"));
        Assert.Equal(new[] { 4, 7, 6 }, new[] { GoalManager.GoalA, GoalManager.GoalB, GoalManager.GoalC });
        // Play time is kept in half-seconds: 45 s of play is 22.5, 90 s is 45.
        Assert.False(GoalManager.GoalCompleted(GoalManager.Survive45Seconds));
        GameUIControlCenter.ManualTime = 22.5f;
        Host.Frame();
        Assert.True(GoalManager.GoalCompleted(GoalManager.Survive45Seconds));
        Assert.False(GoalManager.GoalCompleted(GoalManager.Survive1Min30Sec));
        GameUIControlCenter.ManualTime = 45f;
        Host.Frame();
        Assert.True(GoalManager.GoalCompleted(GoalManager.Survive1Min30Sec));

        // The match ends with no scatter shot used: the four saved, bought and upgrade ones are kept.
        Object.Destroy(game.gameObject);
        Host.Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("TripleRocketShots"));
    }
}
