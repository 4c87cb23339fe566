/*
 * Plays the skill, equipment and passive cards in the sandbox or the level, checking damage,
 * stuns, buffs, cooldowns and the objects each card leaves behind.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6 jobs 7-9: the skills, the equipment and the passives, played with the sandbox's and the level's cards.
public class CardTests
{
    /// <summary>Sandbox: a card of side 1 played on the cells in turn.</summary>
    static void Plant(string name, params (int col, int row)[] cells)
    {
        // Each planted card belongs to side 1 and faces right, whatever the sandbox held before.
        Play.Do("set 阵营1 1", "set 方向右 1", "press 卡牌 " + name);
        foreach (var (col, row) in cells) Play.Cell(col, row);
        // Pressing the chosen card again drops the selection, so the next Plant or Do starts with
        // no card in hand.
        Play.Do("press 卡牌 " + name);
    }

    [Fact]
    public void RakeHitsAndStunsTheEnemyOverItThenGoes()
    {
        Play.Start(Scenes.沙盒);
        Data_单位主属性 near = Play.Put("普通僵尸", 8, 3), far = Play.Put("普通僵尸", 5, 3);
        Plant("钉耙", (8, 3));
        Game.Wait(0.5f);
        // The rake takes 100 from the zombie under it (270 to 170), while the one three columns
        // away keeps its full 270.
        Assert.Equal(170f, near.抗性_生命值);
        Assert.True(near.状态_晕厥 > 3.8f);
        Assert.Equal(270f, far.抗性_生命值);
        Assert.True(Play.Carried("水壶").属性_冷却 < 1); // a tool card restarts every carried tool card
        Game.Wait(0.5f);
        // The rake is gone within a second of landing.
        Assert.Empty(Play.Field<AI_钉耙>());
        Game.Wait(2.5f);
        Assert.True(near.状态_晕厥 > 0);
    }

    [Fact]
    public void WateringCanHealsAndDoublesGrowthOfAnAllyWithItsEffect()
    {
        Play.Start(Scenes.沙盒);
        Data_单位主属性 pea = Play.Put("豌豆射手", 1, 3);
        pea.抗性_生命值 = 100; // a plant hurt earlier
        Play.Do("press 卡牌 水壶");
        // Column 3 holds no ally, so the can is refused and the 99999 chlorophyll stays untouched.
        Play.Cell(3, 3); // no ally there: refused
        Assert.Equal(99999, Play.Ui.属性_叶绿素);
        Play.Cell(1, 3);
        Game.Wait(0.6f);
        // The effect lasts about 30 seconds and doubles the growth rate.
        Assert.True(pea.状态_水壶 > 29);
        Assert.Equal(2f, pea.状态_成长速度);
        Buff_水壶效果 fx = Play.Field<Buff_水壶效果>().Single();
        Assert.True(fx.transform.GetChild(0).gameObject.activeSelf);
        Game.Wait(2);
        // Two seconds of the effect heal the plant from 100 to at least 130.
        Assert.True(pea.抗性_生命值 >= 130);
        Assert.Equal(pea.transform.position, fx.transform.position);
    }

    [Fact]
    public void BlossomBarrageFiresOnePlusNearbyFlowersBoltsAtTheStrongestEnemy()
    {
        Play.Start(Scenes.沙盒);
        Plant("豌豆射手", (2, 3), (2, 4));
        // Two pea shooters stand next to the cell, so the barrage counts two flowers.
        Plant("插花", (2, 3), (2, 4)); // the pea shooters count as flowers
        Data_单位主属性 weak = Play.Put("普通僵尸", 5, 2), strong = Play.Put("路障僵尸", 4, 2);
        Plant("繁花轰击", (3, 3));
        var bolts = new HashSet<BAI_繁花轰击子弹>();
        // Bolts are collected frame by frame because each leaves the field once it hits; 175
        // frames is enough for all of them to appear.
        for (int i = 0; i < 175; i++) { Engine.Frame(); bolts.UnionWith(Play.Field<BAI_繁花轰击子弹>()); }
        // One bolt plus one for each of the two nearby flowers makes 3, and all of them go to the
        // cone-head zombie, which carries armour.
        Assert.Equal(3, bolts.Count);
        Assert.True(strong.抗性_防具_生命值 < strong.抗性_防具_生命值上限);
        Assert.Equal(270f, weak.抗性_生命值);
        Assert.Empty(Play.Field<AI_繁花轰击>());
    }

    [Fact]
    public void FreezerAdds15SecondsToTheLastUsedCardOnlyWhileItCools()
    {
        Play.Start(Scenes.沙盒);
        Plant("豌豆射手", (1, 3));
        Game.Wait(8); // the pea card has cooled down
        Play.Do("press 卡牌 冰柜");
        // With no card cooling, the freezer is refused and keeps its full 30-second cooldown.
        Assert.Equal(30f, Play.Carried("冰柜").属性_冷却); // refused, nothing spent
        Plant("繁花轰击", (5, 3));
        Game.Wait(1);
        Play.Do("press 卡牌 冰柜");
        // The barrage's remaining cooldown, around 1 second, gains 15, which puts it between 16
        // and 16.1.
        Assert.InRange(Play.Carried("繁花轰击").属性_冷却, 16, 16.1f);
        Assert.True(Play.Carried("冰柜").属性_冷却 < 0.1f);
    }

    [Fact]
    public void EquipmentSetsItsFlagFollowsItsUnitAndAnotherReplacesIt()
    {
        Play.Start(Scenes.沙盒);
        Data_单位主属性 pea = Play.Put("豌豆射手", 1, 3);
        // The first click falls on an empty cell and is refused; the second lands on the pea
        // shooter.
        Plant("绿叶印记", (2, 3), (1, 3)); // the empty cell refuses
        Game.Wait(0.1f);
        Assert.True(pea.装备_绿叶印记);
        Assert.Equal(1.1f, pea.状态_修正_攻击伤害, 3);
        Assert.Equal(10f, pea.状态_护甲);
        Assert.Equal(pea.transform.position, Play.Field<Data_装备主属性>().Single().transform.position);
        // A second piece of equipment on the same plant replaces the first: its flag goes off, the
        // armour goes from 10 to 20, and only one equipment object is left.
        Plant("坚果壳", (1, 3));
        Game.Wait(0.1f);
        Assert.False(pea.装备_绿叶印记);
        Assert.True(pea.装备_坚果壳);
        Assert.Equal(20f, pea.状态_护甲);
        Assert.Equal("坚果壳", Play.Field<Data_装备主属性>().Single().属性_名字);
    }

    [Fact]
    public void GreenBeltBuffsSixLeafPlantsOfAKindInAColumn()
    {
        Play.Start(Scenes.关卡);
        Play.Battle("豌豆射手", "绿化带");
        Play.Ui.属性_阳光 = 1000; // sun a long game would have collected
        for (int row = 1; row <= 6; row++)
        {
            Play.Do("press 卡牌 豌豆射手");
            Play.Cell(1, row);
            Game.Wait(7.5f);
            // The buff waits for the sixth pea shooter in column 1, then covers all six at once.
            Assert.Equal(row < 6 ? 0 : 6, Play.Units("豌豆射手").Count(u => u.状态_Buff_绿化带 > 0));
        }
        List<Data_单位主属性> peas = Play.Units("豌豆射手");
        Assert.All(peas, u => Assert.True(u.状态_修正_攻击伤害 >= 1.2f));
        Assert.Equal(6, Play.Field<Buff_绿化带效果>().Count(b => b.transform.GetChild(0).gameObject.activeSelf));
        // The buff is renewed every second, so after five more seconds each timer is still above
        // 1.5.
        Game.Wait(5); // renewed each second
        Assert.True(peas.All(u => u.状态_Buff_绿化带 > 1.5f));
    }

    [Fact]
    public void PromotionMakesPeaShootersGainExperience13TimesAsFast()
    {
        Play.Start(Scenes.关卡);
        Play.Battle("豌豆射手", "晋升");
        Play.Do("press 卡牌 豌豆射手");
        Play.Cell(1, 3);
        Game.Wait(0.1f);
        // A pea shooter planted with the passive gains 1.3 times the experience of its prefab.
        Assert.Equal(1.3f * Prefabs.Get("豌豆射手").GetComponent<Data_单位主属性>().经验_经验获取, Play.Unit("豌豆射手").经验_经验获取, 3);
    }
}
