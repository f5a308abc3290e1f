// Shared by the tests: each starts from a reset stand-in world with a camera, builds only the
// objects its job touches, and ends with no script having thrown.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest : IDisposable
{
    protected WorldTest()
    {
        Host.Reset();
        UIStuff.Pause = false;
        var camera = Make("Main Camera").AddComponent<Camera>();
        camera.orthographicSize = 12f;
        camera.transform.position = new Vector3(0f, 8f, -100f);
    }

    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    protected static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    protected static T Make<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component
    {
        return Make(name, parent, x, y, z).AddComponent<T>();
    }

    // A clickable button: a box collider on the "UI" layer.
    protected static T Button<T>(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f) where T : UIButton
    {
        GameObject go = Make(name, parent, x, y, z);
        go.layer = LayerMask.NameToLayer("UI");
        go.AddComponent<BoxCollider>();
        return go.AddComponent<T>();
    }

    // A number display as a scene holds it: its sprite, its digit prefab, its text serialized as "".
    protected static GameObject Numbers(GameObject display, GameObject digit)
    {
        display.AddComponent<tk2dSprite>();
        Numbers numbers = display.AddComponent<Numbers>();
        numbers.m_Number = digit;
        numbers.DisplayNumber = "";
        return display;
    }

    // The match's hit streak, with its number display and its score popup prefab.
    protected static MeteorHitStreak HitStreak(GameObject game, GameObject digit)
    {
        GameObject popup = Numbers(Host.Prefab("ScoreInst"), digit);
        popup.AddComponent<ScoreInst>();
        GameObject streak = Numbers(Make("HitStreak", game), digit);
        streak.AddComponent<AudioSource>();
        MeteorHitStreak hitStreak = streak.AddComponent<MeteorHitStreak>();
        hitStreak.ScoreInst = popup;
        hitStreak.m_Sounds = new AudioClip[6];
        return hitStreak;
    }

    // The missile launcher prefab: its homing rocket, its barrel and its laser turret.
    protected static GameObject LauncherPrefab()
    {
        GameObject rocket = Host.Prefab("Rocket");
        rocket.layer = LayerMask.NameToLayer("Rocket");
        rocket.AddComponent<BoxCollider>();
        rocket.AddComponent<Rigidbody>().useGravity = false;
        rocket.AddComponent<Rocket_Script>().m_Rocket = rocket;
        GameObject launcher = Host.Prefab("Launcher");
        launcher.AddComponent<MeshRenderer>();
        launcher.AddComponent<AudioSource>();
        GameObject barrel = Make("Barrell", Make("PivotPoint", launcher));
        barrel.AddComponent<MeshRenderer>();
        Make<tk2dSprite>("PrepCharge", barrel);
        GameObject turret = Make("TurretLaser", barrel);
        // The beam: on the rockets' layer, where Laser puts its light, and deep enough to meet meteors.
        GameObject beam = Make<tk2dSprite>("Laser", turret).gameObject;
        beam.layer = LayerMask.NameToLayer("Rocket");
        beam.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 20f);
        turret.AddComponent<AudioSource>();
        turret.AddComponent<TurretLaser>();
        launcher.AddComponent<Launcher>().Rocket = rocket;
        return launcher;
    }

    // The explosion a meteor leaves where it is destroyed.
    protected static GameObject MeteorExplosion()
    {
        GameObject blast = Host.Prefab("MeteorExplosion");
        blast.AddComponent<AudioSource>();
        blast.AddComponent<MeteorExplosion>().m_Sounds = new AudioClip[1];
        blast.AddComponent<ExplosionMeteorHD>();
        return blast;
    }

    // A meteor prefab: its rock on the "Meteor" layer, deep enough to meet rockets, and its trail.
    protected static MeteorScript MeteorPrefab(GameObject explosion)
    {
        GameObject meteor = Host.Prefab("Meteor");
        GameObject trail = Make("Trail", meteor);
        trail.AddComponent<tk2dAnimatedSprite>();
        meteor.layer = LayerMask.NameToLayer("Meteor");
        meteor.AddComponent<tk2dSprite>();
        meteor.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 10f);
        meteor.AddComponent<Rigidbody>();
        MeteorScript script = meteor.AddComponent<MeteorScript>();
        script.m_Rock = meteor;
        script.m_Trail = trail;
        script.MeteorExplosion = explosion;
        return script;
    }

    // One wide building under the whole playfield, on the "Building" layer.
    protected static tk2dSprite City(GameObject parent, string buildingName, int sounds)
    {
        GameObject city = Make("City", parent);
        city.transform.localScale = new Vector3(22f, 2f, 1f);
        city.layer = LayerMask.NameToLayer("Building");
        tk2dSprite sprite = city.AddComponent<tk2dSprite>();
        city.AddComponent<BoxCollider>();
        city.AddComponent<AudioSource>();
        Building building = city.AddComponent<Building>();
        building.m_Building = city;
        building.buildingName = buildingName;
        building.m_Sounds = new AudioClip[sounds];
        return sprite;
    }

    // How many objects in the scene have this name.
    protected static int Count(string name)
    {
        return System.Linq.Enumerable.Count(UnityEngine.Object.FindSceneObjectsOfType(typeof(Transform)), t => t.name == name);
    }

    protected static void Click(GameObject target)
    {
        Host.Click(Camera.main.WorldToScreenPoint(target.transform.position));
    }

    // Runs frames until the condition holds; WWW answers in real time.
    protected static void FramesUntil(Func<bool> condition, float seconds = 10f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Host.Frame();
            System.Threading.Thread.Sleep(1);
        }
        Assert.True(condition());
    }

    // The ad manager, once its config request has ended and AdMob is set up.
    protected static JabberAdManager Ads()
    {
        JabberAdManager ads = JabSingleton<JabberAdManager>.Instance;
        FramesUntil(() => AdMob.PublisherId != null && AdMob.InterstitialLoaded);
        return ads;
    }
}
