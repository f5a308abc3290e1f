/*
 * Checks rocket firing and meteor hit-streak scoring. The constructor resets shared static state
 * (tutorial flag, recharge time, manual time, score and goals), since statics otherwise keep
 * values from earlier tests, then builds a game object with a tap collider, a PlayerLook, a
 * scoreboard and a hit streak. Tests tap objects to fire rockets or call MeteorHitStreak.MeteorHit
 * directly, and read scores from the scoreboard and from the ScoreInst popups.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootingTests : WorldTest
{
    readonly GameObject game;

    public ShootingTests()
    {
        StaticGameVariables.MissileShootTutorial = false;
        StaticGameVariables.LaserRechargeTime = 0f;
        GameUIControlCenter.ManualTime = 0f;
        // Offsetting by the negative current score brings it to zero whatever an earlier test
        // left.
        Scoreboard.OffsetScore(-Scoreboard.CurrentScore);
        GoalManager.GoalA = GoalManager.BuyUpgrade;
        GoalManager.GoalB = GoalManager.DestroyUFO;
        GoalManager.GoalC = GoalManager.Survive45Seconds;
        game = Make("Game");
        // The tap area, between the camera and the playfield.
        Make<BoxCollider>("Player", game, 0f, 8f, -50f).size = new Vector3(60f, 40f, 1f);

        PlayerLook look = Make<PlayerLook>("PlayerLook", game);
        look.gameCamera = Camera.main;
        look.MissileLauncher = LauncherPrefab();

        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        Make<Scoreboard>("Scoreboard", game).Numbers = Numbers(Host.Prefab("Numbers"), digit);
        HitStreak(game, digit);
        Host.Frame();
    }


    /// <summary>
    /// Sorted so the expected arrays do not depend on the order in which objects are found.
    /// </summary>
    static int[] PopupScores()
    {
        return Object.FindSceneObjectsOfType(typeof(ScoreInst)).Select(p => ((ScoreInst)p).Score).OrderBy(s => s).ToArray();
    }

    [Fact]
    public void ATapFiresARocketThatRemovesTheMeteorItHitsAndScoresOne()
    {
        GameObject meteor = (GameObject)Object.Instantiate(MeteorPrefab(MeteorExplosion()).gameObject);
        meteor.transform.parent = game.transform;
        Host.Frame();
        // It starts at a random place at the top; the tap goes where it is now.
        meteor.transform.position = new Vector3(1f, 4f, 0f);

        Click(meteor);
        Assert.NotNull(Object.FindObjectOfType(typeof(Rocket_Script)));
        FramesUntil(() => meteor == null, 2f);
        Host.Frame();

        Assert.Null(Object.FindObjectOfType(typeof(Rocket_Script)));
        Assert.Equal(1, Scoreboard.CurrentScore);
        Assert.Equal(new[] { 1 }, PopupScores());
        Assert.Equal("1", game.transform.Find("HitStreak").GetComponent<Numbers>().DisplayNumber);
        Assert.Equal("1", game.transform.Find("Scoreboard").GetComponentInChildren<Numbers>().DisplayNumber);
    }

    [Fact]
    public void AStreakScoresOneToFiveThenTenAHitARocketMissResetsItAndTheBestIsKept()
    {
        var gains = new int[8];
        for (int i = 0; i < gains.Length; i++)
        {
            int before = Scoreboard.CurrentScore;
            // The last one is the same meteor reported again by the other collider.
            MeteorHitStreak.MeteorHit(Make("Meteor", game, i < 7 ? i : 6).transform);
            gains[i] = Scoreboard.CurrentScore - before;
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 10, 10, 0 }, gains);
        Host.Frame();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 10, 10 }, PopupScores());

        BoxCollider wall = Make<BoxCollider>("Wall", game, 0f, 5f);
        wall.size = new Vector3(4f, 1f, 10f);
        // Tapping the wall fires a rocket that hits no meteor, which resets the streak, so the
        // next hit scores 1: the earlier 35 plus 1 makes 36, while the best streak of 7 is kept.
        Click(wall.gameObject);
        FramesUntil(() => Object.FindObjectOfType(typeof(Rocket_Script)) == null, 2f);
        MeteorHitStreak.MeteorHit(Make("Meteor", game, 9f).transform);

        Assert.Equal(36, Scoreboard.CurrentScore);
        Assert.Equal(7, MeteorHitStreak.MaxHitCount);
        // The streak showed 7 and now 1: each number's digits replace the last one's.
        Host.Run(0.1f);
        Assert.Equal(1, game.transform.Find("HitStreak").childCount);
    }
}
