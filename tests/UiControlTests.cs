/*
 * Tests touch-style input on UI controls by moving a simulated mouse with Host.SetMouse and
 * advancing frames: menu buttons that slide, grow and execute, the rule for which press and
 * release count as a click, a snapping scroll area with limits, a button hidden by another's
 * Start, and a text bar that resizes its background. ScreenPoint turns a world position into
 * screen pixels with an optional pixel offset, and PressMoveRelease gives each gesture the same
 * frame pattern.
 */
using UnityEngine;
using Xunit;

public class UiControlTests : WorldTest
{
    static Vector3 ScreenPoint(GameObject target, float dx = 0f, float dy = 0f)
    {
        // The offset is added in screen space, so dx and dy are pixels.
        return Camera.main.WorldToScreenPoint(target.transform.position) + new Vector3(dx, dy, 0f);
    }

    // Presses at one point, moves to another and holds there, releases, then one idle frame.
    static void PressMoveRelease(Vector3 from, Vector3 to, float holdSeconds = 0f)
    {
        Host.SetMouse(from, true);
        Host.Frame();
        Host.SetMouse(to, true);
        Host.Frame();
        Host.Run(holdSeconds);
        Host.SetMouse(to, false);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void AMenuButtonSlidesInGrowsWhilePressedAndExecutesOnRelease()
    {
        UIButtonMainMenu button = Button<UIButtonMainMenu>("PlayGame", null, 0f, 4f);
        button.gameObject.AddComponent<tk2dSprite>();
        tk2dSprite text = Make<tk2dSprite>("Text", button.gameObject);
        button.Order = 1;
        button.ScaleMultiplier = 1.2f;
        GameObject executed = null;
        button.OnExecute = o => executed = o;

        Host.Frame();
        // After one frame the button is still far left, near x -19, with its text almost
        // transparent; after three seconds it rests at its placed position, fully opaque.
        Assert.InRange(button.transform.position.x, -20f, -18f);
        Assert.InRange(text.color.a, 0f, 0.1f);
        Host.Run(3f);
        Assert.Equal(new Vector3(0f, 4f, 0f), button.transform.position);
        Assert.Equal(1f, button.GetComponent<tk2dSprite>().color.a);
        Assert.Equal(1f, text.color.a);

        Host.SetMouse(ScreenPoint(button.gameObject), true);
        Host.Run(0.5f);
        // Holding for half a second scales the button by ScaleMultiplier, while OnExecute waits
        // for the release.
        Assert.Equal(new Vector3(1.2f, 1.2f, 1f), button.transform.localScale);
        Assert.Null(executed);

        Host.SetMouse(ScreenPoint(button.gameObject), false);
        Host.Frame();
        Assert.Same(button.gameObject, executed);
        Host.Run(0.5f);
        Assert.Equal(Vector3.one, button.transform.localScale);
    }

    [Fact]
    public void OnlyAPressAndReleaseOnTheSameButtonWithinTenPixelsExecutes()
    {
        // 4 units wide: 80 pixels on screen.
        UIButton left = Button<UIButton>("Left", null, -5f, 4f);
        UIButton right = Button<UIButton>("Right", null, 5f, 4f);
        left.transform.localScale = right.transform.localScale = new Vector3(4f, 4f, 1f);
        int leftRuns = 0, rightRuns = 0;
        left.OnExecute = o => leftRuns++;
        right.OnExecute = o => rightRuns++;
        Host.Frame();

        // A press on one button and a release on another runs neither.
        PressMoveRelease(ScreenPoint(left.gameObject), ScreenPoint(right.gameObject));
        Assert.Equal(0, leftRuns + rightRuns);

        // An 8-pixel move stays within the 10-pixel limit and runs; a 12-pixel move does not, and
        // it also leaves the button unpressed.
        PressMoveRelease(ScreenPoint(left.gameObject), ScreenPoint(left.gameObject, 8f));
        Assert.Equal(1, leftRuns);

        PressMoveRelease(ScreenPoint(left.gameObject), ScreenPoint(left.gameObject, 0f, 12f));
        Assert.Equal(1, leftRuns);
        Assert.False(left.Pressed);

        PressMoveRelease(ScreenPoint(left.gameObject), ScreenPoint(left.gameObject));
        Assert.Equal(2, leftRuns);
        Assert.Equal(0, rightRuns);
    }

    [Fact]
    public void AScrollAreaFollowsTheDragSnapsAndReturnsInsideItsLimits()
    {
        ScrollAreaSnap list = Make<ScrollAreaSnap>("List");
        list.SnapTo = 5f;
        list.UpperLimit = 10f;
        list.LowerLimit = -10f;
        list.DragAreaOffset = 10f;
        Host.Frame();

        // A drag that starts beside the area does not move it; 140 pixels are 7 units, and the
        // snap starts on release.
        PressMoveRelease(new Vector3(780f, 100f), new Vector3(780f, 240f));
        Assert.Equal(0f, list.transform.localPosition.y);

        PressMoveRelease(new Vector3(400f, 100f), new Vector3(400f, 240f), 2f);
        // Held for two seconds the area stays near the 7 units dragged; the snap then settles it
        // on 5, the multiple of SnapTo nearest to 7.
        Assert.InRange(list.transform.localPosition.y, 6.5f, 7f);
        Host.Run(3f);
        Assert.Equal(5f, list.transform.localPosition.y);

        PressMoveRelease(new Vector3(400f, 100f), new Vector3(400f, 240f), 2f);
        // From 5 the same drag carries it past the upper limit of 10 to above 11, and it eases
        // back to exactly 10.
        Assert.True(list.transform.localPosition.y > 11f);
        Host.Run(10f);
        Assert.Equal(10f, list.transform.localPosition.y);
    }

    [Fact]
    public void AButtonThatAnEarlierStartHidesDoesNotTakeTheOthersClicks()
    {
        // The power-up helper was seen before: its Start hides its own Exit button.
        PlayerPrefs.SetInt("PowerButtonHelper", 1);
        var helper = Make<PowerButtonHelperBox>("PowerButtonHelperBox");
        helper.PowerUpButtons = new GameObject[0];
        Button<UIButton>("Exit", helper.gameObject);
        UIButton pause = Button<UIButton>("Pause", null, 5f, 4f);
        int runs = 0;
        pause.OnExecute = o => runs++;
        // Clicking Pause must reach its own OnExecute exactly once even though the hidden Exit
        // button is in the scene.
        Host.Frame();

        Click(pause.gameObject);
        Host.Frame();
        Assert.Equal(1, runs);
    }

    [Fact]
    public void AnExpandableBarStretchesItsBackgroundToItsText()
    {
        var bar = Make<ExpandableTextBar>("Bar");
        Make<TextMesh>("MissionbriefText", bar.gameObject);
        foreach (string part in new[] { "BG", "Left", "Right" })
            Make<tk2dSprite>(part, bar.gameObject);
        bar.Content = "Destroy a UFO";
        Host.Frame();
        // Width is taken from the BG renderer's bounds, so the longer content must give a wider
        // background in world space.
        float shortWidth = bar.transform.Find("BG").GetComponent<Renderer>().bounds.size.x;

        bar.Content = "Destroy 3 meteors with one laser charge, then survive 45 s";
        Host.Frame();
        Assert.True(bar.transform.Find("BG").GetComponent<Renderer>().bounds.size.x > shortWidth);
    }
}
