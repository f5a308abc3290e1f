// The host's part for the main menu, and no more: it builds the menu's objects, runs frames
// through the Unity stand-in's player loop, clicks Play Game with the stand-in's mouse and prints
// the level the game asked for. It draws nothing.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Host.Reset();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);

        var menu = new GameObject("MainMenu");
        string[] buttons = { "PlayGame", "MoreGames", "Rate", "QuitGame", "Twitter", "DisableAds" };
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = new GameObject(buttons[i]);
            button.transform.parent = menu.transform;
            button.transform.position = new Vector3(0f, 3f - 1.2f * i, 0f);
            button.layer = LayerMask.NameToLayer("UI");
            button.AddComponent<BoxCollider>();
            button.AddComponent<UIButton>();
        }
        menu.AddComponent<mainmenu>();

        Host.Frame();
        Host.Click(Camera.main.WorldToScreenPoint(menu.transform.Find("PlayGame").position));

        Console.WriteLine("Play Game asked for level: " + string.Join(", ", Host.Levels));
    }
}
