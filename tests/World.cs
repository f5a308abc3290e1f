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
