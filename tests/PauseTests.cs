/*
 * Tests pausing, both from the in-game pause button and from the pause scene's four buttons.
 * BuildPauseScene assembles the scene by hand, with a GoalScreen, a title Swipe and the buttons
 * wired into Pause, then sets the pause flag and runs one frame. The tests click buttons and read
 * the levels the host was asked for, the static pause flag and a rigidbody left in the scene.
 */
using UnityEngine;
using Xunit;

public class PauseTests : WorldTest
{
    // The "pause" scene: its buttons, the title, the white background and a goal box.
    static Pause BuildPauseScene()
    {
        GameObject goal = Host.Prefab("Goal");
        Make<TextMesh>("Text", goal);
        goal.AddComponent<tk2dSprite>();
        goal.AddComponent<MissionBriefGoal>();
        GameObject root = Make("Pause");
        Make<Swipe>("Title", root, 0f, 18f);
        GoalScreen goals = Make<GoalScreen>("GoalScreen", root, 0f, 8f, -20f);
        goals.GoalInst = goal;
        // FinishOffset sets how far the goal box travels when it leaves; Resume and Retry wait out
        // that exit.
        goals.FinishOffset = new Vector3(40f, 0f, 0f);
        Pause pause = root.AddComponent<Pause>();
        pause.ResumeButton = Button<UIButton>("Resume", root, -6f, 2f).gameObject;
        pause.QuitButton = Button<UIButton>("Quit", root, -2f, 2f).gameObject;
        pause.UpgradeButton = Button<UIButton>("Upgrade", root, 2f, 2f).gameObject;
        pause.RetryButton = Button<UIButton>("Retry", root, 6f, 2f).gameObject;
        pause.WhiteBG = Make<tk2dSprite>("WhiteBG", root, 0f, 8f, 10f);
        // The scene is built the way it is entered, already paused.
        UIStuff.Pause = true;
        Host.Frame();
        return pause;
    }

    [Fact]
    public void ThePauseButtonPausesAndThePauseSceneFreezesBodiesAndAsksForUpgradeAndTheMainMenu()
    {
        GameObject gameUI = Make("GameUI");
        GameObject pauseButton = Button<UIButton>("PauseButton", gameUI, 15f, 18f).gameObject;
        gameUI.AddComponent<GameUIControlCenter>();
        Rigidbody meteor = Make<Rigidbody>("Meteor", null, 0f, 10f);
        meteor.useGravity = false;
        meteor.velocity = new Vector3(0f, -5f, 0f);
        Host.Frame();

        Click(pauseButton);
        // Two clicks still ask for "pause" only once.
        Click(pauseButton);
        Assert.Equal(new[] { "pause" }, Host.Levels);
        Assert.True(UIStuff.Pause);

        Pause pause = BuildPauseScene();
        Vector3 frozenAt = meteor.transform.position;
        // With the pause scene up for a second, the meteor is made kinematic and does not move,
        // despite its −5 velocity.
        Host.Run(1f);
        Assert.True(meteor.isKinematic);
        Assert.Equal(frozenAt, meteor.transform.position);

        Click(pause.UpgradeButton);
        Click(pause.QuitButton);

        Assert.Equal(new[] { "pause", "upgrade", "MainMenu" }, Host.Levels);
    }

    [Fact]
    public void ResumeAndRetryWaitForTheGoalBoxToLeaveThenUnpauseOrReplay()
    {
        Pause resumed = BuildPauseScene();
        Click(resumed.ResumeButton);
        // Right after the click the pause still holds and the scene is alive; the Pause object
        // converts to false only once destroyed.
        Assert.True(UIStuff.Pause && resumed);
        Host.Run(2f);
        Assert.True(resumed == null);
        Assert.False(UIStuff.Pause);
        Assert.Empty(Host.Levels);

        Pause retried = BuildPauseScene();
        Click(retried.RetryButton);
        Assert.True(UIStuff.Pause && retried);
        // Retry asks for no level until the goal box has left.
        Assert.Empty(Host.Levels);
        Host.Run(2f);

        Assert.Equal(new[] { "Game" }, Host.Levels);
        Assert.False(UIStuff.Pause);
    }
}
