/*
 * Tests the satellite maker inside a bare match. The constructor resets the shared goals, shots
 * and final-explosion flag, saves the satellite helper flag and builds a maker at (−14, 14) with a
 * space station child. SatellitePrefab assembles the satellite with its shield, explosion and
 * shield-wall prefabs; Building and Rocket add targets and shots to the match. Both tests step
 * simulated time past the five-second spawns and read the results from the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SatelliteTests : WorldTest
{
    readonly GameObject game;

    public SatelliteTests()
    {
        GameUIControlCenter.FinalExplosion = false;
        GoalManager.GoalA = 0;
        GoalManager.GoalB = 1;
        GoalManager.GoalC = 2;
        StaticGameVariables.TripleRocketShots = 1;
        PlayerPrefs.SetInt("SatteliteHelper", 1);
        game = Make("Game");
        GameObject maker = Make("SatteliteMaker", game, -14f, 14f);
        maker.AddComponent<AudioSource>();
        // The station sits 24 units right of the maker, which is x 10 in the world.
        Make("Spacestation", maker, 24f);
        maker.AddComponent<SatteliteMaker>().Sattelite = SatellitePrefab();
        maker.AddComponent<SatteliteTimerCountdown>();
    }

    static GameObject SatellitePrefab()
    {
        GameObject satellite = Host.Prefab("Sattelite");
        Make<tk2dSprite>("BasicShield", satellite).gameObject.AddComponent<BasicShield>();
        Make<tk2dSprite>("Blinker", satellite);
        satellite.AddComponent<tk2dSprite>();
        satellite.AddComponent<BoxCollider>();
        satellite.AddComponent<Rigidbody>().isKinematic = true;
        satellite.AddComponent<AudioSource>();
        var script = satellite.AddComponent<Sattelite>();
        script.m_Sounds = new AudioClip[4];
        script.Sattelite_Explosion = Host.Prefab("Explosion");
        script.Sattelite_Explosion.AddComponent<ExplosionMeteorHD>();
        script.Shield = Host.Prefab("Shield");
        var wall = script.Shield.AddComponent<Shield>();
        // The Shield holds a reference to its own prefab object through me.
        wall.me = script.Shield;
        wall.ShieldSprite = Host.Prefab("ShieldSprite");
        wall.ShieldSprite.AddComponent<tk2dSprite>();
        return satellite;
    }

    Building Building(float x, float width)
    {
        GameObject go = Make("Building", game, x);
        go.transform.localScale = new Vector3(width, 2f, 1f);
        go.AddComponent<tk2dSprite>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        var building = go.AddComponent<Building>();
        building.m_Building = go;
        building.m_Sounds = new AudioClip[1];
        return building;
    }

    static Sattelite[] Satellites() { return Object.FindSceneObjectsOfType(typeof(Sattelite)).Cast<Sattelite>().ToArray(); }

    Rocket_Script Rocket(float x)
    {
        GameObject go = Make("Rocket", game, x, 14f);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>().useGravity = false;
        var rocket = go.AddComponent<Rocket_Script>();
        rocket.m_Rocket = go;
        // A zero direction leaves the rocket where it was placed, at the maker's height of 14.
        rocket.SetDirection(Vector3.zero);
        return rocket;
    }

    // Seeded by the world's reset, the first three satellites give benefits 1, 2 and 3.
    [Fact]
    public void EveryFiveSecondsASatelliteDocksAndRepairsTheCityRaisesAShieldWallOrAddsAScatterRocket()
    {
        Building building = Building(0f, 10f);
        Host.Frame();
        // The damaged building and low health give the first satellite something to repair.
        building.SetHealth(3);
        Healthbar.Health = 2f;

        // Nothing has spawned at 4.9 s; by 5.1 s exactly one satellite exists.
        Host.Run(4.9f);
        Assert.Empty(Satellites());
        Host.Run(0.2f);
        Sattelite first = Satellites().Single();
        // By 10 s the first satellite has docked and gone, the building shows a1 and health is
        // full again.
        Host.Run(4.9f);
        Assert.True(first == null);
        Assert.Equal("a1", building.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(Healthbar.MaximumHealth, Healthbar.Health);

        // At 15.5 s the second satellite's wall stands at y 7, made of ten shield sprites.
        Host.Run(5.5f);
        var wall = (Shield)Object.FindObjectOfType(typeof(Shield));
        Assert.Equal(7f, wall.transform.position.y);
        Assert.Equal(10, Object.FindSceneObjectsOfType(typeof(tk2dSprite)).Count(s => s.name == "ShieldSprite(Clone)"));

        // At 20.1 s the wall is gone and the scatter count has gone up from 1 to 2.
        Host.Run(4.6f);
        Assert.True(wall == null);
        Assert.Equal(2, StaticGameVariables.TripleRocketShots);
    }

    [Fact]
    public void ARocketGlancesOffTheShieldButDownsTheUnshieldedSatelliteOntoTheBuildingBelow()
    {
        Building building = Building(10f, 30f);
        Healthbar.Health = 3f;
        Rocket_Script shielded = Rocket(-11f), unshielded = Rocket(0f);
        // By 5.7 s the rocket at x −11 has been destroyed, while the satellite is still kinematic.
        Host.Run(5.7f);
        Sattelite satellite = Satellites().Single();
        Assert.True(shielded == null);
        Assert.True(satellite.rigidbody.isKinematic);

        // By 8 s the rocket at x 0 is gone, and the satellite is no longer kinematic and falls
        // under gravity.
        Host.Run(2.3f);
        Assert.True(unshielded == null);
        Assert.False(satellite.rigidbody.isKinematic);
        Assert.True(satellite.rigidbody.useGravity);

        // By 9.9 s the satellite is gone, health has dropped from 3 to 2, the building shows a2
        // and three explosions are in the scene.
        Host.Run(1.9f);
        Assert.True(satellite == null);
        Assert.Equal(2f, Healthbar.Health);
        Assert.Equal("a2", building.GetComponent<tk2dSprite>().SpriteName);
        Assert.Equal(3, Object.FindSceneObjectsOfType(typeof(ExplosionMeteorHD)).Length);
    }
}
