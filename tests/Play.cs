using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What a test does as a player: typed commands through the start, and a look at the units.</summary>
static class Play
{
    /// <summary>The tests run as on a machine whose culture writes a decimal comma.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Culture() => CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");

    /// <summary>
    /// Clears saved prefs and recorded Android calls and seeds Unity's random generator, so a given
    /// seed replays the same run.
    /// </summary>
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
            // A command counts as refused by its output text alone.
            Assert.False(output.StartsWith("no ") || output.Contains("not on the screen"), c + ": " + output);
        }
    }

    public static Manager_UI管理器 Ui => Manager_UI管理器.GetManager;
    public static float Speed => Manager_游戏管理器.GetManager.游戏属性_游戏速度;

    public static List<Data_单位主属性> Units(string name = null) => Field<Data_单位主属性>().Where(u => name == null || u.属性_名字 == name).ToList();

    public static Data_单位主属性 Unit(string name) => Units(name).FirstOrDefault();

    public static List<T> Field<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    /// <summary>
    /// Unity names an instantiated copy with a "(Clone)" suffix, so only spawned objects match.
    /// </summary>
    public static bool OnField(string name) => Engine.Objects.Any(o => o.name == name + "(Clone)");

    /// <summary>Runs the game in steps for at most that long, calling done after each step, until it returns true.</summary>
    public static bool Until(float seconds, Func<bool> done, float step = 0.1f)
    {
        // done is checked only after a step, so even an already true condition costs one step;
        // float accumulation may add a step, e.g. 10 or 11 steps for 1 s at 0.1.
        for (float t = 0; t < seconds; t += step)
        {
            Game.Wait(step);
            if (done()) return true;
        }
        return false;
    }

    /// <summary>Sandbox: presses a card once it has cooled down, with a zombie on side 2 facing left and a plant on side 1
    /// facing right, types the values ("生命值 3000"), clicks its cell; returns the unit placed.</summary>
    public static Data_单位主属性 Put(string card, int col, int row, params string[] values) =>
        Put(card, col, row, Scenes.僵尸.Contains(card) ? 2 : 1, Scenes.僵尸.Contains(card), values);

    public static Data_单位主属性 Put(string card, int col, int row, int side, bool left, params string[] values)
    {
        // Side and facing must be set before the card is pressed.
        Do($"set 阵营{side} 1", left ? "set 方向左 1" : "set 方向右 1");
        Data_UI_卡牌 c = Field<Data_UI_卡牌>().First(x => x.属性_战斗卡牌框 && x.属性_单位名字 == card);
        while (c.属性_冷却 < c.属性_冷却_上限) Game.Wait(0.1f);
        Do("press 卡牌 " + card);
        Do(values.Select(v => "set " + v).ToArray());
        // The units from before the click let the new one be found; Single fails if the click
        // placed none or several.
        var before = Units(card);
        Cell(col, row);
        Do("press 卡牌 " + card);
        return Units(card).Except(before).Single();
    }

    public static Data_UI_卡牌 Carried(string name) =>
        Ui.UI_携带卡牌框.Children().Select(t => t.GetComponent<Data_UI_卡牌>()).First(c => c.属性_单位名字 == name);

    /// <summary>Clicks the middle of a lawn cell.</summary>
    public static void Cell(int column, int row) => Game.Click(Scenes.列X(column), Scenes.行Y(row));

    /// <summary>In the level: carries the cards, starts the battle, waits until they have cooled down.</summary>
    public static void Battle(params string[] cards)
    {
        foreach (string c in cards) Do("press 选卡 " + c);
        Do("press 开始战斗");
        // Waits for the longest cooldown among the carried cards.
        Game.Wait(cards.Max(c => Carried(c).属性_冷却_上限));
    }
}
