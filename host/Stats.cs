// Game data the repository lacks (the prefabs' numbers): chosen to be plausible, kept in this one place.
using System;
using System.Collections.Generic;

/// <summary>
/// The tables share unit and card names as keys. readonly fixes only each field, so entries can
/// still be added or replaced. In 单位 each value writes numbers into the Data_单位主属性 it is given.
/// Every zombie except 巨人僵尸 and 普通僵尸 first runs the 普通僵尸 action through Stats.单位 and then
/// overwrites fields: 路障僵尸 ends with 270 HP, 70 corpse HP and a 370-HP cone, and 橄榄球僵尸 raises HP to
/// 370. That lookup runs only when an action is called, after the table exists. 巨人僵尸 starts from
/// nothing, so any field it leaves unset keeps what the component already held.
/// </summary>
public static class Stats
{
    /// <summary>Each unit's Data_单位主属性 numbers (HP and armour HP start full).</summary>
    public static readonly Dictionary<string, Action<Data_单位主属性>> 单位 = new Dictionary<string, Action<Data_单位主属性>>
    {
        ["豌豆射手"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 20; d.攻击_间隔上限 = 1.4f; d.攻击_范围 = 20; d.攻击_力度 = 5; d.攻击_击退 = 0.5f; d.经验_经验获取 = 10; d.标签_豌豆 = true; d.标签_绿叶 = true; },
        ["豌豆战士"] = d => { d.抗性_生命值_上限 = 400; d.攻击_伤害 = 30; d.攻击_间隔上限 = 1.4f; d.攻击_范围 = 20; d.攻击_力度 = 5; d.攻击_击退 = 0.5f; d.经验_经验获取 = 10; d.标签_豌豆 = true; d.标签_绿叶 = true; },
        ["卷心菜投手"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 40; d.攻击_间隔上限 = 2.8f; d.攻击_范围 = 20; d.攻击_力度 = 8; d.攻击_击退 = 0.5f; d.标签_绿叶 = true; },
        ["西瓜投手"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 80; d.攻击_间隔上限 = 3; d.攻击_范围 = 20; d.攻击_力度 = 12; d.攻击_击退 = 1; d.标签_水果 = true; },
        ["竹笋炮手"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 150; d.攻击_间隔上限 = 5; d.攻击_范围 = 20; d.攻击_力度 = 20; d.攻击_击退 = 2; d.攻击_破甲比例 = 0.5f; d.标签_根茎 = true; },
        ["向日葵"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 10; d.攻击_间隔上限 = 1.5f; d.攻击_范围 = 1; d.攻击_力度 = 5; d.攻击_击退 = 1; d.标签_花朵 = true; d.标签_向日葵 = true; },
        ["土豆地雷"] = d => { d.抗性_生命值_上限 = 300; d.攻击_伤害 = 1800; d.攻击_间隔上限 = 15; d.攻击_范围 = 0.6f; d.攻击_力度 = 50; d.攻击_击退 = 5; d.判断_碰撞类型 = 单位_碰撞类型.低矮; d.标签_根茎 = true; },
        ["双生花"] = d => { d.抗性_生命值_上限 = 300; d.标签_计数 = 2; d.标签_花朵 = true; },
        ["坚果墙"] = d => { d.抗性_生命值_上限 = 4000; d.抗性_护甲 = 10; d.抗性_力度 = 30; d.标签_坚果 = true; },
        ["剑竹"] = d => { d.抗性_生命值_上限 = 600; d.攻击_伤害 = 40; d.攻击_间隔上限 = 1.5f; d.攻击_范围 = 1.5f; d.攻击_力度 = 10; d.攻击_击退 = 2; d.标签_绿叶 = true; },
        ["繁花守卫"] = d => { d.抗性_生命值_上限 = 400; d.攻击_伤害 = 20; d.攻击_间隔上限 = 1.5f; d.攻击_范围 = 4.5f; d.攻击_力度 = 5; d.攻击_击退 = 0.5f; d.标签_花朵 = true; },
        ["拳击白菜"] = d => { d.抗性_生命值_上限 = 500; d.攻击_伤害 = 50; d.攻击_间隔上限 = 1.5f; d.攻击_范围 = 1.2f; d.攻击_力度 = 15; d.攻击_击退 = 3; d.标签_绿叶 = true; },
        ["树苗"] = d => { d.抗性_生命值_上限 = 300; d.标签_绿叶 = true; },

        ["普通僵尸"] = d => { d.抗性_生命值_上限 = 270; d.抗性_生命值_尸体 = 70; d.攻击_伤害 = 25; d.攻击_间隔上限 = 1; d.攻击_范围 = 0.4f; d.攻击_力度 = 5; d.移动_移动速度 = 0.4f; },
        ["路障僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_防具 = "路障"; d.抗性_防具_生命值上限 = 370; d.抗性_防具_护甲 = 5; d.抗性_防具_力度 = 5; },
        ["铁桶僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_防具 = "铁桶"; d.抗性_防具_生命值上限 = 1100; d.抗性_防具_护甲 = 10; d.抗性_防具_力度 = 10; d.抗性_防具_头部保护 = true; },
        ["旗帜僵尸"] = d => { Stats.单位["普通僵尸"](d); d.移动_移动速度 = 0.6f; },
        ["读报僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_防具 = "报纸"; d.抗性_防具_生命值上限 = 150; d.抗性_防具_前端保护 = true; d.移动_移动速度 = 0.3f; },
        ["橄榄球僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_生命值_上限 = 370; d.抗性_防具 = "橄榄球头盔"; d.抗性_防具_生命值上限 = 800; d.抗性_防具_护甲 = 10; d.抗性_防具_力度 = 10; d.抗性_防具_头部保护 = true; d.移动_移动速度 = 0.6f; d.判断_体型 = 2; },
        ["网球僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_生命值_上限 = 370; d.攻击_范围 = 0.4f; },
        ["巨人僵尸"] = d => { d.抗性_生命值_上限 = 3000; d.抗性_生命值_尸体 = 0; d.攻击_伤害 = 500; d.攻击_间隔上限 = 3; d.攻击_范围 = 1; d.攻击_力度 = 50; d.攻击_击退 = 3; d.移动_移动速度 = 0.25f; d.抗性_力度 = 60; d.抗性_击退 = 10; d.判断_体型 = 3; d.判断_碰撞范围 = 0.6f; d.判断_身高 = 3; },
        ["园丁僵尸"] = d => { Stats.单位["普通僵尸"](d); d.抗性_生命值_上限 = 370; d.攻击_伤害 = 20; d.攻击_间隔上限 = 3; d.攻击_范围 = 5; },
    };

    /// <summary>Each card: sun, chlorophyll, cooldown (seconds).</summary>
    public static readonly Dictionary<string, (int 阳光, int 叶绿素, float 冷却)> 卡牌 = new Dictionary<string, (int, int, float)>
    {
        // The tuples are read by position as sun, chlorophyll, then cooldown, so 豌豆战士 costs 150
        // sun and 25 chlorophyll and has a 20-second wait. Card names go beyond 单位: tools, skills,
        // equipment and passives such as 钉耙 or 晋升 have no unit numbers, and the last three cards
        // cost nothing and have no cooldown. 介绍 below holds seven strings per name: the English
        // name at index 0, then Chinese and English pairs for kind, damage kind and intro. Zombies
        // appear there and in 单位 but not here.
        ["豌豆射手"] = (100, 0, 7.5f),
        ["豌豆战士"] = (150, 25, 20),
        ["卷心菜投手"] = (100, 0, 7.5f),
        ["西瓜投手"] = (300, 0, 7.5f),
        ["竹笋炮手"] = (250, 0, 15),
        ["向日葵"] = (50, 0, 7.5f),
        ["土豆地雷"] = (25, 0, 30),
        ["双生花"] = (125, 0, 7.5f),
        ["坚果墙"] = (50, 0, 30),
        ["剑竹"] = (150, 25, 15),
        ["繁花守卫"] = (150, 25, 15),
        ["拳击白菜"] = (150, 0, 10),
        ["树苗"] = (50, 0, 7.5f),
        ["钉耙"] = (25, 0, 20),
        ["水壶"] = (0, 25, 30),
        ["繁花轰击"] = (100, 50, 40),
        ["冰柜"] = (0, 25, 30),
        ["绿叶印记"] = (50, 25, 15),
        ["坚果壳"] = (50, 25, 15),
        ["插花"] = (50, 25, 15),
        ["锯齿叶"] = (50, 25, 15),
        ["绿化带"] = (0, 0, 0),
        ["晋升"] = (0, 0, 0),
        ["铲子"] = (0, 0, 0),
    };

    /// <summary>Each card's intro: English name, kind (中 / En), damage kind (中 / En), intro (中 / En).</summary>
    public static readonly Dictionary<string, string[]> 介绍 = new Dictionary<string, string[]>
    {
        ["豌豆射手"] = new[] { "Peashooter", "植物", "Plant", "射击", "Shot", "向前方发射豌豆。命中积累经验, 最高升到4级。", "Shoots peas ahead. Hits give experience, up to level 4." },
        ["豌豆战士"] = new[] { "Pea Warrior", "植物", "Plant", "射击", "Shot", "种在1级以上的豌豆射手上, 继承它的经验; 4级时发射大豌豆。", "Planted on a peashooter of level 1 or more, keeps its experience; fires a big pea at level 4." },
        ["卷心菜投手"] = new[] { "Cabbage-pult", "植物", "Plant", "投掷", "Lobbed", "投掷卷心菜, 可能击晕小型敌人。", "Lobs cabbages that may stun small enemies." },
        ["西瓜投手"] = new[] { "Melon-pult", "植物", "Plant", "投掷", "Lobbed", "投掷西瓜, 溅射周围三行的敌人。", "Lobs melons that splash enemies in three rows." },
        ["竹笋炮手"] = new[] { "Bamboo Shooter", "植物", "Plant", "射击", "Shot", "向护甲最厚的敌人发射竹笋炮弹。", "Fires a shell at the most armoured enemy." },
        ["向日葵"] = new[] { "Sunflower", "植物", "Plant", "近战", "Melee", "生产阳光, 也会用头撞击面前的敌人。", "Makes sun and head-butts enemies in front of it." },
        ["土豆地雷"] = new[] { "Potato Mine", "植物", "Plant", "爆炸", "Explosion", "准备好后, 敌人靠近时爆炸。", "Once armed, explodes when an enemy comes near." },
        ["双生花"] = new[] { "Twin Flower", "植物", "Plant", "无", "None", "两朵花, 第一次倒下时只失去一朵。", "Two flowers: the first fall takes only one." },
        ["坚果墙"] = new[] { "Wall-nut", "植物", "Plant", "无", "None", "坚硬的墙, 挡住敌人。", "A hard wall that holds enemies back." },
        ["剑竹"] = new[] { "Sword Bamboo", "植物", "Plant", "近战", "Melee", "刺击面前的敌人, 格挡正面的近战攻击。光芒亮起时点击它, 对本行范围内所有敌人造成三倍伤害。", "Stabs the enemy ahead and parries melee hits from the front. When it glows, click it to strike every enemy in range in its row for triple damage." },
        ["繁花守卫"] = new[] { "Blossom Guard", "植物", "Plant", "魔法", "Magic", "繁花守卫身边环绕着最多八片花瓣, 花瓣会追踪4.5范围内最强的敌人, 包括相邻两行。附近每有一朵花, 伤害提高百分之十, 最多十朵。光芒亮起时, 它会吸收下一次攻击, 并把附近的敌人全部击退。它喜欢和向日葵、双生花种在一起, 花越多, 花瓣越锋利, 守护的范围也越让僵尸头疼。花瓣用完之后, 它会慢慢重新长出新的花瓣, 每一片花瓣都会在它身边旋转等待, 直到发现敌人。请把它种在队伍的中间, 让它同时照顾上下两行, 并和其他花朵一起组成最美丽也最危险的花园防线。", "Up to eight petals orbit the Blossom Guard and home in on the strongest enemy within 4.5, the rows beside included. Each flower nearby adds ten percent damage, up to ten. While it glows it absorbs the next hit and blasts nearby enemies back." },
        ["拳击白菜"] = new[] { "Boxing Cabbage", "植物", "Plant", "近战", "Melee", "挥拳打击身边的敌人, 用上勾拳终结残血的敌人。", "Punches nearby enemies and finishes weak ones with an uppercut." },
        ["树苗"] = new[] { "Sapling", "植物", "Plant", "无", "None", "成长两次后产出叶绿素。", "Grows twice, then drops chlorophyll." },
        ["钉耙"] = new[] { "Rake", "工具", "Tool", "技能", "Skill", "打击并击晕上面最大的敌人。", "Hits and stuns the biggest enemy over it." },
        ["水壶"] = new[] { "Watering Can", "工具", "Tool", "治疗", "Healing", "浇灌植物: 持续回复生命, 成长加倍。", "Waters a plant: healing over time and double growth." },
        ["繁花轰击"] = new[] { "Blossom Barrage", "技能", "Skill", "魔法", "Magic", "向范围内最强的敌人发射追踪花弹。", "Fires homing bolts at the strongest enemy in reach." },
        ["冰柜"] = new[] { "Freezer", "工具", "Tool", "无", "None", "为上一张使用的卡牌加快15秒冷却。", "Speeds the last used card's cooldown by 15 s." },
        ["绿叶印记"] = new[] { "Leaf Mark", "装备", "Equipment", "无", "None", "提高伤害和破甲, 绿叶植物获得护甲。", "More damage and armour break; green-leaf plants gain armour." },
        ["坚果壳"] = new[] { "Nut Shell", "装备", "Equipment", "无", "None", "提供20点护甲。", "Gives 20 armour." },
        ["插花"] = new[] { "Flower Pin", "装备", "Equipment", "无", "None", "让非花朵植物算作花朵。", "Makes a non-flower plant count as a flower." },
        ["锯齿叶"] = new[] { "Saw Leaf", "装备", "Equipment", "无", "None", "绿叶植物的攻击附加25点伤害。", "Green-leaf plants deal 25 more damage." },
        ["绿化带"] = new[] { "Green Belt", "被动", "Passive", "无", "None", "一列中有六株以上同种绿叶植物时, 它们的攻击提高百分之二十。", "Six or more green-leaf plants of one kind in a column get +20% attack." },
        ["晋升"] = new[] { "Promotion", "被动", "Passive", "无", "None", "豌豆射手获得经验的速度提高百分之三十。", "Peashooters gain experience 30% faster." },
        ["普通僵尸"] = new[] { "Zombie", "僵尸", "Zombie", "近战", "Melee", "普通的僵尸。", "A common zombie." },
        ["路障僵尸"] = new[] { "Conehead", "僵尸", "Zombie", "近战", "Melee", "戴着路障。", "Wears a cone." },
        ["铁桶僵尸"] = new[] { "Buckethead", "僵尸", "Zombie", "近战", "Melee", "戴着铁桶。", "Wears a bucket." },
        ["旗帜僵尸"] = new[] { "Flag Zombie", "僵尸", "Zombie", "近战", "Melee", "让同伴走得更快。", "Makes its fellows walk faster." },
        ["读报僵尸"] = new[] { "Newspaper Zombie", "僵尸", "Zombie", "近战", "Melee", "报纸没了就会发怒。", "Rages when its paper is gone." },
        ["橄榄球僵尸"] = new[] { "Football Zombie", "僵尸", "Zombie", "近战", "Melee", "会冲锋。", "Charges." },
        ["网球僵尸"] = new[] { "Tennis Zombie", "僵尸", "Zombie", "射击", "Shot", "发一个球。", "Serves a ball." },
        ["巨人僵尸"] = new[] { "Gargantuar", "僵尸", "Zombie", "近战", "Melee", "砸扁一切。", "Smashes everything." },
        ["园丁僵尸"] = new[] { "Gardener Zombie", "僵尸", "Zombie", "毒素", "Poison", "喷洒除草剂。", "Sprays weed killer." },
    };

    /// <summary>Cards whose terrain suitability is not plain (土地 / 石头: 0 bad, 1 plain, 2 good).</summary>
    public static readonly Dictionary<string, (int 土地, int 石头)> 地形 = new Dictionary<string, (int, int)>
    {
        // Scenes.Cell makes every grid cell 土地 except those in column 7, which are 石头, so each
        // pair rates a card for both kinds of cell. 向日葵 and 树苗 are good on 土地 but bad in the stone
        // column. 坚果墙 is plain on 土地 and good on stone. 土豆地雷 and 竹笋炮手 are plain on both.
        ["向日葵"] = (2, 0),
        ["树苗"] = (2, 0),
        ["坚果墙"] = (1, 2),
        ["土豆地雷"] = (1, 1),
        ["竹笋炮手"] = (1, 1),
    };

    /// <summary>The level's waves: per zombie, the count and the spawn interval of each of the 5 waves.</summary>
    public static readonly (string 僵尸, int[] 数量, float 间隔)[] 波次 =
    {
        ("普通僵尸", new[] { 3, 3, 2, 0, 4 }, 4),
        ("路障僵尸", new[] { 0, 2, 0, 2, 0 }, 5),
        ("铁桶僵尸", new[] { 0, 0, 1, 0, 2 }, 6),
        ("旗帜僵尸", new[] { 0, 1, 0, 1, 0 }, 1),
        ("读报僵尸", new[] { 0, 0, 2, 0, 0 }, 5),
        ("橄榄球僵尸", new[] { 0, 0, 1, 0, 0 }, 1),
        ("网球僵尸", new[] { 0, 0, 0, 2, 0 }, 5),
        ("巨人僵尸", new[] { 0, 0, 0, 0, 1 }, 1),
        ("园丁僵尸", new[] { 0, 0, 0, 1, 1 }, 5),
    };
    /// <summary>
    /// Each 数量 array above is five long, one count per wave in order, and a wave's roster is its
    /// column read down the rows. Wave 1 is three 普通僵尸 alone. Wave 2 is 3 普通, 2 路障 and 1 旗帜. Wave 3
    /// is 2 普通, 1 铁桶, 2 读报 and 1 橄榄球. Wave 4 is 2 路障, 1 旗帜, 2 网球 and 1 园丁, with no 普通. Wave 5 is
    /// the largest at 8: 4 普通, 2 铁桶, 1 巨人 and 1 园丁. That makes 29 zombies in all.
    /// </summary>
    public const float 首波倒计时 = 20;
    public const float 每波时间 = 30;

    /// <summary>
    /// Opening sun buys a 豌豆射手 (100) plus a 向日葵 (50), or three 向日葵, but not a 西瓜投手 (300) or a 竹笋炮手
    /// (250). 豌豆战士 and the other chlorophyll cards also need chlorophyll, and no amount of it is
    /// set alongside this value.
    /// </summary>
    public const int 初始阳光 = 150;
    /// <summary>
    /// Scenes.Managers sets the UI manager's 天降阳光_时间上限 to float.MaxValue and does not read this
    /// constant.
    /// </summary>
    public const float 天降阳光间隔 = 10;
}
