using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A fresh game for one test (own data folder, the scene built and started, a fixed seed), and the steps the tests share.
public static class World
{
    public static Scene New()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Scene s = Restart();
        RandomManager.getInstance().InitSeet(1);
        return s;
    }

    // A second start of the game on the same GAME_DATA_PATH.
    public static Scene Restart()
    {
        Host.Reset();
        Scene s = new Scene();
        Host.Run(0);
        return s;
    }

    // Menu -> hero 1 -> the village; the hero picker seeds from the clock, so the run is pinned after it.
    public static Scene Village(int seed = 1)
    {
        Scene s = New();
        s.Click("MenuBtnManager/Menu_StartGameBtn");
        s.Click("ChooseHeroBtnManager/ChooseHero_Sure");
        RandomManager.getInstance().InitSeet(seed);
        return s;
    }

    // -> the first floor; its save seeds from the clock too.
    public static Scene Floor(int seed = 1)
    {
        Scene s = Village(seed);
        s.Click("XinShouBtnManager/XinShou_chuangdangjianghu_Btn");
        s.Wait(1);
        RandomManager.getInstance().InitSeet(seed);
        return s;
    }

    // Clicks the nearest tile of that kind on the map as the user sees it ('C' city, '?' chance, 'm' monster, 'B' boss),
    // walks there and lets its event open.
    public static Item WalkTo(Scene s, char kind)
    {
        MoveManager m = MoveManager.getInstance();
        var tile = s.Map().Split('\n').Where(l => l.StartsWith("y "))
            .SelectMany(l => l.Substring(5).Select((c, x) => new { c, x, y = l[2] - '0' })).Where(t => t.c == kind)
            .OrderBy(t => Math.Abs(t.x - m.Gethero_X()) + Math.Abs(t.y - m.Gethero_Y())).First();
        s.Mouse(s.Tile(tile.x, tile.y));
        for (int i = 0; i < 60 && (m.Gethero_X() != tile.x || m.Gethero_Y() != tile.y); i++) s.Wait(0.5f);
        s.Wait(2);
        return m.GetObjs(tile.x, tile.y);
    }

    public static string Text(Scene s, string path) { return s.Find(path).GetComponent<UILabel>().text; }

    // A click on a name button, the name typed into its popup, then Sure.
    public static void Name(Scene s, string button, string name)
    {
        s.Click(button);
        s.Wait(0.5f);
        s.Type("UIRoot/UIPopupChangeNamePanel(Clone)/label", name);
        s.Click("UIRoot/UIPopupChangeNamePanel(Clone)/SureBtn");
        s.Wait(0.5f);
    }

    // The fight's hand, its cards, and the energy label.
    public static Transform Hand { get { return CardManager.getInstance().HandGrid.transform; } }
    public static SmallCardItem[] Cards { get { return Enumerable.Range(0, Hand.childCount).Select(i => Hand.GetChild(i).GetComponent<SmallCardItem>()).ToArray(); } }
    public static string Energy { get { return CardManager.getInstance().EnergyLabel.text; } }

    // A click on a hand card.
    public static void Play(Scene s, Component card)
    {
        s.Click(s.PathOf(card.gameObject));
        s.Wait(0.6f);
    }
}
