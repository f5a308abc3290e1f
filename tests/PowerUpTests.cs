/*
 * Runs one long match through the three power buttons. First the helper box shows once; then the
 * laser, the scatter rockets and bullet time are each checked for firing, for their count dropping
 * to "0" and for their circle or tint recovering. Power builds a Powerbutton with the named child
 * sprites, a Count digit display and a QuarterCircle CircleEffect. Part, Count and Circle read
 * those children back by name. The digit prefab and match root are fields, because Power uses them
 * after the test has made them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests : WorldTest
{
    GameObject game, digit;

    Powerbutton Power(Powerbutton.PowerType type, float y)
    {
        // At z −10 each button sits in front of the Player tap area at z −8.
        var button = Button<Powerbutton>("Powerbutton", game, 0f, y, -10f);
        button.gameObject.AddComponent<MeshRenderer>();
        button.m_powerType = type;
        button.MainCam = Camera.main;
        foreach (string part in new[] { "PowerIcon", "PowerFG", "Count", "QuarterCircle" })
            Make<tk2dSprite>(part, button.gameObject);
        button.Tapper = Make<tk2dSprite>("Tapper", button.gameObject);
        // The Count child must exist before Numbers is added to it, so the name loop runs first.
        Part(button, "Count").AddComponent<Numbers>().m_Number = digit;
        foreach (string part in new[] { "finalFade", "1", "2", "3", "4" })
            Make<tk2dSprite>(part, Part(button, "QuarterCircle"));
        Part(button, "QuarterCircle").AddComponent<CircleEffect>();
        return button;
    }

    static GameObject Part(Component button, string name) { return button.transform.Find(name).gameObject; }

    static string Count(Powerbutton button) { return Part(button, "Count").GetComponent<Numbers>().DisplayNumber; }

    static CircleEffect Circle(Powerbutton button) { return Part(button, "QuarterCircle").GetComponent<CircleEffect>(); }

    [Fact]
    public void TheHelperShowsOnceThenTheLaserScatterRocketsAndBulletTimeFireDrainAndRecharge()
    {
        Launcher.FireDirection = Vector3.zero;
        PlayerLook.m_LaserTutorial = null;
        // Static state carries over between tests, so recharge times, the aim, the laser tutorial
        // and the helper flags are reset before the match is built.
        StaticGameVariables.LaserRechargeTime = StaticGameVariables.TripleRocketRechargeTime = StaticGameVariables.BulletTimeRechargeTime = 0f;
        PowerButtonHelperBox.DisplayTapper = PowerButtonHelperBox.InTutorial = false;
        PlayerPrefs.SetInt("MissileShootTutorial", 1);
        digit = Host.Prefab("Digit");
        digit.AddComponent<tk2dSprite>();
        // The match start only shows a mission brief or a countdown; "Go" is given by hand.
        GameObject brief = Host.Prefab("MissionBrief"), countdown = Host.Prefab("CountDown");
        brief.AddComponent<GoalScreen>();
        brief.active = false;
        countdown.AddComponent<tk2dSprite>();
        countdown.AddComponent<Numbers>().m_Number = digit;

        game = Make("Game");
        var match = game.AddComponent<Game>();
        match.MissionBrief = brief;
        match.CountDowner = countdown;
        Make<Clock>("Clock", game);
        HitStreak(game, digit);
        var tint = Make<tk2dSprite>("BulletTimeFX", game);
        tint.gameObject.AddComponent<BulletTimeFX>();
        // The tap area: behind the power buttons, in front of the meteors.
        Make<BoxCollider>("Player", game, 0f, 8f, -8f).size = new Vector3(40f, 24f, 1f);
        var look = Make<PlayerLook>("PlayerLook", game);
        look.gameCamera = Camera.main;
        look.MissileLauncher = LauncherPrefab();
        match.Rocket = look.MissileLauncher.GetComponent<Launcher>().Rocket;
        Powerbutton laser = Power(Powerbutton.PowerType.LASER, 12f);
        Powerbutton scatter = Power(Powerbutton.PowerType.SCATTER_ROCKET, 8f);
        Powerbutton clock = Power(Powerbutton.PowerType.CLOCK, 4f);
        GameObject helper = Make("PowerButtonHelperBox", game, 0f, 8f, -20f);
        Button<UIButton>("Exit", helper);
        var box = helper.AddComponent<PowerButtonHelperBox>();
        // Equal begin and finish offsets of −20 in y make the helper box slide in and out along
        // the same path.
        box.BeginOffset = box.FinishOffset = new Vector3(0f, -20f, 0f);
        box.PowerUpButtons = new[] { laser.gameObject, scatter.gameObject, clock.gameObject };
        Host.Frame();
        UIStuff.Pause = false;

        // The helper waits 10 s of game time; the clock runs the game at half speed.
        Host.Run(19f);
        // 19 s at half speed is 9.5 s of game time, so the helper has not shown yet and the laser
        // button is still hidden. 1.5 s more brings game time to 10.25 s.
        Assert.False(laser.gameObject.active);
        Host.Run(1.5f);
        Assert.True(UIStuff.Pause && laser.Tapper.gameObject.active);
        // The helper saves that it has been shown.
        Assert.Equal(1, PlayerPrefs.GetInt("PowerButtonHelper"));
        // Clicking the laser while the helper points at it dismisses the helper and unpauses the
        // match.
        Click(laser.gameObject);
        Host.Run(1f);
        Assert.True(helper == null);
        Assert.False(UIStuff.Pause || laser.Tapper.gameObject.active);

        Launcher launcher = game.GetComponentInChildren<Launcher>();
        // Full alpha on PrepCharge and on the laser circle mark the laser as charged.
        Assert.Equal(1f, launcher.transform.Find("PivotPoint/Barrell/PrepCharge").GetComponent<tk2dSprite>().color.a);
        Assert.Equal(1f, Circle(laser).Color.a);
        // The tap at (5, 10) is off to the right, so the beam aims away from straight up.
        Host.Click(Camera.main.WorldToScreenPoint(new Vector3(5f, 10f)));
        Host.Run(0.3f);
        Transform beam = launcher.GetComponentInChildren<TurretLaser>().transform.Find("Laser");
        Assert.Equal(20f, beam.localScale.y);
        Assert.Equal("0", Count(laser));
        // The beam, turned toward the tap, burns a meteor on its line far from the vertical.
        GameObject meteorPrefab = MeteorPrefab(MeteorExplosion()).gameObject;
        GameObject burnt = (GameObject)Object.Instantiate(meteorPrefab);
        Host.Frame();
        // 18 units along the aim from the beam's pivot, flattened to z 0, lies within the beam's
        // length of 20.
        Vector3 onBeam = beam.parent.position + Launcher.AimDir.normalized * 18f;
        burnt.transform.position = new Vector3(onBeam.x, onBeam.y, 0f);
        Host.Run(0.1f);
        Assert.True(burnt == null);
        Host.Run(1.5f);
        Assert.Equal(0f, StaticGameVariables.LaserRechargeTime);
        // After firing, the beam shrinks back to 0.1 and the circle fades out, even with no
        // recharge time set.
        Assert.Equal(0.1f, beam.localScale.y, 3);
        Assert.Equal(0f, Circle(laser).Color.a);

        for (int i = 0; i < 3; i++)
            Object.Instantiate(meteorPrefab);
        Host.Frame();
        Click(scatter.gameObject);
        var targets = Object.FindSceneObjectsOfType(typeof(Rocket_Script)).Select(r => ((Rocket_Script)r).m_TargetMeteor).ToList();
        Assert.Equal(3, targets.Count);
        // The three rockets target exactly the live meteors.
        Assert.True(targets.ToHashSet().SetEquals(MeteorScript.m_Meteors));
        Assert.Equal("0", Count(scatter));
        int scoreBefore = Scoreboard.CurrentScore;
        Host.Run(1f);
        // Three hits in a row: 1 + 2 + 3.
        Assert.Empty(MeteorScript.m_Meteors);
        Assert.Equal(6, Scoreboard.CurrentScore - scoreBefore);
        // Partway through recharging, the radius is between 60 and 180 and the second quarter
        // sprite is lit. After 2.5 s more it reaches 360.
        Assert.InRange(Circle(scatter).Radius, 60f, 180f);
        Assert.Equal(1f, Part(scatter, "QuarterCircle/2").GetComponent<tk2dSprite>().color.a);
        Host.Run(2.5f);
        Assert.Equal(360f, Circle(scatter).Radius);

        Click(clock.gameObject);
        Host.Run(1f);
        // Bullet time drops timeScale from the clock's 0.5 to 0.1, lowers the launcher's pitch and
        // shows the tint. After 2.5 s more, all three are back.
        Assert.Equal(0.1f, Time.timeScale, 4);
        Assert.True(launcher.audio.pitch < 1f);
        Assert.Equal(1f, tint.color.a, 4);
        Assert.Equal("0", Count(clock));
        Host.Run(2.5f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(1f, launcher.audio.pitch);
        Assert.Equal(0f, tint.color.a);
    }
}
