/*
 * Checks falling meteors, the health bar and building damage inside a bare "Game" object that
 * holds a health bar four units wide and a building made by City. The constructor clears the
 * shared static flags, zeroes the time and refills health. Each test then adds only the prefabs
 * its path needs: a meteor maker with explosion, debris, smoke and final-explosion prefabs, a
 * direct health check, or a rock moved by hand onto the building.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MeteorTests : WorldTest
{
    readonly GameObject game;
    readonly Healthbar healthbar;
    readonly tk2dSprite building;

    public MeteorTests()
    {
        GameUIControlCenter.FinalExplosion = false;
        GameUIControlCenter.ManualTime = 0f;
        Healthbar.Health = 0f;
        Healthbar.OffsetHealth(1000f); // as Play Game refills it
        game = Make("Game");
        healthbar = Make<Healthbar>("Healthbar", game, 0f, 20f);
        // An x scale of 4 is the full bar; the health test reads it back to check that it shrinks
        // in proportion.
        healthbar.transform.localScale = new Vector3(4f, 1f, 1f);

        building = City(game, "B", 2);
    }


    [Fact]
    public void FallingMeteorsDamageTheBuildingTheyHitCostOneHealthAndAtZeroStartTheFinalExplosion()
    {
        GameObject smoke = Host.Prefab("Smoke");
        smoke.AddComponent<tk2dSprite>();
        smoke.AddComponent<Smoke>();
        GameObject piece = Host.Prefab("Piece");
        piece.AddComponent<tk2dSprite>();
        piece.AddComponent<Piece>().Smoke = smoke;
        GameObject debris = Host.Prefab("BuildingExplosion");
        debris.AddComponent<BuildingExplosion>().Piece = piece;
        GameObject final = Host.Prefab("SatteliteExplosion");
        Make<tk2dSprite>("White", final);
        Make<tk2dSprite>("Blackout", final);
        final.AddComponent<AudioSource>();
        final.AddComponent<SatteliteExplosion>();
        MeteorScript meteor = MeteorPrefab(MeteorExplosion());
        meteor.BuildingExplosion = debris;
        meteor.Sattelite_Explosion = final;
        Make<Meteormaker>("Meteormaker", game).m_Meteor = meteor.gameObject;

        // After 1.2 s two meteors are falling, both between y 5 and just under the bar's height of
        // 20.
        Host.Run(1.2f);
        Object[] falling = Object.FindSceneObjectsOfType(typeof(MeteorScript));
        Assert.Equal(2, falling.Length);
        Assert.All(falling, m => Assert.InRange(((MeteorScript)m).transform.position.y, 5f, 19.9f));

        // Steps frames until the first hit changes the building's sprite from b1. This avoids
        // betting on when a meteor lands.
        FramesUntil(() => building.SpriteName != "b1");
        Assert.Equal("b2", building.SpriteName);
        Assert.Equal(Healthbar.MaximumHealth - 1, Healthbar.Health);
        Assert.Equal(1, Count("MeteorExplosion(Clone)"));
        Host.Frame();
        // The pieces and their smoke appear one frame after the explosion, three of each.
        Assert.Equal(3, Count("Piece(Clone)"));
        Assert.Equal(3, Count("Smoke(Clone)"));

        // With one health left, the next meteor hit takes health to zero and starts the final
        // explosion.
        Healthbar.Health = 1f;
        FramesUntil(() => Count("SatteliteExplosion(Clone)") == 1);
        Host.Frame();
        Assert.Equal(0f, Healthbar.Health);
        Assert.True(GameUIControlCenter.FinalExplosion);
        Assert.True(UIStuff.Pause);
        // FinalExplosion is static, so it is cleared to keep it from leaking into later tests.
        GameUIControlCenter.FinalExplosion = false;
    }

    [Fact]
    public void HealthStaysBetweenZeroAndTheUpgradedMaximumAndGainsNothingDuringTheFinalExplosion()
    {
        // Upgrade level 2 gives a maximum of 7 after a frame. The health refilled in the
        // constructor is capped to that maximum.
        PlayerPrefs.SetInt("health", 2);
        Host.Frame();
        Assert.Equal(7, Healthbar.MaximumHealth);
        Assert.Equal(7f, Healthbar.Health);

        // Worked through: −10 from 7 clamps at 0. +3.5 gives 3.5, half of 7, so the 4-wide bar
        // scales to 2 after a frame. +20 clamps at 7.
        Healthbar.OffsetHealth(-10f);
        Assert.Equal(0f, Healthbar.Health);
        Healthbar.OffsetHealth(3.5f);
        Host.Frame();
        Assert.Equal(2f, healthbar.transform.localScale.x);
        Healthbar.OffsetHealth(20f);
        Assert.Equal(7f, Healthbar.Health);

        GameUIControlCenter.FinalExplosion = true;
        // From 7, −4 leaves 3, and the +2 given during the final explosion is dropped, so health
        // stays at 3.
        Healthbar.OffsetHealth(-4f);
        Healthbar.OffsetHealth(2f);
        GameUIControlCenter.FinalExplosion = false;
        Assert.Equal(3f, Healthbar.Health);
    }

    [Fact]
    public void EachHitMovesTheBuildingOneStageReadFromItsSpriteNameAndStageThreeIsTheLast()
    {
        Host.Frame();
        Assert.Equal("b1", building.SpriteName);
        // The rock waits at y 30 without gravity, so it touches the building only when moved
        // there.
        Rigidbody rock = Make<Rigidbody>("Rock", null, 0f, 30f);
        rock.useGravity = false;
        rock.gameObject.AddComponent<BoxCollider>();

        var stages = new string[3];
        for (int i = 0; i < stages.Length; i++)
        {
            rock.transform.position = building.transform.position;
            Host.Frame();
            stages[i] = building.SpriteName;
            // Moving the rock away and running a frame between contacts makes each return count as
            // a new hit.
            rock.transform.position = new Vector3(0f, 30f, 0f);
            Host.Frame();
        }

        // Three contacts give b2, b3 and b3: the stage stops advancing at three.
        Assert.Equal(new[] { "b2", "b3", "b3" }, stages);
        Assert.True(Game.IsInDamage);
    }
}
