// The skills', equipment's and pickups' prefabs (sun, chlorophyll, buff effects, shovel effect).
using UnityEngine;

public static partial class Prefabs
{
    static void Cards()
    {
        // Skills: placed by Data_UI_卡牌 at the cell's foot (行Y - 0.3); the box sits on the row so the row strip sets 判断_行.
        Data_技能主属性 rake = Skill("钉耙", "attack 0.8 ATTACK@0.4 DEATH@end", 4);
        rake.攻击_伤害 = 100; rake.攻击_力度 = 20; rake.攻击_击退 = 1;
        Kit.Add<AI_钉耙>(rake.gameObject, ai => { ai.Data_主属性 = rake; ai.音效_攻击 = Kit.Clips("钉耙"); });
        Register(rake.gameObject);

        GameObject water = Buff("Buff_水壶效果");
        Kit.Add<Buff_水壶效果>(water);
        Register(water);
        Data_技能主属性 can = Skill("水壶", "attack 1 SOUND@0.1 ATTACK@0.5 DEATH@end", 4);
        Kit.Add<AI_水壶>(can.gameObject, ai => { ai.Data_主属性 = can; ai.物体_特效_水壶 = water; ai.音效_攻击 = Kit.Clips("浇水"); });
        Register(can.gameObject);

        Data_子弹主属性 bolt = Kit.Bullet("繁花轰击子弹");
        bolt.gameObject.layer = 12; // the skill sets 判断_阵营 only: the prefab's layer lets it meet units
        Kit.Add<BAI_繁花轰击子弹>(bolt.gameObject, b => { b.Data_主属性 = bolt; b.音效_攻击 = Kit.Clips("繁花轰击命中"); });
        Register(bolt.gameObject);
        // It rises by 1 at Start: the box's offset keeps it on its own row.
        Data_技能主属性 blast = Skill("繁花轰击", "stand 1 loop", 1, -0.7f);
        blast.攻击_伤害 = 60; blast.攻击_力度 = 10; blast.攻击_击退 = 0.5f;
        Kit.Add<AI_繁花轰击>(blast.gameObject, ai => { ai.Data_主属性 = blast; ai.Data_Arm = blast.Data_Arm; ai.物体_子弹 = bolt.gameObject; ai.音效_攻击 = Kit.Clips("繁花轰击"); });
        Register(blast.gameObject);

        Register(Kit.Obj("冰柜")); // instant card (属性_立即使用): Data_UI_卡牌 does the work

        // Equipment: follows its unit (Data_装备主属性.Data_主属性, set by the card) while the unit's 装备_名字 is its name.
        Equipment<AI_绿叶印记>("绿叶印记", (ai, d) => ai.Data_主属性 = d);
        Equipment<AI_坚果壳>("坚果壳", (ai, d) => ai.Data_主属性 = d);
        Equipment<AI_插花>("插花", (ai, d) => ai.Data_主属性 = d);
        Equipment<AI_锯齿叶>("锯齿叶", (ai, d) => ai.Data_主属性 = d);

        GameObject belt = Buff("Buff_绿化带效果");
        Kit.Add<Buff_绿化带效果>(belt);
        Register(belt);

        Register(Kit.Effect("铲子")); // what the shovel card leaves on the cell it clears
        Register(Kit.Obj("绿化带")); // the passive cards: each has an object of its own, which nothing places
        Register(Kit.Obj("晋升"));
    }

    static Data_技能主属性 Skill(string name, string animations, float width, float offsetY = 0.3f)
    {
        GameObject go = Kit.Obj(name);
        go.layer = Kit.技能层;
        var d = Kit.Add<Data_技能主属性>(go);
        Kit.Box(go, width, 0.5f, 0, offsetY);
        Kit.Add<Rigidbody2D>(go);
        d.Data_Arm = Kit.Arm(go, Kit.Skeleton(animations, "图像"));
        d.判断_阵营 = 1;
        return d;
    }

    /// <summary>A buff's effect: child 0 is the picture the script shows or hides by 设置_显示效果.</summary>
    static GameObject Buff(string name)
    {
        GameObject go = Kit.Obj(name);
        Kit.Add<SpriteRenderer>(Kit.Obj("效果", go.transform, 0, 0.5f), r => r.sprite = Kit.Sprite(name));
        return go;
    }

    static void Equipment<T>(string name, System.Action<T, Data_装备主属性> wire) where T : Component
    {
        GameObject go = Kit.Obj(name);
        var d = Kit.Add<Data_装备主属性>(go, e => e.属性_名字 = name);
        Kit.Add<SpriteRenderer>(Kit.Obj("图像", go.transform, 0, 1), r => r.sprite = Kit.Sprite(name));
        Kit.Add<T>(go, ai => wire(ai, d));
        Register(go);
    }
}
