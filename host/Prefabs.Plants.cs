// The plants' prefabs, with their bullets and effects. Each is registered under its 属性_名字.
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// Builds each plant with its bullets and effects. The order matters because later builders
    /// read the registry: 豌豆战士 reads All["豌豆"], which 豌豆射手 registers. 向日葵, 豌豆战士 and 树苗 read 阳光,
    /// 升级效果 and 叶绿素, which Common registers before Plants runs.
    /// </summary>
    static void Plants()
    {
        // Must stay before 豌豆战士, whose 物体_子弹 is All["豌豆"]; the dictionary indexer throws if that
        // key is not there yet.
        豌豆射手();
        豌豆战士();
        // The attack clips go between 出场 and 受击. The first lambda binds the bullet's script to its
        // own data, and the second gets the plant's data and the registered bullet object.
        投手("卷心菜投手", "卷心菜", "attack0-2 0.8 ATTACK@0.4 ATTACK_END@end; hit0 0.3 HIT_END@end", (b, d) => Kit.Add<BAI_卷心菜投手子弹>(b, x => { x.Data_主属性 = d; x.音效_攻击 = Kit.Clips("卷心菜命中"); }),
            (u, bullet) => Kit.Add<AI_卷心菜投手>(u.gameObject, ai => { ai.Data_主属性 = u; ai.物体_子弹 = bullet; ai.音效_攻击 = Kit.Clips("投掷"); }));
        投手("西瓜投手", "西瓜", "attack0 0.8 ATTACK@0.4 ATTACK_END@end; hit0-1 0.3 HIT_END@end", (b, d) => Kit.Add<BAI_西瓜投手子弹>(b, x => { x.Data_主属性 = d; x.音效_攻击 = Kit.Clips("西瓜命中"); }),
            (u, bullet) => Kit.Add<AI_西瓜投手>(u.gameObject, ai => { ai.Data_主属性 = u; ai.物体_子弹 = bullet; ai.音效_攻击 = Kit.Clips("投掷"); }));
        竹笋炮手();
        向日葵();
        土豆地雷();
        双生花();
        坚果墙();
        剑竹();
        繁花守卫();
        拳击白菜();
        树苗();
    }

    // The usual one-shot endings: hit / bhit end in HIT_END, death in DEATH, redy in REDY_END.
    const string 出场 = "redy0 1 REDY_END@end; stand0 1 loop; ", 受击 = "; yj0 1 loop; bhit0 0.5 HIT_END@end; death0 0.8 DEATH@end";

    /// <summary>
    /// Plants are side 1 in Kit.Unit, where zombies pass 2. Their stats come from Stats.单位 under
    /// the same name, and slots defaults to none.
    /// </summary>
    static Data_单位主属性 Plant(string name, string animations, string slots = "") =>
        Kit.Unit(name, 1, Kit.Skeleton(animations, slots), Stats.单位[name]);

    static void 豌豆战士()
    {
        Data_子弹主属性 big = Kit.Bullet("大豌豆");
        // Only this bullet's collider is resized, to 0.5 by 0.8; it keeps the same bullet script
        // as 豌豆.
        big.Data_Col.size = new Vector2(0.5f, 0.8f);
        Kit.Add<BAI_豌豆射手子弹>(big.gameObject, b => { b.Data_主属性 = big; b.音效_攻击 = Kit.Clips("豌豆命中"); });
        Register(big.gameObject);

        Data_单位主属性 d = Plant("豌豆战士", "stand0 1 loop; attack0-3 0.6 ATTACK@0.3 ATTACK_END@end; yj0 1 loop; hit0-2 0.3 HIT_END@end; bhit0-2 0.5 HIT_END@end; death0-3 0.8 DEATH@end");
        Kit.Add<AI_豌豆战士>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            // The level badge is a child sprite 1.6 above the plant, and the four level sprites
            // are handed to the script to swap into it.
            ai.Data_等级 = Kit.Add<SpriteRenderer>(Kit.Obj("等级", d.transform, 0, 1.6f));
            ai.图像_1级 = Kit.Sprite("等级_1");
            ai.图像_2级 = Kit.Sprite("等级_2");
            ai.图像_3级 = Kit.Sprite("等级_3");
            ai.图像_4级 = Kit.Sprite("等级_4");
            // The small shot reuses the plain pea from 豌豆射手, and 物体_升级 is the effect from Common.
            ai.物体_子弹 = All["豌豆"];
            ai.物体_大子弹 = big.gameObject;
            ai.物体_升级 = All["升级效果"];
            ai.音效_攻击 = Kit.Clips("豌豆发射");
            ai.音效_升级 = Kit.Clips("升级");
        });
        Register(d.gameObject);
    }

    /// <summary>The lobbers (卷心菜投手, 西瓜投手): the same body, their own bullet and script.</summary>
    static void 投手(string name, string bulletName, string attack, System.Action<GameObject, Data_子弹主属性> bulletAi, System.Action<Data_单位主属性, GameObject> ai)
    {
        // The bullet is built and registered first so the plant's script can be handed its object.
        Data_子弹主属性 bullet = Kit.Bullet(bulletName);
        bulletAi(bullet.gameObject, bullet);
        Register(bullet.gameObject);
        // Example: for 西瓜投手 the string runs 出场, then its attack0 and hit0-1 clips, then 受击's idle,
        // heavy-hit and death clips. 出场 ends and 受击 begins with a separator, so the parts join
        // cleanly.
        Data_单位主属性 d = Plant(name, 出场 + attack + 受击);
        ai(d, bullet.gameObject);
        Register(d.gameObject);
    }

    static void 竹笋炮手()
    {
        Data_子弹主属性 shell = Kit.Bullet("竹笋");
        Kit.Add<BAI_竹笋炮手子弹>(shell.gameObject, b => { b.Data_主属性 = shell; b.音效_攻击 = Kit.Clips("竹笋命中"); });
        Register(shell.gameObject);

        // Writes its own opening instead of 出场, with STAND and STAND_R events on the idle clips,
        // but still takes 受击's tail.
        Data_单位主属性 d = Plant("竹笋炮手", "redy0 1 REDY_END@end; stand0 1 loop STAND@end; stand_r0 1.5 loop STAND_R@end; attack0-1 0.8 ATTACK@0.4 ATTACK_END@end; hit0-1 0.3 HIT_END@end" + 受击);
        Kit.Add<AI_竹笋炮手>(d.gameObject, ai => { ai.Data_主属性 = d; ai.物体_子弹 = shell.gameObject; ai.音效_攻击 = Kit.Clips("竹笋发射"); });
        Register(d.gameObject);
    }

    static void 向日葵()
    {
        Data_单位主属性 d = Plant("向日葵", 出场 + "spell0 1 SPELL@0.5 SPELL_END@end; attack0 0.6 ATTACK@0.3 ATTACK_END@end; hit0-2 0.3 HIT_END@end" + 受击);
        Kit.Add<AI_向日葵>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            // The skill timer caps at 15, and the sun it produces is the pickup registered by
            // Common.
            ai.技能_间隔上限 = 15;
            ai.物体_阳光 = All["阳光"];
            ai.音效_攻击 = Kit.Clips("头槌");
            ai.音效_技能 = Kit.Clips("产出阳光");
        });
        Register(d.gameObject);
    }

    static void 土豆地雷()
    {
        // Register returns its argument, so the effect is registered and kept for the script in
        // one step.
        GameObject boom = Register(Kit.Effect("土豆地雷爆炸", 0.8f));
        // Uses neither 出场 nor 受击: the string lists only its own clips, and its attack raises
        // ATTACK at the clip's end rather than midway.
        Data_单位主属性 d = Plant("土豆地雷", "redy0 1 REDY_END@end; stand_redy0 1 loop; ct0 1 CT_END@end; stand0 1 loop; stand_attack0 0.5 loop; attack0 0.3 ATTACK@end");
        Kit.Add<AI_土豆地雷>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_爆炸 = boom;
            ai.音效_攻击 = Kit.Clips("爆炸");
            ai.音效_出土 = Kit.Clips("出土");
        });
        Register(d.gameObject);
    }

    static void 双生花()
    {
        // The second string names the skeleton slots; this plant has no attack clip.
        Data_单位主属性 d = Plant("双生花", 出场 + "hit0 0.3 HIT_END@end; bhit0 0.5 HIT_END@end; death0 0.8 DEATH@end",
            "右花藤蔓 右花头部 右花花瓣1 右花花瓣2 右花左眼 右花右眼 左花左眼 左花右眼");
        Kit.Add<AI_双生花>(d.gameObject, ai => ai.Data_主属性 = d);
        Register(d.gameObject);
    }

    static void 坚果墙()
    {
        // Its own hit0-2 clips come before 受击, which adds the single bhit0 and death clips.
        Data_单位主属性 d = Plant("坚果墙", 出场 + "hit0-2 0.3 HIT_END@end" + 受击, "身体 嘴");
        Kit.Add<AI_坚果墙>(d.gameObject, ai => ai.Data_主属性 = d);
        Register(d.gameObject);
    }

    static void 剑竹()
    {
        GameObject spark = Register(Kit.Effect("格挡火花", 0.3f));
        // Uses 出场 but not 受击, so the list ends with its own death clip. Its 1.2-long spell raises
        // SPELL_GD at 0, SPELL at 0.6 and SPELL_GD_END at 1.
        Data_单位主属性 d = Plant("剑竹", 出场 + "attack_redy0 0.3 ATTACK_REDY@end; attack_stand0 1 loop; attack0 0.5 hj@0.1 ATTACK@0.25 ATTACK_END@end; "
            + "attack_end0 0.3 ATTACK_REDY_END@end; gd0 0.4 GD_END@end; spell0 1.2 SPELL_GD@0 SPELL@0.6 SPELL_GD_END@1 SPELL_END@end; death0 0.8 DEATH@end", "光芒");
        Kit.Add<AI_剑竹>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_格挡 = spark;
            ai.技能_间隔上限 = 10;
            ai.音效_攻击 = Kit.Clips("剑击");
            ai.音效_格挡 = Kit.Clips("格挡");
            ai.音效_挥剑 = Kit.Clips("挥剑");
        });
        Register(d.gameObject);
    }

    static void 繁花守卫()
    {
        Data_子弹主属性 petal = Kit.Bullet("繁花守卫子弹");
        petal.gameObject.layer = 12; // the script never sets a petal's layer: a plant bullet's, which sees both sides
        Kit.Add<BAI_繁花守卫子弹>(petal.gameObject, b => { b.Data_主属性 = petal; b.音效_攻击 = Kit.Clips("花瓣命中"); });
        Register(petal.gameObject);

        Data_单位主属性 d = Plant("繁花守卫", 出场 + "attack0 0.6 ATTACK@0.3 ATTACK_END@end; spell0 0.8 SPELL_END@end; hit0 0.3 HIT_END@end" + 受击, "光芒");
        // The pivot sits 0.8 above the plant and carries its own script bound to the plant's data;
        // the eight bullet positions hang under it.
        GameObject pivot = Kit.Obj("子弹支点", d.transform, 0, 0.8f);
        Kit.Add<BAI_繁花守卫子弹支点>(pivot, p => p.Data_主属性 = d);
        Kit.Add<AI_繁花守卫>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_子弹 = petal.gameObject;
            ai.技能_间隔上限 = 10;
            ai.音效_攻击 = Kit.Clips("花瓣");
            // Each position is turned 45 degrees more than the last, 0 through 315, so the eight
            // cover a full circle. They enter 子弹_子弹位置 in that order.
            for (int i = 0; i < 8; i++)
            {
                Transform slot = Kit.Obj("子弹位置" + i, pivot.transform).transform;
                slot.Rotate(new Vector3(0, 0, 45 * i));
                ai.子弹_子弹位置.Add(slot);
            }
        });
        Register(d.gameObject);
    }

    static void 拳击白菜()
    {
        Data_单位主属性 d = Plant("拳击白菜", 出场 + "attack0 0.6 ATTACK@0.3 ATTACK_END@end; spell0 0.8 SPELL_END@end; hit0 0.3 HIT_END@end" + 受击);
        Kit.Add<AI_拳击白菜>(d.gameObject, ai => { ai.Data_主属性 = d; ai.音效_攻击 = Kit.Clips("出拳"); ai.音效_上勾拳 = Kit.Clips("上勾拳"); });
        Register(d.gameObject);
    }

    static void 树苗()
    {
        Data_单位主属性 d = Plant("树苗", 出场 + "1cz0 1 CZ@0.3 1CZ_END@end; 2cz0 1 CZ@0.3 2CZ_END@end; spell0 1 SPELL@0.5 SPELL_END@end; hit0 0.3 HIT_END@end" + 受击,
            "树枝2 树枝3 树枝4 树枝5 树枝6 树冠");
        foreach (var slot in d.Data_Arm.armature.Slots) slot.displayIndex = -1; // a seedling: branches and crown grow later
        // A separate melee collider on layer 15, bound to the seedling's data. Its box is 1.5 wide
        // with offset 0.75, so it spans from the plant's x to x + 1.5.
        GameObject melee = Kit.Obj("近战碰撞", d.transform);
        melee.layer = 15;
        Kit.Box(melee, 1.5f, 0.5f, 0.75f, 0.3f);
        Kit.Add<Data_近战碰撞主属性>(melee, m => m.Data_主属性 = d);
        Kit.Add<AI_树苗>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            // The growth and skill timers both cap at 15; the chlorophyll it yields is Common's
            // pickup.
            ai.成长_间隔上限 = 15;
            ai.技能_间隔上限 = 15;
            ai.物体_叶绿素 = All["叶绿素"];
            ai.音效_成长 = Kit.Clips("成长");
            ai.音效_技能 = Kit.Clips("产出叶绿素");
        });
        Register(d.gameObject);
    }
}
