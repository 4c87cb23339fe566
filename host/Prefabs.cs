// The prefabs the project's assets would hold, built in code with placeholder art and skeleton data.
// Each group (plants, zombies, cards) lives in a file of its own; all go into one registry by name.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    /// <summary>
    /// The registry is keyed by GameObject name. Register writes through the indexer, so a second
    /// object with the same name replaces the first.
    /// </summary>
    public static readonly Dictionary<string, GameObject> All = new Dictionary<string, GameObject>();
    static bool built;

    /// <summary>
    /// Builds on first use; a name never registered makes the indexer throw KeyNotFoundException.
    /// </summary>
    public static GameObject Get(string name) { Build(); return All[name]; }

    /// <summary>Builds every prefab once and registers the Resources the scripts load.</summary>
    public static void Build()
    {
        // The flag is set before building, so a call made during the build returns at once instead
        // of starting over.
        if (built) return;
        built = true;
        Engine.Asset(() =>
        {
            // Common runs first because plant builders read its 阳光, 叶绿素 and 升级效果 entries from All.
            Common();
            Plants();
            Zombies();
            Cards();
            return 0;
        });
        // Maps Resources folder names to objects built above.
        Resources.Folder["Obj_伤害文字"] = new Object[] { All["伤害文字"] };
        Resources.Folder["Buff_绿化带效果"] = new Object[] { All["Buff_绿化带效果"] };
        // Fifteen sprites, UI_卡槽_0 to UI_卡槽_14; CardObject starts each card on the last one.
        var 卡槽 = new Object[15];
        for (int i = 0; i < 卡槽.Length; i++) 卡槽[i] = Kit.Sprite("UI_卡槽_" + i);
        Resources.Folder["UI_卡槽"] = 卡槽;
        // Nineteen sprites, UI_对话框_0 to UI_对话框_18.
        var 对话框 = new Object[19];
        for (int i = 0; i < 对话框.Length; i++) 对话框[i] = Kit.Sprite("UI_对话框_" + i);
        Resources.Folder["UI_对话框"] = 对话框;
    }

    /// <summary>
    /// Returns the object so a caller can register and keep it in one expression.
    /// </summary>
    static GameObject Register(GameObject go) => All[go.name] = go;

    static void Common()
    {
        GameObject text = Kit.Obj("伤害文字");
        // The Text component is added here and handed to Data_伤害文字 as UI_文字.
        Kit.Add<Data_伤害文字>(text).UI_文字 = Kit.Add<Text>(text);
        Register(text);
        Register(Kit.Effect("升级效果"));

        // The sun pickup is tagged 阳光, sits on the pickup layer and has a 1.2 square box. It is
        // worth 25, and its 位置_Y落点 is -3.
        GameObject sun = Kit.Obj("阳光");
        sun.tag = "阳光";
        sun.layer = Kit.拾取层;
        Kit.Box(sun, 1.2f, 1.2f);
        Kit.Add<Data_阳光>(sun, d =>
        {
            d.属性_阳光值 = 25;
            d.图像_阳光核心 = Kit.Add<SpriteRenderer>(Kit.Obj("阳光核心", sun.transform), r => r.sprite = Kit.Sprite("阳光核心"));
            d.图像_阳光光芒 = Kit.Add<SpriteRenderer>(Kit.Obj("阳光光芒", sun.transform), r => r.sprite = Kit.Sprite("阳光光芒"));
            d.位置_Y落点 = -3;
            d.音效_收集 = Kit.Clips("收集阳光");
        });
        Register(sun);

        // Built like the sun and also worth 25, but it sets no 位置_Y落点.
        GameObject leaf = Kit.Obj("叶绿素");
        leaf.tag = "叶绿素";
        leaf.layer = Kit.拾取层;
        Kit.Box(leaf, 1.2f, 1.2f);
        Kit.Add<Data_叶绿素>(leaf, d =>
        {
            d.属性_叶绿素值 = 25;
            d.图像_叶绿素核心 = Kit.Add<SpriteRenderer>(Kit.Obj("叶绿素核心", leaf.transform), r => r.sprite = Kit.Sprite("叶绿素核心"));
            d.图像_叶绿素光芒 = Kit.Add<SpriteRenderer>(Kit.Obj("叶绿素光芒", leaf.transform), r => r.sprite = Kit.Sprite("叶绿素光芒"));
            d.音效_收集 = Kit.Clips("收集叶绿素");
        });
        Register(leaf);
    }

    static void 豌豆射手()
    {
        Data_子弹主属性 pea = Kit.Bullet("豌豆");
        Kit.Add<BAI_豌豆射手子弹>(pea.gameObject, b => { b.Data_主属性 = pea; b.音效_攻击 = Kit.Clips("豌豆命中"); });
        Register(pea.gameObject);

        // Writes its whole clip list instead of using 出场 and 受击, with several attack, hit and
        // death variants.
        Data_单位主属性 d = Plant("豌豆射手", "redy0 1 REDY_END@end; stand0 1 loop; attack0-3 0.6 ATTACK@0.3 ATTACK_END@end; yj0 1 loop; hit0-2 0.3 HIT_END@end; bhit0-2 0.5 HIT_END@end; death0-3 0.8 DEATH@end");
        Kit.Add<AI_豌豆射手>(d.gameObject, ai =>
        {
            ai.Data_主属性 = d;
            ai.Data_等级 = Kit.Add<SpriteRenderer>(Kit.Obj("等级", d.transform, 0, 1.6f));
            ai.图像_1级 = Kit.Sprite("等级_1");
            ai.图像_2级 = Kit.Sprite("等级_2");
            ai.图像_3级 = Kit.Sprite("等级_3");
            ai.图像_4级 = Kit.Sprite("等级_4");
            ai.物体_子弹 = pea.gameObject;
            ai.物体_升级 = All["升级效果"];
            ai.音效_攻击 = Kit.Clips("豌豆发射");
            ai.音效_升级 = Kit.Clips("升级");
        });
        Register(d.gameObject);
    }

    /// <summary>The common zombie's limbs and body; 路障 and 铁桶 are the same with armour.</summary>
    static void 普通僵尸()
    {
        // The four limbs are registered before the loop, whose scripts read them from All.
        Register(Kit.Limb("断肢_胳膊"));
        Register(Kit.Limb("断肢_头部"));
        Register(Kit.Limb("断肢_路障"));
        Register(Kit.Limb("断肢_铁桶"));
        foreach (string name in new[] { "普通僵尸", "路障僵尸", "铁桶僵尸" })
        {
            Data_单位主属性 d = Zombie(name, 僵尸动画, 僵尸插槽);
            Kit.Add<AI_普通僵尸>(d.gameObject, ai =>
            {
                ai.Data_主属性 = d;
                ai.物体_断肢_胳膊 = All["断肢_胳膊"];
                ai.物体_断肢_头部 = All["断肢_头部"];
                // Only 铁桶僵尸 gets the bucket limb; 普通僵尸 and 路障僵尸 both get 断肢_路障.
                ai.物体_断肢_防具 = name == "铁桶僵尸" ? All["断肢_铁桶"] : All["断肢_路障"];
                ai.音效_攻击 = Kit.Clips("啃食");
                ai.音效_断肢 = Kit.Clips("断肢");
                ai.音效_防具 = Kit.Clips("防具");
                ai.音效_倒地 = Kit.Clips("倒地");
            });
            Register(d.gameObject);
        }
    }

    /// <summary>
    /// Shared by the 普通, 路障, 铁桶 and 旗帜 zombies. The attack clip raises ATTACK_T at 0.5, between
    /// ATTACK and ATTACK_END.
    /// </summary>
    public const string 僵尸动画 = "stand0 1 loop; walk0-4 2 loop; attack0-3 0.8 ATTACK@0.4 ATTACK_T@0.5 ATTACK_END@end; death0-2 1.2 DEATH_SOUND@0.8 DEATH@end; hit0-2 0.3 HIT_END@end; bhit0-2 0.5 HIT_END@end; yj0 1 loop";
}
