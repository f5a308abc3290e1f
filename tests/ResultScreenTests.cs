/*
 * Checks the result screen's figures and buttons. BuildResultScreen attaches ResultScreen and a
 * Swipe to a root with three buttons and four text fields. HitThreeInARow builds a MeteorHitStreak
 * and reports three hits through it. EndMatchAndShowResult ends a 10 s match through
 * GameUIControlCenter and returns the minerals saved, so the Total text can be compared with what
 * was credited.
 */
using UnityEngine;
using Xunit;

public class ResultScreenTests : WorldTest
{
    static ResultScreen BuildResultScreen()
    {
        GameObject root = Make("ResultScreen");
        root.AddComponent<Swipe>();
        var screen = root.AddComponent<ResultScreen>();
        screen.RetryButton = Button<UIButton>("Retry", root, 0f, 12f).gameObject;
        screen.QuitButton = Button<UIButton>("Quit", root, 0f, 8f).gameObject;
        screen.UpgradeButton = Button<UIButton>("Upgrade", root, 0f, 4f).gameObject;
        screen.Score = Make<TextMesh>("Score", root);
        screen.HitStreak = Make<TextMesh>("HitStreak", root);
        screen.TimeSpent = Make<TextMesh>("TimeSpent", root);
        screen.Total = Make<TextMesh>("Total", root);
        return screen;
    }

    /// <summary>
    /// The offset is the difference from the current score, so the score lands on the given value:
    /// from 12, SetScore(42) adds 30.
    /// </summary>
    static void SetScore(int score) { Scoreboard.OffsetScore(score - Scoreboard.CurrentScore); }

    // The match scene, still loaded under the result screen, keeps the streak: three hits in a row.
    static GameObject HitThreeInARow()
    {
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        GameObject scoreInst = Host.Prefab("ScoreInst");
        scoreInst.AddComponent<tk2dSprite>();
        Numbers scoreNumber = scoreInst.AddComponent<Numbers>();
        scoreNumber.m_Number = digit;
        scoreNumber.DisplayNumber = "0";
        scoreInst.AddComponent<ScoreInst>();
        GameObject streak = Make("HitStreak");
        streak.AddComponent<AudioSource>();
        streak.AddComponent<tk2dSprite>();
        Numbers number = streak.AddComponent<Numbers>();
        number.m_Number = digit;
        number.DisplayNumber = "0";
        var hits = streak.AddComponent<MeteorHitStreak>();
        hits.m_Sounds = new AudioClip[6];
        hits.ScoreInst = scoreInst;
        // This frame lets the streak and score objects start before any hit is reported.
        Host.Frame();
        // Meteors placed at x 0, 1 and 2 each report a hit in turn.
        for (int i = 0; i < 3; i++) MeteorHitStreak.MeteorHit(Make("Meteor", null, i).transform);
        Host.Frame();
        return streak;
    }

    [Fact]
    public void ShowsTheMatchResultAndUpgradeAndQuitAskForTheirLevels()
    {
        HitThreeInARow();
        SetScore(42);
        // The match time is given in half-seconds: 45 is 90 s of play.
        GameUIControlCenter.ManualTime = 45f;
        ResultScreen screen = BuildResultScreen();

        Host.Frame();
        Assert.Equal("42", screen.Score.text);
        Assert.Equal("3", screen.HitStreak.text);
        Assert.Equal("90", screen.Total.text);
        // 90 s of play: the screen keeps minutes, seconds and hundredths.
        Assert.Equal("01:30.00", screen.TimeSpent.text);

        Click(screen.UpgradeButton);
        Click(screen.QuitButton);

        // This Quit asks for "mainmenu" in lower case, while the pause scene's Quit asks for
        // "MainMenu".
        Assert.Equal(new[] { "upgrade", "mainmenu" }, Host.Levels);
    }

    [Fact]
    public void RetrySwipesOutThenRefillsHealthUnpausesAndReplays()
    {
        GameUIControlCenter.FinalExplosion = false;
        Healthbar.Health = 0f;
        UIStuff.Pause = true;
        ResultScreen screen = BuildResultScreen();
        Host.Frame();

        Click(screen.RetryButton);
        // The click only starts the swipe out. The level, the health refill and the unpause follow
        // within the next 0.4 s.
        Assert.Equal(Swipe.SwipeState.OUTGOING, screen.GetComponent<Swipe>().SwipesState);
        Assert.Empty(Host.Levels);
        Host.Run(0.4f);

        Assert.Equal(new[] { "GameLoadScreen" }, Host.Levels);
        Assert.Equal(Healthbar.MaximumHealth, Healthbar.Health);
        Assert.False(UIStuff.Pause);
    }

    // Ends a match of 10 s, a score of 40 and a streak of 3 through GameUIControlCenter, then
    // shows the result screen.
    static ResultScreen EndMatchAndShowResult(out int mineralsCredited)
    {
        GameObject streak = HitThreeInARow();
        SetScore(40);
        GameObject gameUI = Make("GameUI");
        var controlCenter = gameUI.AddComponent<GameUIControlCenter>();
        controlCenter.Compulsion = Host.Prefab("GoalScreen");
        UIStuff.Pause = false;
        // Ten unpaused seconds give the match its 10 s length.
        Host.Run(10f);
        int before = PlayerPrefs.GetInt("Minerals");
        // Setting EndTheGame and running a frame ends the match; the difference in saved minerals
        // is what it credited.
        controlCenter.EndTheGame = true;
        Host.Frame();
        mineralsCredited = PlayerPrefs.GetInt("Minerals") - before;

        ResultScreen screen = BuildResultScreen();
        Host.Frame();
        // The match objects and the screen are destroyed, so the second call starts from a fresh
        // scene.
        Object.Destroy(gameUI);
        Object.Destroy(streak);
        Object.Destroy(screen.gameObject);
        Host.Frame();
        return screen;
    }

    [Fact]
    public void TheTotalEqualsTheMineralsCreditedWithAndWithoutTheDoubler()
    {
        // Fixing the goals makes the two runs alike apart from the doubler.
        GoalManager.GoalA = 0;
        GoalManager.GoalB = 1;
        GoalManager.GoalC = 2;
        int plain, doubled;

        ResultScreen plainScreen = EndMatchAndShowResult(out plain);
        PlayerPrefs.SetInt("Doubler", 1);
        ResultScreen doubledScreen = EndMatchAndShowResult(out doubled);

        Assert.Equal(plain.ToString(), plainScreen.Total.text);
        Assert.Equal(doubled.ToString(), doubledScreen.Total.text);
        // The doubler adds exactly one more score of 40, shown as "40 x 2 = 80".
        Assert.Equal(40, doubled - plain);
        Assert.Equal("40", plainScreen.Score.text);
        Assert.Equal("40 x 2 = 80", doubledScreen.Score.text);
    }
}
