using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each plant's job (issue 7), played in the sandbox: cards pressed, cells clicked, time waited.
public class PlantTests
{
    static IEnumerable<Data_单位主属性> Units() => Engine.Objects.Select(o => o.GetComponent<Data_单位主属性>()).Where(u => u != null);

    static void Do(params string[] lines) { foreach (string l in lines) Game.Command(l); }

    /// <summary>Plays a card on a cell (side 2 faces left unless told) and returns the unit it made.</summary>
    static Data_单位主属性 Put(string card, int col, int row, int side = 1, string field = null, bool right = false)
    {
        var before = Units().ToList();
        Do($"press 卡牌 {card}", $"set 阵营{side} 1", side == 1 || right ? "set 方向右 1" : "set 方向左 1");
        if (field != null) Do(field);
        Game.Click(Scenes.列X(col), Scenes.行Y(row));
        Do($"press 卡牌 {card}");
        return Units().Except(before).Single();
    }

    static bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) Game.Wait(0.1f);
        return done();
    }

    static void Sandbox(int seed)
    {
        UnityEngine.Random.InitState(seed);
        Game.Start(Scenes.沙盒);
    }

    static bool OnField(string name) => Engine.Objects.Any(o => o.name == name + "(Clone)");

    [Fact]
    public void PeaShooterLevelsUpFromItsHitsWithBadgeAndEffect()
    {
        Sandbox(1);
        Data_单位主属性 pea = Put("豌豆射手", 1, 3, field: "set 经验值 290");
        Put("普通僵尸", 6, 3, 2);
        Assert.True(Until(() => pea.经验_等级 == 1, 10));
        Assert.Equal(300f, pea.经验_经验值);
        SpriteRenderer badge = pea.GetComponent<AI_豌豆射手>().Data_等级;
        Assert.True(badge.gameObject.activeSelf);
        Assert.Equal("等级_1", badge.sprite.name);
        Assert.True(OnField("升级效果"));
    }

    [Fact]
    public void PeaWarriorKeepsTheShootersExperienceAndFiresTheBigPeaAtLevelFour()
    {
        Sandbox(2);
        Put("豌豆射手", 1, 3, field: "set 经验值 1500");
        Data_单位主属性 warrior = Put("豌豆战士", 1, 3);
        Assert.Equal("豌豆战士", warrior.属性_名字);
        Assert.DoesNotContain(Units(), u => u.属性_名字 == "豌豆射手");
        Game.Wait(0.1f);
        Assert.Equal(4f, warrior.经验_等级);
        Put("铁桶僵尸", 6, 3, 2);
        Assert.True(Until(() => OnField("大豌豆"), 5));
        Assert.False(OnField("豌豆"));
    }

    [Fact]
    public void CabbageLobsAtTheZombieInItsRowAndMayStunIt()
    {
        Sandbox(3);
        Put("卷心菜投手", 1, 3);
        Data_单位主属性 zombie = Put("普通僵尸", 6, 3, 2), other = Put("普通僵尸", 6, 2, 2);
        Assert.True(Until(() => zombie.状态_晕厥 > 0, 20));
        Assert.True(zombie.抗性_生命值 < 270);
        Assert.True(Until(() => zombie.Data_Arm.animation.lastAnimationName == "yj0", 1));
        Assert.Equal(270f, other.抗性_生命值);
    }

    [Fact]
    public void MelonHitsItsTargetAndSplashesTheRowsBeside()
    {
        Sandbox(4);
        Put("西瓜投手", 1, 3);
        Data_单位主属性 target = Put("普通僵尸", 6, 3, 2), behind = Put("普通僵尸", 7, 3, 2),
            beside = Put("普通僵尸", 6, 2, 2), far = Put("普通僵尸", 6, 1, 2);
        Assert.True(Until(() => target.抗性_生命值 < 270, 10));
        Game.Wait(0.1f);
        Assert.Equal(270 - 80f, target.抗性_生命值);
        Assert.Equal(270 - 32f, behind.抗性_生命值);
        Assert.Equal(270 - 32f, beside.抗性_生命值);
        Assert.Equal(270f, far.抗性_生命值);
    }

    [Fact]
    public void BambooShellsTheMostArmouredZombieAndSometimesIdlesOtherwise()
    {
        Sandbox(5);
        Data_单位主属性 bamboo = Put("竹笋炮手", 1, 3);
        Assert.True(Until(() => bamboo.Data_Arm.animation.lastAnimationName == "stand_r0", 40));
        Data_单位主属性 front = Put("普通僵尸", 5, 3, 2), bucket = Put("铁桶僵尸", 8, 3, 2);
        Assert.True(Until(() => bucket.抗性_防具_生命值 < 1100, 10));
        Assert.Equal(270f, front.抗性_生命值);
    }

    [Fact]
    public void SunflowerMakesSunAndHeadButtsTheZombieInFront()
    {
        Sandbox(6);
        Manager_UI管理器 ui = Manager_UI管理器.GetManager;
        Put("向日葵", 3, 3);
        int sun = ui.属性_阳光;
        Game.Wait(18);
        Assert.Equal(sun + 25, ui.属性_阳光);
        Data_单位主属性 zombie = Put("普通僵尸", 4, 3, 2);
        Assert.True(Until(() => zombie.抗性_生命值 == 260, 6));
    }

    [Fact]
    public void PotatoMineArmsThenBlowsUpWithAStunInTheRowsBeside()
    {
        Sandbox(7);
        Data_单位主属性 mine = Put("土豆地雷", 2, 3);
        Game.Wait(16);
        Assert.True(mine.GetComponent<AI_土豆地雷>().状态_出土状态);
        Assert.Equal("stand0", mine.Data_Arm.animation.lastAnimationName);
        Data_单位主属性 eater = Put("普通僵尸", 3, 3, 2), beside = Put("铁桶僵尸", 3, 2, 2), far = Put("普通僵尸", 3, 1, 2);
        Assert.True(Until(() => mine == null, 20));
        Assert.True(eater.抗性_生命值 <= 0);
        Assert.True(beside.抗性_防具_生命值 < 1100 && beside.状态_晕厥 > 3);
        Assert.Equal(270f, far.抗性_生命值);
        Assert.True(OnField("土豆地雷爆炸"));
    }

    [Fact]
    public void TwinFlowerLosesItsRightFlowerFirstThenDies()
    {
        Sandbox(8);
        Data_单位主属性 twin = Put("双生花", 2, 3, field: "set 生命值 100");
        Put("普通僵尸", 3, 3, 2);
        Assert.True(Until(() => twin.标签_计数 == 1, 15));
        Assert.Equal(1f, twin.抗性_生命值);
        Assert.Equal(-1, twin.Data_Arm.armature.GetSlot("右花头部").displayIndex);
        Assert.True(Until(() => twin == null || twin.动画_当前动画 == "death", 5));
        Assert.True(Until(() => twin == null, 2));
    }

    [Fact]
    public void WallNutOnlyTakesHitsAndCracksAtThirds()
    {
        Sandbox(9);
        Data_单位主属性 nut = Put("坚果墙", 2, 3, field: "set 生命值 150");
        Data_单位主属性 zombie = Put("普通僵尸", 3, 3, 2);
        int Body() => nut.Data_Arm.armature.GetSlot("身体").displayIndex;
        Assert.True(Until(() => Body() == 1, 25));
        Assert.True(nut.抗性_生命值 <= 99 && nut.抗性_生命值 > 49.5f);
        Assert.True(Until(() => Body() == 2, 25));
        Assert.Equal(2, nut.Data_Arm.armature.GetSlot("嘴").displayIndex);
        Assert.Equal(270f, zombie.抗性_生命值);
    }

    [Fact]
    public void SwordBambooStabsParriesAndCastsItsSpellWhenClickedLit()
    {
        Sandbox(10);
        Data_单位主属性 sword = Put("剑竹", 2, 3);
        Data_单位主属性 zombie = Put("铁桶僵尸", 4, 3, 2);
        var ai = sword.GetComponent<AI_剑竹>();
        Vector2 at = new Vector2(Scenes.列X(2), Scenes.行Y(3));
        Game.Click(at.x, at.y);                      // not lit yet: nothing
        Assert.NotEqual("spell", sword.动画_当前动画);
        Assert.True(Until(() => OnField("格挡火花"), 12));
        Assert.True(zombie.移动_击退 > 2.5f);        // pushed back harder than a stab does
        Assert.Equal(600f, sword.抗性_生命值);
        Assert.True(zombie.抗性_防具_生命值 < 1100);
        Assert.True(Until(() => ai.技能_间隔 >= ai.技能_间隔上限 && Mathf.Abs(zombie.transform.position.x - at.x) < 1.5f, 10));
        Assert.Equal(0, sword.Data_Arm.armature.GetSlot("光芒").displayIndex);
        float armour = zombie.抗性_防具_生命值;
        Game.Click(at.x, at.y);
        Assert.Equal("spell", sword.动画_当前动画);
        Game.Wait(1.2f);
        Assert.True(armour - zombie.抗性_防具_生命值 >= 110);
    }

    [Fact]
    public void BlossomGuardKeepsPetalsGainsFromFlowersAndBlastsBackWithItsShield()
    {
        Sandbox(11);
        Data_单位主属性 guard = Put("繁花守卫", 2, 3);
        Put("向日葵", 3, 3);
        Put("双生花", 2, 2);
        Game.Wait(16);
        Assert.Equal(8, Engine.Objects.Count(o => o.name == "繁花守卫子弹(Clone)"));
        Assert.Equal(3f, guard.状态_Buff_繁花守卫);
        Data_单位主属性 bucket = Put("铁桶僵尸", 4, 2, 2), zombie = Put("普通僵尸", 9, 3, 2);
        Assert.True(Until(() => bucket.抗性_防具_生命值 < 1100, 5));
        Assert.Equal(0f, (1100 - bucket.抗性_防具_生命值) % (20 * 1.3f - 10), 3);
        Assert.Equal(270f, zombie.抗性_生命值);
        Data_单位主属性 eater = Put("普通僵尸", 3, 3, 2);
        Assert.True(Until(() => guard.动画_当前动画 == "spell", 10));
        Assert.Equal(400f, guard.抗性_生命值);
        float x = eater.transform.position.x;
        Game.Wait(0.5f);
        Assert.True(eater.transform.position.x > x + 0.3f);
    }

    [Fact]
    public void BoxingCabbagePunchesEitherSideFasterInACrowdAndUppercutsTheWeak()
    {
        Sandbox(12);
        Data_单位主属性 cabbage = Put("拳击白菜", 3, 3);
        Data_单位主属性 behind = Put("普通僵尸", 2, 3, 2, "set 生命值 110", right: true);
        Put("普通僵尸", 4, 3, 2);
        float buff = 0;
        Assert.True(Until(() => (buff = Math.Max(buff, cabbage.状态_Buff_拳击白菜)) > 0 && cabbage.动画_当前动画 == "spell", 10));
        Assert.Equal(1f, buff);
        Assert.True(behind.抗性_生命值 <= 0);
    }

    [Fact]
    public void SaplingGrowsTwiceThenDropsChlorophyll()
    {
        Sandbox(13);
        Manager_UI管理器 ui = Manager_UI管理器.GetManager;
        Data_单位主属性 tree = Put("树苗", 3, 3);
        int Slot(string s) => tree.Data_Arm.armature.GetSlot(s).displayIndex;
        Assert.Equal(-1, Slot("树枝2"));
        int leaf = ui.属性_叶绿素;
        Game.Wait(17);
        Assert.Equal((0, -1), (Slot("树枝2"), Slot("树冠")));
        Game.Wait(17);
        Assert.Equal(0, Slot("树冠"));
        Assert.Equal(leaf, ui.属性_叶绿素);
        Assert.True(Until(() => ui.属性_叶绿素 == leaf + 25, 17));
    }

    /// <summary>The rules every plant shares: a hard blow flinches it, a stun shows yj, HP 0 plays death and removes it.</summary>
    [Fact]
    public void EveryPlantFlinchesIsStunnedAndDies()
    {
        Sandbox(14);
        string[] plants = Prefabs.All.Values.Select(p => p.GetComponent<Data_单位主属性>()).Where(d => d != null && d.判断_阵营 == 1).Select(d => d.属性_名字).ToArray();
        Assert.Equal(13, plants.Length);
        Put("豌豆射手", 4, 1, field: "set 经验值 300");
        Data_单位主属性 warrior = Put("豌豆战士", 4, 1);
        Game.Wait(8);                                 // the 豌豆射手 card cools down
        var placed = plants.Where(p => p != "豌豆战士").Select((p, i) => Put(p, 1 + i / 5, 1 + i % 5)).Append(warrior).ToList();
        string[] noFlinch = { "土豆地雷", "剑竹" }, noStun = { "土豆地雷", "剑竹", "双生花" };
        foreach (Data_单位主属性 u in placed)
            输出.输出_伤害(u.gameObject, null, 0, 1000, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 0, 0);
        Game.Wait(0.05f);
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
        for (int kill = 0; kill < 2; kill++)
        {
            foreach (Data_单位主属性 u in placed.Where(u => u != null)) u.抗性_生命值 = 0;
            Game.Wait(0.05f);
        }
        foreach (Data_单位主属性 u in placed.Where(u => u != null))
            Assert.True(u.Data_Arm.animation.lastAnimationName.StartsWith("death"), u.属性_名字);
        Game.Wait(1.5f);
        Assert.All(placed, u => Assert.True(u == null));
    }

    [Fact]
    public void APlantPlantedOnTheLevelRisesFirst()
    {
        Game.Start(Scenes.关卡);
        Do("press 选卡 向日葵", "press 开始战斗");
        Game.Wait(8);
        Do("press 卡牌 向日葵");
        Game.Click(Scenes.列X(2), Scenes.行Y(3));
        Game.Wait(0.02f);
        Data_单位主属性 flower = Units().Single();
        Assert.Equal("redy0", flower.Data_Arm.animation.lastAnimationName);
        Assert.True(Until(() => flower.Data_Arm.animation.lastAnimationName == "stand0", 2));
    }
}
