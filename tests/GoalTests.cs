/*
 * Checks how GoalManager picks the three current goals, and the screens that show them. The slots
 * are the static fields GoalA, GoalB and GoalC, saved under PlayerPrefs keys of the same names.
 * Each goal has Completed and Cleared flags, which the Done helper sets directly. Tests seed the
 * slots and mark goals done, then call SetNewGoals or LoadGoalsFromSave or run the goal screen and
 * objective banner. They compare slots, flags and minerals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GoalTests : WorldTest
{
    static void SaveGoals(int a, int b, int c)
    {
        PlayerPrefs.SetInt("GoalA", a);
        PlayerPrefs.SetInt("GoalB", b);
        PlayerPrefs.SetInt("GoalC", c);
    }

    static void Done(int id, bool cleared)
    {
        GoalManager.GetGoal(id).Completed = true;
        GoalManager.GetGoal(id).Cleared = cleared;
    }

    [Fact]
    public void TheGoalScreenPaysACompletedGoalSlidesItOutReplacesItAndExitAsksForTheResultScreen()
    {
        SaveGoals(3, 4, 5);
        Done(4, false);
        // EndScreenLoaded is static, so it is set back to false at the end of the test.
        GameUIControlCenter.EndScreenLoaded = true;
        GameObject banner = Host.Prefab("GoalInst");
        Make<TextMesh>("Text", banner);
        banner.AddComponent<tk2dSprite>();
        banner.AddComponent<MissionBriefGoal>();
        GameObject screen = Make("GoalScreen", null, 0f, 8f, -20f);
        GameObject exit = Button<UIButton>("Exit", screen, 0f, -3f).gameObject;
        var goals = screen.AddComponent<GoalScreen>();
        goals.GoalInst = banner;
        goals.BeginOffset = new Vector3(0f, -20f, 0f);

        Host.Frame();
        // Exit stays hidden until the payout and slide have run.
        Assert.False(exit.active);
        Host.Run(2f);

        // Goal 4, completed but not cleared, pays 1000 minerals from an empty balance and becomes
        // cleared. Its slot B then takes goal 0.
        Assert.Equal(1000, PlayerPrefs.GetInt("Minerals"));
        Assert.True(GoalManager.GetGoal(4).Cleared);
        Assert.Equal(new[] { 3, 0, 5 }, new[] { GoalManager.GoalA, GoalManager.GoalB, GoalManager.GoalC });
        Assert.StartsWith("Hit 5 meteors", screen.transform.Find("goal2/Text").GetComponent<TextMesh>().text);
        Assert.True(exit.active);
        Click(exit);
        Assert.Equal(new[] { "ResultScreen" }, Host.Levels);
        GameUIControlCenter.EndScreenLoaded = false;
    }

    [Fact]
    public void ReachingACurrentGoalCompletesItAndShowsABannerWhoseBoxTicksBeforeItLeaves()
    {
        GoalManager.GoalA = 3;
        GoalManager.GoalB = 4;
        GoalManager.GoalC = 5;
        GameObject prefab = Host.Prefab("TaskSuccess");
        Make<tk2dSprite>("ScaleBG", prefab);
        Make<tk2dSprite>("RightBG", prefab);
        Make<TextMesh>("Task", prefab);
        GameObject box = Make("CheckBox", prefab);
        Make<tk2dSprite>("Tick", box);
        box.AddComponent<AudioSource>();
        box.AddComponent<CheckBox>();
        prefab.AddComponent<TaskSuccess>();
        var displayer = Make<GameObjectiveDisplayer>("Objectives");
        displayer.SuccessDisplay = prefab;

        Host.Frame();
        // Banners already present are set aside, so the Except below finds only the new one.
        TaskSuccess[] before = displayer.GetComponentsInChildren<TaskSuccess>();

        GoalManager.AccomplishGoal(GoalManager.Survive45Seconds);
        GoalManager.AccomplishGoal(GoalManager.DestroyUFO);
        Host.Frame();

        // Survive45Seconds is not among slots 3, 4 and 5, so reaching it completes nothing;
        // DestroyUFO is in a slot and completes.
        Assert.False(GoalManager.GoalCompleted(GoalManager.Survive45Seconds));
        Assert.True(GoalManager.GoalCompleted(GoalManager.DestroyUFO));
        TaskSuccess shown = displayer.GetComponentsInChildren<TaskSuccess>().Except(before).Single();
        Assert.Equal("Destroy a UFO", shown.TaskDescription);
        // After 2.5 s the tick is fully shown, and 3 s later the banner has been destroyed.
        Host.Run(2.5f);
        Assert.Equal(Color.white, shown.transform.Find("CheckBox/Tick").GetComponent<tk2dSprite>().color);
        Host.Run(3f);
        Assert.True(shown == null);
    }

    [Fact]
    public void NewGoalsStartAtTheFirstThreeAndOnlyCompletedAndClearedOnesAreReplaced()
    {
        GoalManager.SetNewGoals();
        // From a fresh state the three slots become ids 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { PlayerPrefs.GetInt("GoalA"), PlayerPrefs.GetInt("GoalB"), PlayerPrefs.GetInt("GoalC") });

        SaveGoals(3, 4, 5);
        Done(0, true);
        Done(3, true);
        Done(4, false);
        // Slot A's goal 3 is done and cleared, so it is replaced by 1, since 0 is done. Goal 4,
        // done but not cleared, and the untouched 5 stay in place.
        GoalManager.SetNewGoals();

        Assert.Equal(new[] { 1, 4, 5 }, new[] { PlayerPrefs.GetInt("GoalA"), PlayerPrefs.GetInt("GoalB"), PlayerPrefs.GetInt("GoalC") });
        Assert.True(GoalManager.GoalCompleted(4));
    }

    [Fact]
    public void WhenEveryOtherGoalIsDoneTheFinishedOnesAreRecycledButCurrentGoalsKeepTheirState()
    {
        foreach (GoalManager.Goal goal in GoalManager.AllGoals) Done(goal.ID, true);
        SaveGoals(GoalManager.Score500InSingleRun, 1, 2);
        GoalManager.GetGoal(GoalManager.Score500InSingleRun).Cleared = false;

        // With every goal done, slots 1 and 2 get 0 and 3, and the uncleared Score500InSingleRun
        // keeps its slot and its Completed flag. Save5kMineralPoints, finished and outside the
        // slots, comes back not completed.
        GoalManager.SetNewGoals();

        Assert.Equal(new[] { GoalManager.Score500InSingleRun, 0, 3 }, new[] { GoalManager.GoalA, GoalManager.GoalB, GoalManager.GoalC });
        Assert.True(GoalManager.GoalCompleted(GoalManager.Score500InSingleRun));
        Assert.False(GoalManager.GoalCompleted(GoalManager.Save5kMineralPoints));
    }

    [Fact]
    public void LoadedGoalsAllAlikeResetToTheFirstThreeAndMissingOnesAreFilled()
    {
        SaveGoals(7, 7, 7);
        GoalManager.LoadGoalsFromSave();
        // Three equal ids are reset to the first three goals.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { GoalManager.GoalA, GoalManager.GoalB, GoalManager.GoalC });

        SaveGoals(0, -1, 2);
        Done(1, true);
        // Slot B's -1 is filled with 3, which skips goal 1 (done) and ids 0 and 2 (already in
        // slots). The result is written back to PlayerPrefs.
        GoalManager.LoadGoalsFromSave();
        Assert.Equal(new[] { 0, 3, 2 }, new[] { PlayerPrefs.GetInt("GoalA"), PlayerPrefs.GetInt("GoalB"), PlayerPrefs.GetInt("GoalC") });
    }

    [Fact]
    public void TheMineralPointsGoalCompletesWhenReadAtTwoThousandAndRestartsItsCount()
    {
        GoalManager.GoalA = GoalManager.Save5kMineralPoints;
        GoalManager.GoalB = 1;
        GoalManager.GoalC = 2;
        GoalManager.Goal goal = GoalManager.GetGoal(GoalManager.Save5kMineralPoints);
        PlayerPrefs.SetInt("MinersalsSaved", 1999);
        // The goal text shows the saved count as it stands.
        Assert.Equal("Make 2000 mineral points (1999 saved)", goal.GoalText);
        Assert.False(goal.Completed);

        PlayerPrefs.SetInt("MinersalsSaved", 2000);
        Assert.Equal("Make 2000 mineral points (2000 saved)", goal.GoalText);

        // Reading Completed at 2000 is what completes the goal and resets MinersalsSaved to 0, so
        // the text above had to be read first.
        Assert.True(goal.Completed);
        Assert.Equal(0, PlayerPrefs.GetInt("MinersalsSaved"));
    }
}
