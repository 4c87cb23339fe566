// The start's building blocks: what the Unity editor and the project's assets would give each prefab
// and scene (objects, colliders, placeholder skeleton data, blank sprites, silent clips).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Assembles the scene's objects in code: the layer collision table, named objects with components
/// and box colliders, a shared sprite cache, short audio clips, skeleton data read from a compact
/// text form, and the bodies of units, bullets, effects and limbs. Unit, Bullet and Effect each
/// parse their animations with Skeleton, which relies on Expand for numbered ranges, and hang the
/// result under an Arm child. Unit also adds a click box and a health bar, and fills current health
/// and armour only after the caller's stats have run.
/// </summary>
public static class Kit
{
    // Layers of the project's settings beside the ones the code sets (6/7, 10/11, 12/13, 15/16).
    public const int 点击层 = 8, 格子层 = 9, 技能层 = 14, 行层 = 17, 列层 = 18, 边缘层 = 19, 失败层 = 20, 拾取层 = 21;

    /// <summary>The collision matrix of the project's settings.</summary>
    public static void Layers()
    {
        int[] units = { 6, 7, 10, 11 };
        // Each key lists the layers it meets, and a pair counts if either layer lists the other,
        // so each pair needs listing only once. Unit layers have no key, so (6, 6) is never listed
        // and units do not collide with each other.
        var sees = new Dictionary<int, int[]>
        {
            [0] = new int[0],
            [点击层] = new[] { 格子层 },
            [格子层] = new[] { 点击层 },
            [行层] = new[] { 6, 10, 技能层 },
            [列层] = units,
            [边缘层] = new[] { 12, 13 },
            [失败层] = new[] { 10, 11 },
            [拾取层] = new int[0],
            [12] = units.Concat(new[] { 边缘层 }).ToArray(),
            [13] = units.Concat(new[] { 边缘层 }).ToArray(),
            [15] = units,
            [16] = units,
            [技能层] = units.Concat(new[] { 行层 }).ToArray(),
        };
        // Every one of the 32 × 32 pairs is set here, so a pair the table leaves out is set to
        // ignore rather than kept at an earlier setting.
        for (int a = 0; a < 32; a++)
            for (int b = 0; b < 32; b++)
            {
                bool see = (sees.TryGetValue(a, out int[] x) && x.Contains(b)) || (sees.TryGetValue(b, out int[] y) && y.Contains(a));
                Physics2D.IgnoreLayerCollision(a, b, !see);
            }
    }

