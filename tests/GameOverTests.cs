/*
 * Plays the end of a match against static game state and checks the mineral credit, the score
 * goals and the hand-off to the result screen. The constructor resets the static explosion flag
 * and the score, seeds 100 minerals and three saved goals, and builds a game. Its UI control
 * center holds a goal-screen prefab with an Exit button. ManualTime is set only after the first
 * frame.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : WorldTest
{
    readonly GameObject game;
    readonly GameUIControlCenter control;

    public GameOverTests()
    {
        GameUIControlCenter.FinalExplosion = false;
        // Offsetting by minus the current score brings it to 0, whatever an earlier test left.
        Scoreboard.OffsetScore(-Scoreboard.CurrentScore);
        PlayerPrefs.SetInt("Minerals", 100);
        string[] slots = { "GoalA", "GoalB", "GoalC" };
        int[] goals = { GoalManager.FinishScore150, GoalManager.FinishWithAScoreOf532, GoalManager.Save5kMineralPoints };
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt(slots[i], goals[i]);
        GoalManager.LoadGoalsFromSave();
        game = Make("Game");

        GameObject goal = Host.Prefab("GoalInst");
        Make<TextMesh>("Text", goal);
        goal.AddComponent<tk2dSprite>();
        goal.AddComponent<MissionBriefGoal>();
        GameObject screen = Host.Prefab("GoalScreen");
        Button<UIButton>("Exit", screen, 0f, -0.5f, -1f);
        GoalScreen goalScreen = screen.AddComponent<GoalScreen>();
        goalScreen.GoalInst = goal;
        goalScreen.BeginOffset = new Vector3(0f, -20f, 0f);
        control = Make<GameUIControlCenter>("UI", game);
        control.Compulsion = screen;

        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        HitStreak(game, digit);
        Host.Frame();
        GameUIControlCenter.ManualTime = 30.5f;
    }


    [Fact]
    public void TheFinalExplosionEndsTheMatchCreditsMineralsAndTheGoalScreenExitAsksForTheResultScreen()
    {
        // Hits 1, 2 and 3, a miss, then 1: a score of 7 and a best streak of 3.
        for (int i = 0; i < 4; i++)
        {
            // The miss comes before the fourth hit, so that hit counts as 1 again.
            if (i == 3) MeteorHitStreak.Missed();
            MeteorHitStreak.MeteorHit(Make("Meteor", game, i).transform);
        }
        GameObject explosion = Host.Prefab("SatteliteExplosion");
        Make<tk2dSprite>("White", explosion);
        Make<tk2dSprite>("Blackout", explosion);
        explosion.AddComponent<AudioSource>();
        explosion.AddComponent<SatteliteExplosion>();
        ((GameObject)Object.Instantiate(explosion)).transform.parent = game.transform;
        Host.Frame();
        Assert.True(GameUIControlCenter.FinalExplosion);

        FramesUntil(() => GameUIControlCenter.EndScreenLoaded);
        // 100 to start, 30 that both tests credit with ManualTime at 30.5, the score 7 and the
        // best streak 3: 140 in all.
        Assert.Equal(100 + 30 + 7 + 3, PlayerPrefs.GetInt("Minerals"));
        Assert.False(GameUIControlCenter.FinalExplosion);
        // A score of 7 is far short of 150.
        Assert.False(GoalManager.GoalCompleted(GoalManager.FinishScore150));
        GoalScreen screen = (GoalScreen)Object.FindObjectOfType(typeof(GoalScreen));
        Assert.NotNull(screen);
        // A second with no click loads nothing; only the Exit click asks for ResultScreen.
        Host.Run(1f);
        Assert.Empty(Host.Levels);

        Click(screen.transform.Find("Exit").gameObject);

        Assert.Equal(new[] { "ResultScreen" }, Host.Levels);
    }

    [Fact]
    public void TheDoublerDoublesTheScoreInTheCreditAndTheScoreGoalsAreChecked()
    {
        PlayerPrefs.SetInt("Doubler", 1);
        Scoreboard.OffsetScore(150);

        // EndTheGame ends the match on the next frame with no explosion.
        control.EndTheGame = true;
        Host.Frame();

        // The Doubler doubles only the score part: 100 + 30 + 2 × 150 = 430.
        Assert.Equal(100 + 30 + 2 * 150, PlayerPrefs.GetInt("Minerals"));
        Assert.True(GoalManager.GoalCompleted(GoalManager.FinishScore150));
        Assert.False(GoalManager.GoalCompleted(GoalManager.FinishWithAScoreOf532));
        // The saved count takes the undoubled 150.
        Assert.Equal(150, PlayerPrefs.GetInt("MinersalsSaved"));
    }
}
