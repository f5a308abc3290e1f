/*
 * Exercises scenery and effect behaviours in a simulated world: the alarm, low-pass filter and
 * music across pause and level loads, the mineral score popup, the search lights, and short-lived
 * effects that fade and remove themselves. Each test builds objects with the WorldTest helpers,
 * advances time with Host frames and runs, and asserts on colors, positions and which objects
 * remain. Null checks on destroyed objects rely on Unity's overloaded equality, under which a
 * destroyed object compares equal to null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : WorldTest
{
    [Fact]
    public void TheAlarmPulsesAtOneHealthTheFilterDropsInPauseAndTheMusicOutlivesLevelLoads()
    {
        GameObject alarm = Make("Alarm");
        tk2dSprite red = Make<tk2dSprite>("Red", alarm);
        alarm.AddComponent<AudioSource>();
        alarm.AddComponent<Alarm>();
        AudioLowPassFilter filter = Make<AudioLowPassFilter>("SoundHolder");
        filter.gameObject.AddComponent<SoundHolder>();
        Music music = Make<Music>("Music");
        // At two health the alarm stays off in the first run: the red sprite stays transparent and
        // the filter stays open at 10000.
        Healthbar.Health = 2f;

        Host.Run(1f);
        Assert.Equal(0f, red.color.a);
        Assert.Equal(10000f, filter.cutoffFrequency);

        Healthbar.Health = 1f;
        float lowest = 1f, highest = 0f;
        // Sixty frames sample the pulse, and the bounds take the lowest and highest alpha seen
        // rather than exact values, since no frame need land exactly on a peak.
        for (int frame = 0; frame < 60; frame++)
        {
            Host.Frame();
            lowest = System.Math.Min(lowest, red.color.a);
            highest = System.Math.Max(highest, red.color.a);
        }
        Assert.InRange(lowest, 0f, 0.01f);
        Assert.InRange(highest, 0.19f, 0.2f);

        // While paused the alpha must hold still and the cutoff drops to 500, so the alpha is
        // captured right after the flag is set.
        UIStuff.Pause = true;
        float pausedAlpha = red.color.a;
        Host.Run(0.5f);
        Assert.Equal(500f, filter.cutoffFrequency);
        Assert.Equal(pausedAlpha, red.color.a);
        UIStuff.Pause = false;

        // The next level brings its own Music, which gives way to the one kept.
        Application.LoadLevel("Game");
        Host.Frame();
        Music nextLevelsMusic = Make<Music>("Music");
        Host.Frame();
        Assert.True(alarm == null);
        Assert.True(filter == null);
        Assert.True(nextLevelsMusic == null);
        Assert.False(music == null);
        Assert.Same(music, Music.Instance);
    }

    [Fact]
    public void AMineralGoingBelowTheGroundShowsItsFiveWhereItWent()
    {
        GameObject digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        GameObject popup = Numbers(Host.Prefab("MineralInst"), digit);
        popup.AddComponent<MineralScoreInst>();
        HitStreak(Make("Game"), digit).MineralInst = popup;
        // Placed at x 3 and y -0.5, so the popup is expected at x 3 with a score of 5.
        Make<Mineral>("Mineral", null, 3f, -0.5f);

        Host.Run(0.1f);

        var shown = (MineralScoreInst)Assert.Single(Object.FindSceneObjectsOfType(typeof(MineralScoreInst)));
        Assert.Equal(5, shown.Score);
        Assert.Equal(3f, shown.transform.position.x);
    }

    [Fact]
    public void TheSkylightCreatorRaisesThreeSearchLightsApartAndSwingsThem()
    {
        GameObject sprite = Host.Prefab("Sprite");
        sprite.AddComponent<tk2dSprite>();
        Make<SkylightCreator>("SkylightCreator", null, 0f, -2f).Sprite = sprite;

        Host.Frame();
        Transform[] lights = Object.FindSceneObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Sprite(Clone)").ToArray();
        // Positions are rounded before comparing so float error cannot fail the check; the three
        // lights sit 6 units apart around x 0.
        Assert.Equal(new[] { -6.0, 0.0, 6.0 }, lights.Select(t => System.Math.Round(t.position.x)).OrderBy(x => x));
        Quaternion before = lights[0].rotation;
        Host.Run(0.5f);
        Assert.NotEqual(before, lights[0].rotation);
    }

    [Fact]
    public void ShortLivedEffectsFadeAsTheyShouldAndRemoveThemselves()
    {
        GameObject ember = Host.Prefab("Ember");
        ember.AddComponent<tk2dSprite>();
        ember.AddComponent<Ember>();
        Fire fire = Make<Fire>("Fire");
        fire.Ember = ember;
        GameObject explosion = Make<Explosion>("Explosion").gameObject;
        GameObject ufo = Make("UFO", null, 2f, 3f);
        tk2dSprite shield = Make<tk2dSprite>("AlienShield");
        shield.color = new Color(1f, 1f, 1f, 0f);
        shield.gameObject.AddComponent<AlienShield>().FollowedBody = ufo;
        tk2dSprite flash = Make<tk2dSprite>("MeteorExp");
        tk2dAnimatedSprite animation = Make<tk2dAnimatedSprite>("Animation", flash.gameObject);
        animation.SpriteName = "exp04";
        animation.Play("explode");
        flash.gameObject.AddComponent<MeteorExp>().AnimSprite = animation;

        Host.Run(0.4f);
        // The shield started at alpha 0 and is opaque after 0.4 seconds, placed at the followed
        // body's x and y with z -3.
        Assert.Equal(Color.white, shield.color);
        Assert.Equal(new Vector3(2f, 3f, -3f), shield.transform.position);
        Assert.Equal(0.75f, animation.color.a);
        Assert.Equal(0.75f, flash.color.a);

        Host.Run(0.8f);
        Assert.True(shield == null);
        Assert.True(flash == null);

        // An ember lives three seconds and the fire makes one a frame.
        Host.Run(2.8f);
        Assert.False(explosion == null);
        // With one ember a frame and a three-second life, the child count settles near the number
        // of frames in three seconds, about 180, and stays there after the explosion is gone.
        Assert.InRange(fire.transform.childCount, 175, 185);
        Host.Run(1.2f);
        Assert.True(explosion == null);
        Assert.InRange(fire.transform.childCount, 175, 185);
    }
}