    /// <summary>
    /// ToList takes the children at the call, so the sequence does not follow later reparenting or
    /// destruction while the caller walks it.
    /// </summary>
    public static IEnumerable<Transform> Children(this Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // With false, x and y stay local coordinates under the parent instead of being converted
        // to hold a world position; with no parent they are world coordinates.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static BoxCollider2D Box(GameObject go, float w, float h, float ox = 0, float oy = 0) =>
        Add<BoxCollider2D>(go, b => { b.size = new Vector2(w, h); b.offset = new Vector2(ox, oy); });

    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// The first request for a name creates and stores the sprite; later requests for that name
    /// return the same instance.
    /// </summary>
    public static Sprite Sprite(string name) => sprites.TryGetValue(name, out Sprite s) ? s : sprites[name] = new Sprite(name);

    public static List<AudioClip> Clips(string name) => new List<AudioClip> { new AudioClip(name, 0.5f) };

    /// <summary>
    /// Placeholder skeleton data. Each entry: "name[a-b] length [loop] [EVENT@time ...]"; "@end" is the
    /// animation's length. Slots: one name each.
    /// </summary>
    public static SkeletonData Skeleton(string animations, string slots = "")
    {
        var data = new SkeletonData();
        foreach (string entry in animations.Split(';').Select(e => e.Trim()).Where(e => e != ""))
        {
            string[] parts = entry.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Parsed with the invariant culture so "0.8" reads the same on any locale; an entry
            // with no length token throws.
            float length = float.Parse(parts[1], CultureInfo.InvariantCulture);
            bool loop = parts.Contains("loop");
            var events = parts.Skip(2).Where(p => p.Contains('@')).Select(p =>
            {
                string[] e = p.Split('@');
                return (e[1] == "end" ? length : float.Parse(e[1], CultureInfo.InvariantCulture), e[0]);
            }).ToArray();
            // Every expanded name gets the same tuple; a repeated name later in the text replaces
            // the earlier one.
            foreach (string name in Expand(parts[0])) data.animations[name] = (length, loop, events);
        }
        data.slots.AddRange(slots.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return data;
    }

    /// <summary>
    /// Turns a trailing digit range into one name per number: "hit2-4" gives hit2, hit3, hit4, and
    /// "a01-03" gives a1, a2, a3 because the numbers are parsed as integers.
    /// </summary>
    static IEnumerable<string> Expand(string name)
    {
        int dash = name.LastIndexOf('-');
        // No dash, a dash at position 0, or a non-digit before the dash leaves the name unchanged.
        if (dash < 1 || !char.IsDigit(name[dash - 1])) { yield return name; yield break; }
        int start = dash - 1;
        while (start > 0 && char.IsDigit(name[start - 1])) start--;
        // The text after the dash must be a whole integer or int.Parse throws; if from exceeds to,
        // no names are yielded at all.
        int from = int.Parse(name.Substring(start, dash - start)), to = int.Parse(name.Substring(dash + 1));
        for (int i = from; i <= to; i++) yield return name.Substring(0, start) + i;
    }

    /// <summary>The armature child: a SortingGroup and the skeleton with a renderer per slot.</summary>
    public static UnityArmatureComponent Arm(GameObject parent, SkeletonData data)
    {
        GameObject go = Obj("Arm", parent.transform);
        // The SortingGroup sits on the same object as the armature, which is where the bullet
        // scripts look it up to set their sortingOrder.
        Add<SortingGroup>(go);
        var arm = Add<UnityArmatureComponent>(go);
        arm.Build(data);
        return arm;
    }

    /// <summary>The common body of a unit: Data_单位主属性 first, collider, body marker, armature, click box.</summary>
    public static Data_单位主属性 Unit(string name, int side, SkeletonData skeleton, Action<Data_单位主属性> stats)
    {
        GameObject go = Obj(name);
        // Side 1 goes on layer 6 and every other side on 10; only layer 10 meets the fail line,
        // while the row strips meet both.
        go.layer = side == 1 ? 6 : 10;
        var data = Add<Data_单位主属性>(go);
        Box(go, 0.6f, 0.5f, 0, 0.3f);
        Add<Rigidbody2D>(go);
        data.Data_Arm = Arm(go, skeleton);
        // The click box is a separate child on 点击层, which meets only grid cells, so it never
        // touches units or bullets.
        GameObject click = Obj("点击碰撞", go.transform);
        click.tag = "点击碰撞";
        click.layer = 点击层;
        Box(click, 1, 1.1f, 0, 0.65f);
        data.属性_名字 = name;
        data.判断_阵营 = side;
        data.移动_前进方向 = side == 1 ? 1 : -1;
        data.抗性_力度 = 10;
        data.抗性_击退 = 1;
        data.抗性_伤害_毒素 = 1;
        data.判断_碰撞范围 = 0.3f;
        data.判断_身高 = 1.5f;
        data.判断_体型 = 1;
        if (side == 1)
        {
            data.种植_地面 = true;
            data.种植_普通 = true;
            data.地形适性_土地 = 1;
        }
        stats(data);
        // Current health and armour start full from the maxima that stats set, so stats needs to
        // set only the caps.
        data.抗性_生命值 = data.抗性_生命值_上限;
        data.抗性_防具_生命值 = data.抗性_防具_生命值上限;
        HealthBar(data);
        return data;
    }

    /// <summary>A unit's health bar (Data_生命值条 with its images).</summary>
    static void HealthBar(Data_单位主属性 data)
    {
        GameObject bar = Obj("UI_生命值", data.transform, 0, -0.3f);
        // The bar component goes on the unit's root, while its images are children of the bar
        // object placed 0.3 below the unit's origin.
        Add<Data_生命值条>(data.gameObject, b =>
        {
            b.Data_主属性 = data;
            b.UI_生命值 = bar.transform;
            b.UI_生命值条_生命值 = Add<UnityEngine.UI.Image>(Obj("生命值", bar.transform));
            b.UI_生命值条_伤害过渡 = Add<UnityEngine.UI.Image>(Obj("伤害过渡", bar.transform));
            b.UI_生命值条_治疗过渡 = Add<UnityEngine.UI.Image>(Obj("治疗过渡", bar.transform));
            b.UI_防具_生命值 = Add<UnityEngine.UI.Image>(Obj("防具", bar.transform));
            b.UI_防具_伤害过渡 = Add<UnityEngine.UI.Image>(Obj("防具伤害过渡", bar.transform));
            b.UI_防具_治疗过渡 = Add<UnityEngine.UI.Image>(Obj("防具治疗过渡", bar.transform));
        });
    }

    /// <summary>A bullet's body: Data_子弹主属性, one box, the armature with zd_stand / zd_death.</summary>
    public static Data_子弹主属性 Bullet(string name)
    {
        GameObject go = Obj(name);
        var data = Add<Data_子弹主属性>(go);
        data.Data_Col = Box(go, 0.3f, 0.5f, 0, 0.3f);
        Add<Rigidbody2D>(go);
        // zd_death fires DEATH at its end, which the bullet scripts answer by destroying the
        // bullet.
        data.Data_Arm = Arm(go, Skeleton("zd_stand 0.5 loop; zd_death 0.3 DEATH@end"));
        return data;
    }

    /// <summary>A one-shot effect that plays its animation and goes (Data_效果动画主属性).</summary>
    public static GameObject Effect(string name, float length = 0.5f)
    {
        GameObject go = Obj(name);
        var fx = Add<Data_效果动画主属性>(go);
        // The length is written with the invariant culture so Skeleton parses it back; DEATH fires
        // when play ends.
        fx.Data_Arm = Arm(go, Skeleton($"play {length.ToString(CultureInfo.InvariantCulture)} DEATH@end"));
        fx.属性_初始动画 = "play";
        return go;
    }

    /// <summary>A limb that flies off (Data_断肢主属性 with its sprite child).</summary>
    public static GameObject Limb(string name)
    {
        GameObject go = Obj(name);
        var limb = Add<Data_断肢主属性>(go);
        GameObject image = Obj("图像", go.transform);
        Add<SpriteRenderer>(image, s => s.sprite = Sprite(name));
        limb.图像 = image.transform;
        limb.尺寸 = 1;
        limb.Y厚度 = 0.2f;
        return go;
    }
}
