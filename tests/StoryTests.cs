/*
 * Tests the comic story screen: each ComicPanel sprite stays transparent until its millisecond
 * delay has passed and then shows, a panel can remove earlier panels, and level requests are read
 * from Host.Levels. The constructor builds the Story object with its Next button, and Panel adds
 * sprite-backed panels under it.
 */
using UnityEngine;
using Xunit;

public class StoryTests : WorldTest
{
    GameObject story;

    public StoryTests()
    {
        story = Make("Story");
        Button<UIButton>("Next", story, 0f, 2f);
        story.AddComponent<Story>();
    }

    ComicPanel Panel(string name, int milliSecondsBeforePlay, bool destroyPreviousFramesOnLoad = false)
    {
        ComicPanel panel = Make<tk2dSprite>(name, story).gameObject.AddComponent<ComicPanel>();
        panel.MilliSecondsBeforePlay = milliSecondsBeforePlay;
        panel.DestroyPreviousFramesOnLoad = destroyPreviousFramesOnLoad;
        return panel;
    }

    static float Alpha(ComicPanel panel) { return panel.GetComponent<tk2dSprite>().color.a; }

    [Fact]
    public void PanelsFadeInAfterTheirDelayAndNextAsksForTheMainMenu()
    {
        ComicPanel first = Panel("Story1", 0), second = Panel("Story2", 1000);

        // At 0.5 seconds the first panel (delay 0) is opaque and the second (1000 ms) is still
        // hidden; by 1.5 seconds both show.
        Host.Run(0.5f);
        Assert.Equal(1f, Alpha(first));
        Assert.Equal(0f, Alpha(second));
        Host.Run(1f);
        Assert.Equal(1f, Alpha(second));
        Assert.Empty(Host.Levels);

        Click(story.transform.Find("Next").gameObject);

        Assert.Equal(new[] { "MainMenu" }, Host.Levels);
    }

    [Fact]
    public void APanelMarkedToDestroyPreviousFramesRemovesTheEarlierOnesWhenItShows()
    {
        ComicPanel first = Panel("Story1", 0), second = Panel("Story2", 500), third = Panel("Story3", 1000, true);

        Host.Run(0.9f);
        Assert.False(first == null || second == null);
        Host.Run(0.2f);

        Assert.True(first == null && second == null);
        Assert.False(third == null);

        // The story played again after the main menu: only its own earlier panels go.
        Application.LoadLevel("MainMenu");
        Host.Frame();
        // Reassigning the field makes Panel parent the new panels to this new story.
        story = Make("Story");
        ComicPanel again = Panel("Story1", 0), last = Panel("Story3", 500, true);
        Host.Run(0.6f);
        Assert.True(again == null);
        Assert.False(last == null);
    }

    [Fact]
    public void OnlyTheStory5aPanelAsksForTheMainMenuFiveSecondsAfterItShows()
    {
        Panel("Story4", 0);
        Panel("Story5a", 1000);

        // Story5a shows at 1 second, so its request must arrive between 5.9 and 6.1 seconds.
        Host.Run(5.9f);
        Assert.Empty(Host.Levels);
        Host.Run(0.2f);

        Assert.Equal(new[] { "MainMenu" }, Host.Levels);
    }
}
