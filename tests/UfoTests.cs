/*
 * Tests UFO attacks and their destruction. The constructor marks the UFO intro tutorial as seen,
 * resets the UFO count, manual time and health, and builds a UFO prefab with beam, glow and damage
 * sprites on the Meteor layer plus a collider, along with one building from City. One test drives
 * the Game spawner through GameUIControlCenter.ManualTime and lets the UFO beam the building; the
 * other hits it with rockets, then a turret laser, and checks explosions, score and goals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UfoTests : WorldTest
{
    readonly GameObject game;
    readonly GameObject ufo;
    readonly tk2dSprite building;

    public UfoTests()
    {
        PlayerPrefs.SetInt("UFOIntroTutorial", 1);
        StaticGameVariables.UFONumbers = 0;
        GameUIControlCenter.ManualTime = 0f;
        Healthbar.Health = 5f;
        game = Make("Game");

        ufo = Host.Prefab("UFO");
        Make<tk2dSprite>("Beam", ufo);
        Make<tk2dSprite>("Glow", ufo);
        Make<tk2dSprite>("Damage", ufo);
        ufo.layer = LayerMask.NameToLayer("Meteor");
        ufo.AddComponent<tk2dSprite>();
        ufo.AddComponent<BoxCollider>().size = new Vector3(4f, 1.5f, 2f);
        UFO script = ufo.AddComponent<UFO>();
        script.Explosion = Host.Prefab("Explosion");
        script.UFOExplosion = Host.Prefab("UFOExplosion");
        script.BuildingLaserDestroy = Host.Prefab("BuildingLaserDestroy");

        building = City(game, "d", 1);
    }



    [Fact]
    public void TheGameSendsAUfoEveryFifteenSecondsThatBeamsTheBuildingUnderItAndFliesOff()
    {
        GameObject brief = Host.Prefab("MissionBrief");
        GameObject goal = Host.Prefab("GoalInst");
        Make<TextMesh>("Text", goal);
        goal.AddComponent<tk2dSprite>();
        goal.AddComponent<MissionBriefGoal>();
        brief.AddComponent<GoalScreen>().GoalInst = goal;
        game.AddComponent<AudioSource>();
        Game match = game.AddComponent<Game>();
        match.UFO = ufo;
        match.MissionBrief = brief;
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        match.CountDowner = Numbers(Host.Prefab("CountDown"), digit);

        Host.Run(20.1f);
        // ManualTime is set straight to either side of the 15-second mark: none spawns at 14.9,
        // one at 15.1, and jumping to 40 must still leave exactly one.
        GameUIControlCenter.ManualTime = 14.9f;
        Host.Frame();
        Assert.Equal(0, Count("UFO(Clone)"));
        GameUIControlCenter.ManualTime = 15.1f;
        Host.Frame();
        UFO spawned = (UFO)Object.FindObjectOfType(typeof(UFO));
        Assert.Same(game.transform, spawned.transform.parent);
        GameUIControlCenter.ManualTime = 40f;
        Host.Frame();
        Assert.Equal(1, Count("UFO(Clone)"));

        FramesUntil(() => spawned == null);

        // Once the UFO is gone the building sprite is d3, health has fallen from 5 to 2, one
        // building laser effect exists but no UFO explosion, and the UFO count is back at 0.
        Assert.Equal("d3", building.SpriteName);
        Assert.Equal(2f, Healthbar.Health);
        Assert.Equal(1, Count("BuildingLaserDestroy(Clone)"));
        Assert.Equal(0, Count("UFOExplosion(Clone)"));
        Assert.Equal(0, StaticGameVariables.UFONumbers);
    }

    [Fact]
    public void RocketHitsAndTheLaserDestroyTheUfoForAHundredPointPopupAndItsGoals()
    {
        GoalManager.GoalA = GoalManager.DestroyUFO;
        GoalManager.GoalB = GoalManager.DestroyUFOAfterItDestroysBuilding;
        GoalManager.GoalC = GoalManager.BuyUpgrade;
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        HitStreak(game, digit);
        GameObject rocket = Host.Prefab("Rocket");
        rocket.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);
        rocket.AddComponent<Rigidbody>().useGravity = false;
        rocket.AddComponent<Rocket_Script>().m_Rocket = rocket;
        // The UFO's collider spans z -0.75 to 1.25 and each rocket's spans -2.25 to -0.25, so they
        // overlap in depth as a rocket flies up from 2 units below.
        Transform target = ((GameObject)Object.Instantiate(ufo, new Vector3(0f, 24f, 0.25f), Quaternion.identity)).transform;
        target.parent = game.transform;
        Host.Frame();

        for (int i = 0; i < 3; i++)
        {
            var shot = (GameObject)Object.Instantiate(rocket, target.position + new Vector3(0f, -2f, -1.5f), Quaternion.identity);
            shot.GetComponent<Rocket_Script>().SetDirection(Vector3.up);
            FramesUntil(() => shot == null, 2f);
        }
        Assert.Equal(3, Count("Explosion(Clone)"));
        FramesUntil(() => building.SpriteName == "d3");
        // Three rocket hits leave three explosions without destroying the UFO, so DestroyUFO is
        // still open after it beams the building.
        Assert.False(GoalManager.GoalCompleted(GoalManager.DestroyUFO));

        int score = Scoreboard.CurrentScore;
        Launcher.SetDirection(Vector3.up);
        TurretLaser laser = Make<TurretLaser>("TurretLaser", game, target.position.x);
        Make<tk2dSprite>("Laser", laser.gameObject).gameObject.AddComponent<BoxCollider>();
        laser.gameObject.AddComponent<AudioSource>();
        laser.Height = 30f;
        // The laser at the UFO's x with height 30 reaches its y of 24; destroying it after it hit
        // a building completes both goals and adds a 100-point popup.
        FramesUntil(() => target == null, 2f);
        Host.Frame();

        Assert.Equal(1, Count("UFOExplosion(Clone)"));
        Assert.Contains(Object.FindSceneObjectsOfType(typeof(ScoreInst)), p => ((ScoreInst)p).Score == 100);
        Assert.Equal(score + 100, Scoreboard.CurrentScore);
        Assert.True(GoalManager.GoalCompleted(GoalManager.DestroyUFO));
        Assert.True(GoalManager.GoalCompleted(GoalManager.DestroyUFOAfterItDestroysBuilding));
    }
}
