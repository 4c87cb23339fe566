/*
 * Tests zombie behaviour and combat rules in the sandbox scene, with each test started by
 * Play.Start under its own seed. Each test places units with Play.Put, moves game time on with
 * Game.Wait or Play.Until, and then asserts on unit fields, armature slot display indices, last
 * animation names and the components still on the field. Passing stages are gathered inside the
 * Until callbacks, because the units they belong to may already be destroyed when the asserts run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 8, jobs 2-10: the zombies and the combat rules, through the sandbox (plants on side 1 facing
// right, zombies on side 2 facing left), with the sandbox's own cards, toggles and value fields.
public class ZombieTests
{
    [Fact]
    public void Job2_CommonZombiesWalkBiteLoseArmourArmAndHeadAndFall()
    {
        Play.Start(Scenes.沙盒, 2);
        Play.Put("豌豆射手", 1, 3);
        Data_单位主属性 wall = Play.Put("坚果墙", 2, 3);                 // armour 10: a hard bite
        Play.Put("豌豆射手", 1, 4, "攻击力 60");
        Data_单位主属性 cone = Play.Put("路障僵尸", 4, 3, "生命值 600"), bucket = Play.Put("铁桶僵尸", 9, 4);   // 600: many bites on the wall
        // The callback collects every 防具 display index and limb kind it sees, because each stage
        // lasts only a few steps.
        var coneStages = new HashSet<int>(); var bucketStages = new HashSet<int>(); var limbs = new HashSet<string>();
        bool stunned = false, armless = false, headless = false;
        float nearest = float.MaxValue;
        // cone and bucket compare equal to null once their components are destroyed, through
        // Unity's overloaded ==, so the loop ends when both have fallen or after 120 s.
        Play.Until(120, () =>
        {
            if (cone != null)
            {
                coneStages.Add(cone.Data_Arm.armature.GetSlot("防具").displayIndex);
                stunned |= cone.状态_晕厥 > 0 && cone.Data_Arm.animation.lastAnimationName == "yj0";
                armless |= cone.Data_Arm.armature.GetSlot("右胳膊").displayIndex == 1 && cone.抗性_生命值 <= 335;   // half of 600 - 70, + 70
                headless |= cone.Data_Arm.armature.GetSlot("头部").displayIndex == 1 && cone.抗性_生命值 <= 70;
                nearest = Math.Min(nearest, cone.transform.position.x);
            }
            if (bucket != null) bucketStages.Add(bucket.Data_Arm.armature.GetSlot("防具").displayIndex);
            foreach (var l in Play.Field<Data_断肢主属性>()) limbs.Add(l.name.Replace("(Clone)", ""));
            return cone == null && bucket == null;
        });
        // A display index of -1 means the slot shows nothing after the armour is lost. The cone
        // passes through 0, 1 and 2, and the bucket through 3, 4 and 5.
        Assert.Equal(new[] { -1, 0, 1, 2 }, coneStages.OrderBy(i => i));
        Assert.Equal(new[] { -1, 3, 4, 5 }, bucketStages.OrderBy(i => i));
        Assert.Subset(limbs, new HashSet<string> { "断肢_路障", "断肢_铁桶", "断肢_胳膊", "断肢_头部" });
        Assert.True(nearest > wall.transform.position.x, "it stops at the first plant");
        Assert.True(wall.抗性_生命值 < 4000, "it bites");
        Assert.True(stunned && armless && headless);
        Assert.True(cone == null && bucket == null, "both fell");
    }

    [Fact]
    public void Job3_TheFlagSpeedsUpItsKindWhileItLives()
    {
        Play.Start(Scenes.沙盒, 3);
        Data_单位主属性 flag = Play.Put("旗帜僵尸", 9, 1), common = Play.Put("普通僵尸", 9, 3), tennis = Play.Put("网球僵尸", 9, 5);
        Game.Wait(1);
        // Only the flag zombie and the common zombie get 状态_旗帜. The tennis zombie does not.
        Assert.True(flag.状态_旗帜 > 0 && common.状态_旗帜 > 0 && tennis.状态_旗帜 <= 0);
        Assert.Equal(new Color(2, 1, 1), common.颜色_显示颜色[0]);
        float c0 = common.transform.position.x, t0 = tennis.transform.position.x;
        Game.Wait(3);
        // This is the common zombie's distance over 3 s divided by the tennis zombie's distance in
        // the same time, so 1.3 to 1.5 requires the boosted one to cover about 1.4 times as much
        // ground.
        float ratio = (c0 - common.transform.position.x) / (t0 - tennis.transform.position.x);
        Assert.InRange(ratio, 1.3f, 1.5f);

        Play.Put("豌豆射手", 1, 1, "攻击力 1000");
        Play.Until(5, () => flag == null);
        Assert.True(flag == null);
        // The 3.5 s wait after the flag falls lets the common zombie's 状态_旗帜 run out, and its
        // 状态_移动动画 returns to 1.
        Game.Wait(3.5f);
        Assert.True(common.状态_旗帜 <= 0);
        Assert.Equal(1f, common.状态_移动动画);
    }

    [Fact]
    public void Job4_TheNewspaperZombieRagesWithoutItsPaper()
    {
        Play.Start(Scenes.沙盒, 4);
        Data_单位主属性 plant = Play.Put("豌豆射手", 1, 3, "生命值 2000");
        Data_单位主属性 z = Play.Put("读报僵尸", 5, 3);
        var ai = z.GetComponent<AI_读报僵尸>();
        bool shielded = true;
        // shielded stays true only if, at every step, the body still has its full 270 or the paper
        // is already gone. Any pea that reaches the body while the paper lasts fails the test.
        Play.Until(30, () => { shielded &= z.抗性_生命值 == 270 || z.抗性_防具_生命值 <= 0; return z.抗性_防具_生命值 <= 0; });
        Assert.True(shielded, "the paper took every pea from the front");
        Assert.Equal(-1, z.Data_Arm.armature.GetSlot("报纸").displayIndex);
        Game.Wait(0.1f);
        Assert.True(ai.状态_愤怒);
        Assert.Equal("fn0", z.Data_Arm.animation.lastAnimationName);
        Assert.Single(Play.Field<Data_动画结束销毁>());               // the dropped paper
        Play.Until(3, () => z.Data_Arm.animation.lastAnimationName == "walk_fn0");
        float x = z.transform.position.x;
        Game.Wait(0.5f);
        Assert.True(x - z.transform.position.x > 1, "it runs");
        // Half a second later, the dropped paper's Data_动画结束销毁 object has removed itself.
        Assert.Empty(Play.Field<Data_动画结束销毁>());
        Play.Until(5, () => plant.抗性_生命值 < 2000);
        float hp = plant.抗性_生命值;
        Game.Wait(3);
        // At least four bites of 31.25 must land within the 3 s.
        Assert.True(hp - plant.抗性_生命值 >= 4 * 31.25f, $"fast, hard bites: {hp - plant.抗性_生命值} in 3 s");
    }

    [Fact]
    public void Job5_TheFootballZombieChargesAndTackles()
    {
        Play.Start(Scenes.沙盒, 5);
        Data_单位主属性 plant = Play.Put("豌豆射手", 1, 3, "生命值 2000");
        Data_单位主属性 z = Play.Put("橄榄球僵尸", 9, 3);
        float fastest = 0, x = z.transform.position.x;
        Play.Until(20, () =>
        {
            // Speed is taken as distance per 0.1 s step, the default of Until. For example, 0.6
            // covered in one step reads as 6.
            fastest = Math.Max(fastest, (x - z.transform.position.x) / 0.1f);
            x = z.transform.position.x;
            return plant.抗性_生命值 < 2000;
        });
        Assert.InRange(fastest, 5.5f, 6.5f);                    // ten times its 0.6
        Assert.Equal(1800f, plant.抗性_生命值);                  // the tackle: 25 × 4 × 2 (helmet)
        Assert.True(plant.状态_晕厥 > 3.5f);
        Play.Until(5, () => plant.抗性_生命值 < 1800);
        Assert.Equal(1750f, plant.抗性_生命值);                  // then bites that do double with the helmet
    }

    [Fact]
    public void Job6_TheTennisZombieServesOneBallThenBites()
    {
        Play.Start(Scenes.沙盒, 6);
        Data_单位主属性 plant = Play.Put("豌豆射手", 2, 3, "生命值 2000");
        Data_单位主属性 z = Play.Put("网球僵尸", 5, 3);
        int balls = 0;
        // balls keeps the largest number of BAI_网球僵尸子弹 seen at once, so a second ball would show
        // as 2.
        Play.Until(3, () => { balls = Math.Max(balls, Play.Field<BAI_网球僵尸子弹>().Count); return plant.抗性_生命值 < 2000; });
        Assert.Equal(1, balls);
        Assert.Equal(1875f, plant.抗性_生命值);                  // 25 × 5
        Assert.False(z.GetComponent<AI_网球僵尸>().技能_技能充能);
        Assert.Equal(-1, z.Data_Arm.armature.GetSlot("网球拍").displayIndex);
        // The 25 s window covers the walk from column 5 to the plant in column 2 before the first
        // bite.
        Play.Until(25, () => plant.抗性_生命值 < 1875);
        Assert.Equal(1850f, plant.抗性_生命值);                  // a bite
        Assert.Empty(Play.Field<BAI_网球僵尸子弹>());
    }

    [Fact]
    public void Job7_TheGiantStompsSmashesRoarsAndRages()
    {
        Play.Start(Scenes.沙盒, 7);
        Data_单位主属性 near2 = Play.Put("豌豆射手", 4, 2), near4 = Play.Put("豌豆射手", 4, 4), far1 = Play.Put("豌豆射手", 4, 1);
        Data_单位主属性 giant = Play.Put("巨人僵尸", 6, 3);
        // Six units of side 1 in one cell (zombie cards stack), biting the giant down.
        var crowd = Enumerable.Range(0, 6).Select(i => Play.Put("普通僵尸", 5, 3, 1, false, "攻击力 100", "生命值 2000")).ToList();
        float before = 0;
        // Steps of 0.02 s catch the smash at the moment five of the crowd are hurt, before later
        // hits change the losses.
        Play.Until(10, () => crowd.Count(c => c.抗性_生命值 < 2000) >= 5, 0.02f);
        // Sorted from largest to smallest, one zombie lost 500, four lost 250 each, and one lost
        // nothing.
        Assert.Equal(new[] { 500f, 250, 250, 250, 250, 0 }, crowd.Select(c => 2000 - c.抗性_生命值).OrderByDescending(d => d));  // its target and 4 more
        Game.Wait(0.02f);
        Assert.True(Manager_镜头管理器.GetManager.震动_强度 > 0.1f, "the smash shakes the camera");   // a step: 0.075
        Assert.Contains("camera: shaken", Game.Show());
        bool raged = false;
        Play.Until(10, () =>
        {
            // before holds the crowd's mean x from the last step when the giant was neither
            // playing spell0 nor using its skill. That is the position just ahead of the roar.
            if (giant.Data_Arm.animation.lastAnimationName != "spell0" && !giant.GetComponent<AI_巨人僵尸>().技能_使用技能) before = crowd.Average(c => c.transform.position.x);
            return raged = giant.状态_巨人狂暴 > 0 && giant.状态_全局动画 == 3 && giant.颜色_显示颜色[0] == new Color(2, 1, 1);
        }, 0.02f);
        Assert.True(raged, "red and three times as fast");
        Assert.True(giant.抗性_生命值 <= 1500);
        // Rows 2 and 4 beside the giant's row 3 are stunned, while far1 in row 1 is not.
        Assert.True(near2.状态_晕厥 > 3 && near4.状态_晕厥 > 3 && crowd.All(c => c.状态_晕厥 > 3) && far1.状态_晕厥 <= 0);
        Assert.True(crowd.Average(c => c.transform.position.x) < before - 0.2f, "the roar throws them back");
        Play.Do("press 暂停");
        Game.Wait(1);
        Assert.DoesNotContain("camera:", Game.Show());                   // back at its rest
    }

    [Fact]
    public void Job8_TheGardenerPoisonsEveryPlantAheadInRange()
    {
        Play.Start(Scenes.沙盒, 8);
        // a is at column 2 with 防御 10, b is at column 3, and c is behind both at column 1. The
        // side-1 common zombie at column 3 checks that the poison reaches non-plant units too.
        Data_单位主属性 a = Play.Put("豌豆射手", 2, 3, "防御 10"), b = Play.Put("豌豆射手", 3, 3), c = Play.Put("豌豆射手", 1, 3);
        Data_单位主属性 zombie = Play.Put("普通僵尸", 3, 3, 1, false, "生命值 1000");
        Play.Put("园丁僵尸", 4, 3, "生命值 5000");
        Play.Until(15, () => a.状态_中毒_除草剂 > 0);
        Game.Wait(0.5f);
        // The extra 0.5 s after a is first poisoned gives the poison time to reach every unit in
        // range.
        Assert.True(a.状态_中毒_除草剂 > 4 && b.状态_中毒_除草剂 > 4 && zombie.状态_中毒_除草剂 > 4);
        Assert.True(c.状态_中毒_除草剂 <= 0, "out of range");
        Assert.Equal(new Color(0, 3, 0), a.颜色_显示颜色[2]);
        // The poison halves 状态_修正_攻击伤害 and brings a's 防御 10 down to a 状态_护甲 of 5.
        Assert.Equal(0.5f, a.状态_修正_攻击伤害);
        Assert.Equal(5f, a.状态_护甲);
        float hp = b.抗性_生命值;
        Game.Wait(3);
        // Depending on where the 3 s window falls against the one-second ticks, either two or
        // three ticks of 20 land.
        Assert.Contains(hp - b.抗性_生命值, new[] { 40f, 60f });  // 20 a second, ticking once a second
    }

    [Fact]
    public void Job9_DamageArmourFrontProtectionLevelsNumbersAndBars()
    {
        Play.Start(Scenes.沙盒, 9);
        Data_单位主属性 veteran = Play.Put("豌豆射手", 1, 1, "经验值 300");
        Play.Put("豌豆射手", 1, 2);
        Play.Put("豌豆射手", 9, 4, 1, true);                                  // behind the paper, facing left
        Data_单位主属性 hurt = Play.Put("豌豆射手", 2, 5);
        Data_单位主属性 armoured = Play.Put("普通僵尸", 8, 1, "防御 10"), cone = Play.Put("路障僵尸", 8, 2);
        Data_单位主属性 paper = Play.Put("读报僵尸", 5, 4);
        paper.属性_伤害抗性 = 0.5f;
        Play.Put("网球僵尸", 6, 5);                                            // its ball hurts the plant of row 5
        Assert.Equal(1f, veteran.经验_等级);
        // 经验值 300 puts the veteran at 经验_等级 1, which scales its attack speed by 1.075.
        Assert.Equal(1.075f, veteran.状态_攻击动画, 3);
        Play.Until(5, () => armoured.抗性_生命值 < 270 && cone.抗性_防具_生命值 < 370 && paper.抗性_生命值 < 270);
        // Worked: 20 × 1.075 gives 21.5. Its 90% share less armour 10 is 9.35, and its 10% share
        // of 2.15 is added in full, so 11.5 is taken from 270.
        Assert.Equal(270 - (21.5f * 0.9f - 10 + 21.5f * 0.1f), armoured.抗性_生命值, 3);  // level 1: ×1.075; armour 10; 10% always
        // The cone loses 15 (18 − 5 + 2), and the body behind it keeps its full 270.
        Assert.Equal(370 - (20 * 0.9f - 5 + 2), cone.抗性_防具_生命值, 3);                  // the cone takes it first
        Assert.Equal(270f, cone.抗性_生命值);
        Assert.Equal(150f, paper.抗性_防具_生命值);                                          // hit from behind: no paper
        Assert.Equal(260f, paper.抗性_生命值);                                            // its damage resistance halves the 20
        Assert.NotEmpty(Play.Field<Data_伤害文字>());
        Assert.True(armoured.GetComponent<Data_生命值条>().UI_生命值.gameObject.activeSelf);
        // Waiting until hurt falls below 300 shows the tennis ball has landed before the watering
        // can is used.
        Play.Until(10, () => hurt.抗性_生命值 < 300);
        // The 水壶 card is chosen on side 1 and then placed on hurt's cell, like a unit card.
        Play.Do("set 阵营1 1", "press 卡牌 水壶");
        Play.Cell(2, 5);                                                   // 15 HP a second for 30 s
        Play.Until(10, () => hurt.抗性_生命值 >= 300);
        Game.Wait(1);
        // The check comes a second after the healing started, so the heal must stop at 300 while
        // 状态_水壶 is still running.
        Assert.True(hurt.状态_水壶 > 0 && hurt.抗性_生命值 == 300, "healed up to its cap");
        veteran.属性_攻击动画 = 2;
        Game.Wait(0.1f);
        Assert.Equal(2 * 1.075f, veteran.状态_攻击动画, 3);                           // its own attack speed, then its level
    }

    [Fact]
    public void Job10_LimbsBounceFadeAndGoEffectsGoAndStrayPeasLeaveTheLawn()
    {
        Play.Start(Scenes.沙盒, 10);
        Play.Put("豌豆射手", 1, 3);
        Play.Put("豌豆射手", 1, 2, "攻击力 100");
        Play.Put("豌豆射手", 1, 4, "攻击力 100", "经验值 300");
        Assert.Single(Play.Field<Data_效果动画主属性>());             // the level-up effect
        Play.Put("路障僵尸", 9, 2);
        Play.Put("路障僵尸", 9, 4);
        Play.Put("普通僵尸", 9, 3, "生命值 20");                      // a corpse already: it falls before the pea comes
        var limbs = new Dictionary<Data_断肢主属性, (int bounces, float alpha)>();
        float peaX = 0;
        bool effectGone = false;
        Play.Until(20, () =>
        {
            // The dictionary keeps each limb's last 落地次数 and sprite alpha after the limb is
            // destroyed, when its key compares equal to null.
            foreach (var l in Play.Field<Data_断肢主属性>()) limbs[l] = (l.落地次数, l.图像.GetComponent<SpriteRenderer>().color.a);
            effectGone |= limbs.Count > 0 && Play.Field<Data_效果动画主属性>().Count == 0;
            foreach (var p in Play.Field<BAI_豌豆射手子弹>()) peaX = Math.Max(peaX, p.transform.position.x);
            // The loop ends once six limbs have been seen and destroyed and no pea is left.
            return limbs.Count >= 6 && limbs.Keys.All(l => l == null) && Play.Field<BAI_豌豆射手子弹>().Count == 0;
        }, 0.02f);
        Assert.True(effectGone);
        Assert.Equal(6, limbs.Count);                              // two cones, two arms, two heads
        Assert.All(limbs, l => Assert.True(l.Key == null && l.Value.bounces >= 2 && l.Value.alpha < 0.2f, $"{l.Value}"));
        // peaX is the farthest x any pea reached. The range 13.5 to 16 shows a missed pea flew
        // past the lawn before it was removed.
        Assert.InRange(peaX, 13.5f, 16);                           // a pea that missed went on to the edge
        Assert.Empty(Play.Field<BAI_豌豆射手子弹>());
    }
}
