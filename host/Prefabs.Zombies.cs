// The zombies' prefabs, with their limbs and bullets.
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// The slot list shared by most zombies. 读报, 橄榄球 and 园丁 append their own slots to it, while 网球
    /// and 巨人 spell out lists of their own.
    /// </summary>
    const string 僵尸插槽 = "右胳膊 右小胳膊 右手 头部 右眼 右眼珠 左眼 左眼珠 嘴 头窝 头发 防具";

    /// <summary>
    /// Zombies are side 2 in Kit.Unit, against the plants' 1, and every zombie passes its slot list
    /// explicitly.
    /// </summary>
    static Data_单位主属性 Zombie(string name, string animations, string slots) =>
        Kit.Unit(name, 2, Kit.Skeleton(animations, slots), Stats.单位[name]);

    /// <summary>
    /// 普通僵尸 goes first because it registers the arm, head, 路障 and 铁桶 limbs that later zombies read
    /// from All. The three extra limbs are registered here, before 读报, 橄榄球 and 巨人 read them.
    /// </summary>
    static void Zombies()
    {
        普通僵尸();
        Register(Kit.Limb("断肢_眼镜"));
        Register(Kit.Limb("断肢_橄榄球头盔"));
        Register(Kit.Limb("断肢_巨人头部"));
        旗帜僵尸();
        读报僵尸();
        橄榄球僵尸();
        网球僵尸();
        巨人僵尸();
        园丁僵尸();
    }

    /// <summary>As 普通僵尸; while it lives, the 普通 / 路障 / 铁桶 / 旗帜 zombies of its side walk faster.</summary>
    static void 旗帜僵尸()
    {
        // Same clips and slots as the common zombie; its armour limb is the 路障 one.
        Data_单位主属性 d = Zombie("旗帜僵尸", 僵尸动画, 僵尸插槽);
        Kit.Add<AI_旗帜僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_断肢_胳膊 = All["断肢_胳膊"];
            ai.物体_断肢_头部 = All["断肢_头部"];
            ai.物体_断肢_防具 = All["断肢_路障"];
            ai.音效_攻击 = Kit.Clips("啃食");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_防具 = Kit.Clips("防具");
            ai.音效_倒地 = Kit.Clips("倒地");
        });
        Register(d.gameObject);
    }

    /// <summary>Walks behind its paper (armour with front protection); without it, roars and runs.</summary>
    static void 读报僵尸()
    {
        // The dropped paper: a picture that an animation event ends (Data_动画结束销毁).
        GameObject paper = Kit.Obj("报纸");
        Kit.Add<SpriteRenderer>(paper, s => s.sprite = Kit.Sprite("报纸"));
        Kit.Add<Data_动画结束销毁>(paper);
        // The Animator's clip lasts 1 and raises 动画结束 at its end.
        Kit.Add<Animator>(paper, a => { a.clipLength = 1; a.endEvent = "动画结束"; });
        Register(paper);

        // Besides the usual clips it has fn, with FN at 0.3, and the _fn stand, walk and attack
        // variants. Its slots add 报纸右手, 眼镜 and 报纸.
        Data_单位主属性 d = Zombie("读报僵尸",
            "stand0 1 loop; walk0 2 loop; attack0 0.8 ATTACK@0.4 ATTACK_END@end; death0 1.2 DEATH_SOUND@0.8 DEATH@end; " +
            "fn0 1.5 FN@0.3 FN_END@end; stand_fn0 1 loop; walk_fn0 1 loop; attack_fn0 0.8 ATTACK@0.4 ATTACK_END@end",
            僵尸插槽 + " 报纸右手 眼镜 报纸");
        Kit.Add<AI_读报僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_断肢_胳膊 = All["断肢_胳膊"];
            ai.物体_断肢_头部 = All["断肢_头部"];
            ai.物体_断肢_眼镜 = All["断肢_眼镜"];
            ai.物体_报纸 = paper;
            ai.音效_攻击 = Kit.Clips("啃食");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_报纸 = Kit.Clips("报纸");
            ai.音效_倒地 = Kit.Clips("倒地");
            ai.音效_愤怒 = Kit.Clips("愤怒");
        });
        Register(d.gameObject);
    }

    /// <summary>Bites double with its helmet; now and then charges at ten times its speed and tackles.</summary>
    static void 橄榄球僵尸()
    {
        // run_attack and run_hit both raise RUN_ATTACK at 0.2, and run_redy ends with
        // RUN_REDY_END.
        Data_单位主属性 d = Zombie("橄榄球僵尸",
            "stand0 1 loop; walk0 1.5 loop; attack0 0.8 ATTACK@0.4 ATTACK_END@end; death0 1.2 DEATH_SOUND@0.8 DEATH@end; " +
            "hit0 0.3 HIT_END@end; bhit0 0.5 HIT_END@end; yj0 1 loop; run_redy0 0.8 RUN_REDY_END@end; run0 0.5 loop; " +
            "run_attack0 0.6 RUN_ATTACK@0.2 RUN_ATTACK_END@end; run_hit0 0.8 RUN_ATTACK@0.2 RUN_ATTACK_END@end",
            僵尸插槽 + " 橄榄球头盔");
        Kit.Add<AI_橄榄球僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            // The special attack's timer caps at 8. Its armour limb is the helmet registered in
            // Zombies, and 音效_防具攻击 is a sound only this zombie is given.
            ai.攻击_特殊间隔上限 = 8;
            ai.物体_断肢_胳膊 = All["断肢_胳膊"];
            ai.物体_断肢_头部 = All["断肢_头部"];
            ai.物体_断肢_防具 = All["断肢_橄榄球头盔"];
            ai.音效_防具攻击 = Kit.Clips("头盔撞击");
            ai.音效_攻击 = Kit.Clips("啃食");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_防具 = Kit.Clips("防具");
            ai.音效_倒地 = Kit.Clips("倒地");
        });
        Register(d.gameObject);
    }

    /// <summary>Serves one ball down its row, then bites without its racket.</summary>
    static void 网球僵尸()
    {
        Data_子弹主属性 ball = Kit.Bullet("网球");
        Kit.Add<BAI_网球僵尸子弹>(ball.gameObject, b => { b.Data_主属性 = ball; b.音效_攻击 = Kit.Clips("网球命中"); });
        Register(ball.gameObject);

        // Its slot list drops 防具, adds 网球拍 in front and 帽子 before 头发. Its spell raises SPELL at
        // 0.7 of a 1.2 clip.
        Data_单位主属性 d = Zombie("网球僵尸",
            "stand0 1 loop; walk0 2 loop; attack0-2 0.8 ATTACK@0.4 ATTACK_END@end; death0 1.2 DEATH_SOUND@0.8 DEATH@end; " +
            "hit0 0.3 HIT_END@end; bhit0 0.5 HIT_END@end; yj0 1 loop; spell0 1.2 SPELL@0.7 SPELL_END@end",
            "网球拍 右胳膊 右小胳膊 右手 头部 右眼 右眼珠 左眼 左眼珠 嘴 帽子 头发");
        Kit.Add<AI_网球僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            // Starts with 技能_技能充能 set, and gets the ball built above as 物体_子弹.
            ai.技能_技能充能 = true;
            ai.物体_断肢_胳膊 = All["断肢_胳膊"];
            ai.物体_断肢_头部 = All["断肢_头部"];
            ai.物体_子弹 = ball.gameObject;
            ai.音效_攻击 = Kit.Clips("啃食");
            ai.音效_技能 = Kit.Clips("发球");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_倒地 = Kit.Clips("倒地");
        });
        Register(d.gameObject);
    }

    /// <summary>Stomps (camera shake), smashes a row of plants, roars and rages below half its HP.</summary>
    static void 巨人僵尸()
    {
        // The walk clip raises WALK1 at 0.2 and WALK0 at 1.4 of its 2-long loop. Only seven face
        // slots are listed, with no arm or armour slot.
        Data_单位主属性 d = Zombie("巨人僵尸",
            "stand0 1 loop; walk0 2 loop WALK1@0.2 WALK0@1.4; attack0 1.5 ATTACK@0.9 ATTACK_END@end; " +
            "death0 2 DEATH_SOUND@1.5 DEATH@end; spell0 2 SPELL@1 SPELL_END@end; hit0 0.3 HIT_END@end; bhit0 0.5 HIT_END@end; yj0 1 loop",
            "头部 右眼 右眼珠 左眼 左眼珠 眉毛 嘴");
        Kit.Add<AI_巨人僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.速度_速度倍率 = 0;
            // Its head limb is 断肢_巨人头部, and it is given no arm or armour limb.
            ai.物体_断肢_头部 = All["断肢_巨人头部"];
            ai.音效_攻击 = Kit.Clips("巨人砸击");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_吼叫 = Kit.Clips("吼叫");
            ai.音效_脚步 = Kit.Clips("脚步");
            ai.音效_倒地 = Kit.Clips("倒地");
        });
        Register(d.gameObject);
    }

    /// <summary>Sprays weed killer: every plant ahead within range in its row is poisoned for 5 s.</summary>
    static void 园丁僵尸()
    {
        // Four walk variants and two each of death, hit and heavy-hit; its slots add 胡子 and 帽子.
        // Its attack sound is 喷洒 where the others use 啃食.
        Data_单位主属性 d = Zombie("园丁僵尸",
            "stand0 1 loop; walk0-3 2 loop; attack0 1.2 ATTACK@0.6 ATTACK_END@end; death0-1 1.2 DEATH_SOUND@0.8 DEATH@end; " +
            "hit0-1 0.3 HIT_END@end; bhit0-1 0.5 HIT_END@end; yj0 1 loop",
            僵尸插槽 + " 胡子 帽子");
        Kit.Add<AI_园丁僵尸>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.物体_断肢_胳膊 = All["断肢_胳膊"];
            ai.物体_断肢_头部 = All["断肢_头部"];
            ai.音效_攻击 = Kit.Clips("喷洒");
            ai.音效_断肢 = Kit.Clips("断肢");
            ai.音效_倒地 = Kit.Clips("倒地");
        });
        Register(d.gameObject);
    }
}
