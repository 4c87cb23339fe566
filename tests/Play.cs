using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What a test does as a player: typed commands through the start, and a look at the units.</summary>
static class Play
{
    public static void Start(string scene, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        AndroidJavaClass.Calls.Clear();
        UnityEngine.Random.InitState(seed);
        Game.Start(scene);
    }

    /// <summary>Runs commands, one a line; fails on a refused one.</summary>
    public static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            string output = Game.Command(c);
            Assert.False(output.StartsWith("no ") || output.Contains("not on the screen"), c + ": " + output);
        }
    }

    public static Manager_UI管理器 Ui => Manager_UI管理器.GetManager;
    public static float Speed => Manager_游戏管理器.GetManager.游戏属性_游戏速度;

    public static List<Data_单位主属性> Units(string name = null) =>
        Engine.Objects.Select(o => o.GetComponent<Data_单位主属性>()).Where(u => u != null && (name == null || u.属性_名字 == name)).ToList();

    public static Data_单位主属性 Unit(string name) => Units(name).FirstOrDefault();

    public static Data_UI_卡牌 Carried(string name) =>
        Ui.UI_携带卡牌框.Children().Select(t => t.GetComponent<Data_UI_卡牌>()).First(c => c.属性_单位名字 == name);

    /// <summary>Clicks the middle of a lawn cell.</summary>
    public static void Cell(int column, int row) => Game.Click(Scenes.列X(column), Scenes.行Y(row));

    /// <summary>In the level: carries the cards, starts the battle, waits until they have cooled down.</summary>
    public static void Battle(params string[] cards)
    {
        foreach (string c in cards) Do("press 选卡 " + c);
        Do("press 开始战斗");
        Game.Wait(cards.Max(c => Carried(c).属性_冷却_上限));
    }
}
