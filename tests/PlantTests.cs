/*
 * Tests each plant in the sandbox by putting units on cells, waiting game time, and reading
 * health, status timers, animation names and armature slots; the last two tests cover rules every
 * plant shares and the rising animation when a plant is planted on the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each plant's job (issue 7), played in the sandbox: cards pressed, cells clicked, time waited.
public class PlantTests
{
    [Fact]
    public void PeaShooterLevelsUpFromItsHitsWithBadgeAndEffect()
    {
        Play.Start(Scenes.沙盒, 1);
        // Starting at 290, the coming hits carry the shooter to the 300 checked below, where it
        // reaches level 1.
        Data_单位主属性 pea = Play.Put("豌豆射手", 1, 3, "经验值 290");
        Play.Put("普通僵尸", 6, 3);
        Assert.True(Play.Until(10, () => pea.经验_等级 == 1));
        Assert.Equal(300f, pea.经验_经验值);
        SpriteRenderer badge = pea.GetComponent<AI_豌豆射手>().Data_等级;
        Assert.True(badge.gameObject.activeSelf);
        Assert.Equal("等级_1", badge.sprite.name);
        Assert.True(Play.OnField("升级效果"));
        Game.Wait(0.6f);
        // The level-up effect plays for half a second and then leaves the field.
        Assert.False(Play.OnField("升级效果"));                            // it plays its half second and goes
    }

    [Fact]
    public void PeaWarriorKeepsTheShootersExperienceAndFiresTheBigPeaAtLevelFour()
    {
        Play.Start(Scenes.沙盒, 2);
        Play.Put("豌豆射手", 1, 3, "经验值 1500");
        // A warrior placed on the shooter replaces it and keeps its 1500 experience, which is
        // level 4.
        Data_单位主属性 warrior = Play.Put("豌豆战士", 1, 3);
        Assert.Equal("豌豆战士", warrior.属性_名字);
        Assert.DoesNotContain(Play.Units(), u => u.属性_名字 == "豌豆射手");
        Game.Wait(0.1f);
        Assert.Equal(4f, warrior.经验_等级);
        Play.Put("铁桶僵尸", 6, 3);
        Assert.True(Play.Until(5, () => Play.OnField("大豌豆")));
        // At level 4 the warrior fires big peas and no small ones.
        Assert.False(Play.OnField("豌豆"));
    }

    [Fact]
    public void CabbageLobsAtTheZombieInItsRowAndMayStunIt()
    {
        Play.Start(Scenes.沙盒, 3);
        Play.Put("卷心菜投手", 1, 3);
        Data_单位主属性 zombie = Play.Put("普通僵尸", 6, 3), other = Play.Put("普通僵尸", 6, 2);
        Assert.True(Play.Until(20, () => zombie.状态_晕厥 > 0));
        Assert.True(zombie.抗性_生命值 < 270);
        // A stunned zombie plays yj0.
        Assert.True(Play.Until(1, () => zombie.Data_Arm.animation.lastAnimationName == "yj0"));
        // Only the zombie in the cabbage's own row is targeted.
        Assert.Equal(270f, other.抗性_生命值);
    }

    [Fact]
    public void MelonHitsItsTargetAndSplashesTheRowsBeside()
    {
        Play.Start(Scenes.沙盒, 4);
        Play.Put("西瓜投手", 1, 3);
        Data_单位主属性 target = Play.Put("普通僵尸", 6, 3), behind = Play.Put("普通僵尸", 7, 3),
            beside = Play.Put("普通僵尸", 6, 2), far = Play.Put("普通僵尸", 6, 1);
        Assert.True(Play.Until(10, () => target.抗性_生命值 < 270));
        Game.Wait(0.1f);
        // The target takes 80; the zombie behind it and the one in the row beside take 32, which
        // is 40% of that, and the row two away takes nothing.
        Assert.Equal(270 - 80f, target.抗性_生命值);
        Assert.Equal(270 - 32f, behind.抗性_生命值);
        Assert.Equal(270 - 32f, beside.抗性_生命值);
        Assert.Equal(270f, far.抗性_生命值);
    }

    [Fact]
    public void BambooShellsTheMostArmouredZombieAndSometimesIdlesOtherwise()
    {
        Play.Start(Scenes.沙盒, 5);
        Data_单位主属性 bamboo = Play.Put("竹笋炮手", 1, 3);
        // With no target in sight, the bamboo sometimes plays its idle stand_r0.
        Assert.True(Play.Until(40, () => bamboo.Data_Arm.animation.lastAnimationName == "stand_r0"));
        Data_单位主属性 front = Play.Put("普通僵尸", 5, 3), bucket = Play.Put("铁桶僵尸", 8, 3);
        Assert.True(Play.Until(10, () => bucket.抗性_防具_生命值 < 1100));
        // The shells pass over the closer zombie, which has no armour, and hit the bucket zombie
        // behind it.
        Assert.Equal(270f, front.抗性_生命值);
    }

    [Fact]
    public void SunflowerMakesSunAndHeadButtsTheZombieInFront()
    {
        Play.Start(Scenes.沙盒, 6);
        Manager_UI管理器 ui = Manager_UI管理器.GetManager;
        Play.Put("向日葵", 3, 3);
        int sun = ui.属性_阳光;
        Game.Wait(18);
        // 18 seconds produce exactly one sun worth 25.
        Assert.Equal(sun + 25, ui.属性_阳光);
        Data_单位主属性 zombie = Play.Put("普通僵尸", 4, 3);
        // A head-butt takes exactly 10 off the zombie right in front (270 to 260).
        Assert.True(Play.Until(6, () => zombie.抗性_生命值 == 260));
    }

    [Fact]
    public void PotatoMineArmsThenBlowsUpWithAStunInTheRowsBeside()
    {
        Play.Start(Scenes.沙盒, 7);
        Data_单位主属性 mine = Play.Put("土豆地雷", 2, 3);
        Game.Wait(16);
        // After 16 seconds the mine has come out of the ground and plays stand0.
        Assert.True(mine.GetComponent<AI_土豆地雷>().状态_出土状态);
        Assert.Equal("stand0", mine.Data_Arm.animation.lastAnimationName);
        Data_单位主属性 eater = Play.Put("普通僵尸", 3, 3), beside = Play.Put("铁桶僵尸", 3, 2), far = Play.Put("普通僵尸", 3, 1);
        Assert.True(Play.Until(20, () => mine == null));
        Assert.True(eater.抗性_生命值 <= 0);
        // The blast reaches the row beside: the bucket there loses armour and is stunned for more
        // than 3 seconds, while the row two away is untouched.
        Assert.True(beside.抗性_防具_生命值 < 1100 && beside.状态_晕厥 > 3);
        Assert.Equal(270f, far.抗性_生命值);
        Assert.True(Play.OnField("土豆地雷爆炸"));
    }

    [Fact]
    public void TwinFlowerLosesItsRightFlowerFirstThenDies()
    {
        Play.Start(Scenes.沙盒, 8);
        Data_单位主属性 twin = Play.Put("双生花", 2, 3, "生命值 100");
        Play.Put("普通僵尸", 3, 3);
        Assert.True(Play.Until(15, () => twin.标签_计数 == 1));
        // At 100 health, losing the right flower leaves 1 health, sets the counter to 1, and hides
        // the right flower's head slot.
        Assert.Equal(1f, twin.抗性_生命值);
        Assert.Equal(-1, twin.Data_Arm.armature.GetSlot("右花头部").displayIndex);
        Assert.True(Play.Until(5, () => twin == null || twin.动画_当前动画 == "death"));
        Assert.True(Play.Until(2, () => twin == null));
    }

    [Fact]
    public void WallNutOnlyTakesHitsAndCracksAtThirds()
    {
        Play.Start(Scenes.沙盒, 9);
        Data_单位主属性 nut = Play.Put("坚果墙", 2, 3, "生命值 150");
        Data_单位主属性 zombie = Play.Put("普通僵尸", 3, 3);
        int Body() => nut.Data_Arm.armature.GetSlot("身体").displayIndex;
        Assert.True(Play.Until(25, () => Body() == 1));
        // With 150 health, the first crack shows between 99 and 49.5, roughly the two-thirds mark;
        // the second comes near one third.
        Assert.True(nut.抗性_生命值 <= 99 && nut.抗性_生命值 > 49.5f);
        Assert.True(Play.Until(25, () => Body() == 2));
        Assert.Equal(2, nut.Data_Arm.armature.GetSlot("嘴").displayIndex);
        // The wall-nut never hits back.
        Assert.Equal(270f, zombie.抗性_生命值);
    }

    [Fact]
    public void SwordBambooStabsParriesAndCastsItsSpellWhenClickedLit()
    {
        Play.Start(Scenes.沙盒, 10);
        Data_单位主属性 sword = Play.Put("剑竹", 2, 3);
        Data_单位主属性 zombie = Play.Put("铁桶僵尸", 4, 3);
        var ai = sword.GetComponent<AI_剑竹>();
        Vector2 at = new Vector2(Scenes.列X(2), Scenes.行Y(3));
        // Clicking before the glow is lit does not cast the spell.
        Game.Click(at.x, at.y);                      // not lit yet: nothing
        Assert.NotEqual("spell", sword.动画_当前动画);
        Assert.True(Play.Until(12, () => Play.OnField("格挡火花")));
        // A parry pushes the zombie back more than 2.5 and costs the sword none of its 600 health.
        Assert.True(zombie.移动_击退 > 2.5f);        // pushed back harder than a stab does
        Assert.Equal(600f, sword.抗性_生命值);
        Assert.True(zombie.抗性_防具_生命值 < 1100);
        // Waits until the skill is fully charged and the zombie is within 1.5 of the sword's
        // column, so the spell can reach it.
        Assert.True(Play.Until(10, () => ai.技能_间隔 >= ai.技能_间隔上限 && Mathf.Abs(zombie.transform.position.x - at.x) < 1.5f));
        Assert.Equal(0, sword.Data_Arm.armature.GetSlot("光芒").displayIndex);
        float armour = zombie.抗性_防具_生命值;
        Game.Click(at.x, at.y);
        Assert.Equal("spell", sword.动画_当前动画);
        Game.Wait(1.2f);
        // The spell strips at least 110 armour within 1.2 seconds.
        Assert.True(armour - zombie.抗性_防具_生命值 >= 110);
    }

    [Fact]
    public void BlossomGuardKeepsPetalsGainsFromFlowersAndBlastsBackWithItsShield()
    {
        Play.Start(Scenes.沙盒, 11);
        Data_单位主属性 guard = Play.Put("繁花守卫", 2, 3);
        Play.Put("向日葵", 3, 3);
        Play.Put("双生花", 2, 2);
        Game.Wait(16);
        Assert.Equal(8, Engine.Objects.Count(o => o.name == "繁花守卫子弹(Clone)"));
        // With the sunflower and the twin flower beside it, the guard keeps 8 petals and a buff of
        // 3.
        Assert.Equal(3f, guard.状态_Buff_繁花守卫);
        Data_单位主属性 bucket = Play.Put("铁桶僵尸", 4, 2), zombie = Play.Put("普通僵尸", 9, 3);
        Assert.True(Play.Until(5, () => bucket.抗性_防具_生命值 < 1100));
        // Each hit removes 20 × 1.3 − 10 = 16 armour, so the total lost is a multiple of 16.
        Assert.Equal(0f, (1100 - bucket.抗性_防具_生命值) % (20 * 1.3f - 10), 3);
        // The zombie far off in row 3 is never hit.
        Assert.Equal(270f, zombie.抗性_生命值);
        Data_单位主属性 eater = Play.Put("普通僵尸", 3, 3);
        Assert.True(Play.Until(10, () => guard.动画_当前动画 == "spell"));
        // A zombie eating the guard sets off the shield spell, which keeps the guard at its full
        // 400 and pushes the eater more than 0.3 to the right.
        Assert.Equal(400f, guard.抗性_生命值);
        float x = eater.transform.position.x;
        Game.Wait(0.5f);
        Assert.True(eater.transform.position.x > x + 0.3f);
    }

    [Fact]
    public void BoxingCabbagePunchesEitherSideFasterInACrowdAndUppercutsTheWeak()
    {
        Play.Start(Scenes.沙盒, 12);
        Data_单位主属性 cabbage = Play.Put("拳击白菜", 3, 3);
        Data_单位主属性 behind = Play.Put("普通僵尸", 2, 3, 2, false, "生命值 110");
        Play.Put("普通僵尸", 4, 3);
        float buff = 0;
        // The largest crowd buff seen is kept while waiting for the punch, since the buff can drop
        // back to 0 before the spell shows.
        Assert.True(Play.Until(10, () => (buff = Math.Max(buff, cabbage.状态_Buff_拳击白菜)) > 0 && cabbage.动画_当前动画 == "spell"));
        Assert.Equal(1f, buff);
        // The weak zombie behind the cabbage, with only 110 health, is killed by the uppercut and
        // thrown back past column 2.
        Assert.True(behind.抗性_生命值 <= 0);
        Game.Wait(0.5f);
        Assert.True(behind.transform.position.x < Scenes.列X(2));         // the uppercut throws it back, away from the cabbage
    }

    [Fact]
    public void SaplingGrowsTwiceThenDropsChlorophyll()
    {
        Play.Start(Scenes.沙盒, 13);
        Manager_UI管理器 ui = Manager_UI管理器.GetManager;
        Data_单位主属性 tree = Play.Put("树苗", 3, 3);
        int Slot(string s) => tree.Data_Arm.armature.GetSlot(s).displayIndex;
        Assert.Equal(-1, Slot("树枝2"));
        int leaf = ui.属性_叶绿素;
        Game.Wait(17);
        // About every 17 seconds the sapling grows a stage: branch first, then crown, and only
        // after that does it drop 25 chlorophyll.
        Assert.Equal((0, -1), (Slot("树枝2"), Slot("树冠")));
        Game.Wait(17);
        Assert.Equal(0, Slot("树冠"));
        Assert.Equal(leaf, ui.属性_叶绿素);
        Assert.True(Play.Until(17, () => ui.属性_叶绿素 == leaf + 25));
    }

    /// <summary>The rules every plant shares: a hard blow flinches it, a stun shows yj, HP 0 plays death and removes it.</summary>
    [Fact]
    public void EveryPlantFlinchesIsStunnedAndDies()
    {
        Play.Start(Scenes.沙盒, 14);
        // The prefab list holds 13 side-1 plants.
        string[] plants = Prefabs.All.Values.Select(p => p.GetComponent<Data_单位主属性>()).Where(d => d != null && d.判断_阵营 == 1).Select(d => d.属性_名字).ToArray();
        Assert.Equal(13, plants.Length);
        // The warrior has to stand on a pea shooter with 300 experience.
        Play.Put("豌豆射手", 4, 1, "经验值 300");
        Data_单位主属性 warrior = Play.Put("豌豆战士", 4, 1);
        // The other 12 are laid out five rows to a column: index i goes to column 1 + i / 5 and
        // row 1 + i % 5, so i = 7 lands on column 2, row 3.
        var placed = plants.Where(p => p != "豌豆战士").Select((p, i) => Play.Put(p, 1 + i / 5, 1 + i % 5)).Append(warrior).ToList();
        string[] noFlinch = { "土豆地雷", "剑竹" }, noStun = { "土豆地雷", "剑竹", "双生花" };
        foreach (Data_单位主属性 u in placed)
            输出.输出_伤害(u.gameObject, null, 0, 1000, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 0, 0);
        Game.Wait(0.05f);
        // Every plant flinches except the two listed; for the stun, the twin flower is left out as
        // well.
        foreach (Data_单位主属性 u in placed.Where(u => !noFlinch.Contains(u.属性_名字)))
            Assert.True(u.Data_Arm.animation.lastAnimationName.StartsWith("bhit"), u.属性_名字);
        Game.Wait(1);
        foreach (Data_单位主属性 u in placed) 输出.输出_状态(u, "晕厥", 2);
        Game.Wait(0.05f);
        foreach (Data_单位主属性 u in placed.Where(u => !noStun.Contains(u.属性_名字)))
            Assert.True(u.Data_Arm.animation.lastAnimationName == "yj0", u.属性_名字);
        Game.Wait(2.5f);
        foreach (Data_单位主属性 u in placed.Where(u => !noStun.Contains(u.属性_名字)))
            Assert.False(u.Data_Arm.animation.lastAnimationName == "yj0", u.属性_名字);
        // Health is set to 0 twice, because a unit such as the twin flower can outlive the first
        // time by shedding a part.
        for (int kill = 0; kill < 2; kill++)
        {
            foreach (Data_单位主属性 u in placed.Where(u => u != null)) u.抗性_生命值 = 0;
            Game.Wait(0.05f);
        }
        foreach (Data_单位主属性 u in placed.Where(u => u != null))
            Assert.True(u.Data_Arm.animation.lastAnimationName.StartsWith("death"), u.属性_名字);
        Game.Wait(1.5f);
        // Every plant is gone 1.5 seconds after its death animation starts.
        Assert.All(placed, u => Assert.True(u == null));
    }

    [Fact]
    public void APlantPlantedOnTheLevelRisesFirst()
    {
        Play.Start(Scenes.关卡);
        Play.Do("press 选卡 向日葵", "press 开始战斗");
        Game.Wait(8);
        Play.Do("press 卡牌 向日葵");
        Game.Click(Scenes.列X(2), Scenes.行Y(3));
        Game.Wait(0.02f);
        Data_单位主属性 flower = Play.Units().Single();
        // A plant placed on the level first plays its redy0 rise, then stand0 within 2 seconds.
        Assert.Equal("redy0", flower.Data_Arm.animation.lastAnimationName);
        Assert.True(Play.Until(2, () => flower.Data_Arm.animation.lastAnimationName == "stand0"));
    }
}
