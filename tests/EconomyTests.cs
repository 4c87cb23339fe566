/*
 * Checks the level's economy: falling sun and its collection, what planting costs and where it is
 * allowed, the terrain marker, the shovel, and a refused upgrade.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Sun and chlorophyll, planting, the shovel, the upgrade.
public class EconomyTests
{
    [Fact]
    public void FallingSunRestsAndIsCollectedUnderTheMouse()
    {
        Play.Start(Scenes.关卡);
        Play.Battle("豌豆射手");
        // While the game is paused no sun falls, even after a full interval.
        Play.Do("press 暂停");
        Game.Wait(Stats.天降阳光间隔 + 1);
        Assert.Empty(Play.Field<Data_阳光>());
        Play.Do("press 暂停");
        Game.Wait(Stats.天降阳光间隔 + 12);
        Data_阳光 sun = Play.Field<Data_阳光>().First();
        // Once the sun reaches the height it was given, it stays there.
        Assert.Equal(sun.位置_Y落点, sun.transform.position.y);
        int before = Play.Ui.属性_阳光;
        // Clicking the sun adds 25, switches it to its collected state, and refreshes the
        // counter's text.
        Game.Click(sun.transform.position.x, sun.transform.position.y);
        Assert.Equal(before + 25, Play.Ui.属性_阳光);
        Assert.Equal(Data_阳光.类型_阳光类型.收集, sun.属性_阳光类型);
        Assert.Equal(Play.Ui.属性_阳光.ToString(), Play.Ui.UI_阳光显示.text);
        Game.Wait(3);
        // Three seconds after collection the sun object is destroyed.
        Assert.True(sun == null);
    }

    [Fact]
    public void PlantingSpendsTheCostOnAnAllowedFreeCell()
    {
        Play.Start(Scenes.关卡);
        Play.Battle("豌豆射手", "向日葵");
        Play.Do("press 卡牌 豌豆射手");
        // Cell 5_1 is not allowed for this card, so nothing is planted and nothing is spent.
        Play.Cell(5, 1);
        Assert.Empty(Play.Units());
        Play.Cell(3, 2);
        Game.Wait(0.1f);
        Data_地图格子 cell = Play.Field<Data_地图格子>().First(c => c.name == "格子3_2");
        Assert.Equal(Play.Unit("豌豆射手"), cell.属性_存在单位.Single());
        // The sun spent is exactly the pea shooter's cost of 100.
        Assert.Equal(Stats.初始阳光 - 100, Play.Ui.属性_阳光);
        Assert.True(Play.Carried("豌豆射手").属性_冷却 < 0.5f);
        Play.Do("press 卡牌 向日葵");
        Assert.True(Play.Ui.卡牌_选中卡牌 == Play.Carried("向日葵"));
        // The cell is already occupied, so the sunflower is refused.
        Play.Cell(3, 2);
        Assert.Single(Play.Units());
        Play.Do("press 卡牌 豌豆射手");
        // Pressing the chosen card a second time clears the selection.
        Assert.True(Play.Ui.卡牌_选中卡牌 == null || Play.Ui.卡牌_选中卡牌.属性_单位名字 != "豌豆射手");
    }

    [Fact]
    public void TheMarkerShowsTheTerrainForTheChosenCard()
    {
        Play.Start(Scenes.沙盒);
        Play.Do("press 卡牌 向日葵");
        Game.Wait(0.1f);
        // Reads the name of the marker sprite on a cell, which changes with the card that is
        // chosen.
        string Mark(string cell) => Play.Field<Data_地图格子>().First(c => c.name == cell).UI_标记.sprite.name;
        Assert.Equal("UI_对话框_14", Mark("格子1_1"));
        Assert.Equal("UI_对话框_15", Mark("格子7_1"));
        Play.Do("press 卡牌 豌豆射手");
        Game.Wait(0.1f);
        Assert.Equal("UI_对话框_13", Mark("格子1_1"));
    }

    [Fact]
    public void ShovelRemovesThePlantAndIgnoresAnEmptyCell()
    {
        Play.Start(Scenes.沙盒);
        Play.Do("press 卡牌 豌豆射手");
        Play.Cell(2, 3);
        Play.Do("press 卡牌 豌豆射手", "press 卡牌 铲子");
        // The shovel ignores the empty cell at 4_3 and removes the plant at 2_3, leaving a shovel
        // object on the field.
        Play.Cell(4, 3);
        Assert.Single(Play.Units());
        Play.Cell(2, 3);
        Game.Wait(0.1f);
        Assert.Empty(Play.Units());
        Assert.True(Play.OnField("铲子"));
    }

    [Fact]
    public void TheUpgradeIsRefusedOnAPeaShooterOfLevelZero()
    {
        Play.Start(Scenes.沙盒);
        Play.Put("豌豆射手", 2, 3);
        Play.Do("press 卡牌 豌豆战士");
        Play.Cell(2, 3);
        Assert.Empty(Play.Units("豌豆战士"));
        // A pea shooter still at level 0 cannot be upgraded, so it stays where it is.
        Assert.Single(Play.Units("豌豆射手"));
    }
}
