// The start's player: runs frames at a fixed step, turns typed commands into the mouse and UI input
// the scripts read, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>What the scene wires to each button or toggle press, and to each value change.</summary>
    public static readonly Dictionary<string, Action<string>> Press = new Dictionary<string, Action<string>>();
    public static readonly Dictionary<string, Action<string>> Set = new Dictionary<string, Action<string>>();
    /// <summary>What `show` reads beyond the units: the scene's texts, toggles and panels by name.</summary>
    public static readonly List<(string name, Func<string> value)> View = new List<(string, Func<string>)>();

    /// <summary>
    /// Off-screen mouse position, so frames between clicks hover over nothing.
    /// </summary>
    static readonly Vector3 away = new Vector3(-1000, -1000, 0);

    public static void Start(string scene)
    {
        // Scenes are registered before the load asks for one by name.
        Scenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>One frame, and one more when it loaded a scene, so that the screen shows settled.</summary>
    static void Settle()
    {
        // Engine.Loads counts scene loads. A change across the frame means this frame loaded a
        // scene, and the new scene gets one frame of its own.
        int loads = Engine.Loads;
        Engine.Frame();
        if (Engine.Loads != loads) Engine.Frame();
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static void Click(float x, float y)
    {
        // Position and button are set before the frame, so scripts reading Input during it see the
        // click.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtonUp = true;
        Settle();
        Engine.Frame(); // the mouse rests a frame where it clicked, over what the click made, as a hand would
        // Parks the mouse so later frames neither hover over nor re-hit the clicked spot.
        Input.mousePosition = away;
    }

    /// <summary>Runs one typed command; returns what it prints, or null at quit.</summary>
    public static string Command(string line)
    {
        // A count of 3 keeps the rest of the line whole as the third part, so "press x a b" passes
        // "a b" as the argument.
        string[] p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return "";
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
        try
        {
            switch (p[0])
            {
                case "quit": return null;
                // The echo repeats the argument as typed, not the parsed float.
                case "wait": Wait(F(1)); return $"waited {p[1]} s";
                case "click": Click(F(1), F(2)); return $"clicked ({p[1]}, {p[2]})";
                case "show": return Show();
                case "press":
                case "set":
                    var table = p[0] == "press" ? Press : Set;
                    // A missing or unknown name lists the controls that table holds now.
                    if (p.Length < 2 || !table.ContainsKey(p[1]))
                        return $"no control '{(p.Length > 1 ? p[1] : "")}' to {p[0]} here: " + string.Join(" ", table.Keys);
                    // Without an argument the action gets an empty string.
                    table[p[1]](p.Length > 2 ? p[2] : "");
                    Settle();
                    return $"{p[0]} {p[1]}" + (p.Length > 2 ? " " + p[2] : "");
                default: return "commands: wait <s>, click <x> <y>, press <control> [arg], set <control> <value>, show, quit";
            }
        }
        catch (Refusal r) { return r.Message; }
        catch (FormatException) { return "a number was expected: " + line; }
        catch (IndexOutOfRangeException) { return "an argument is missing: " + line; }
    }

    /// <summary>A press the screen does not allow (a hidden control, an unknown card).</summary>
    public class Refusal : Exception { public Refusal(string message) : base(message) { } }

    /// <summary>Wires a control that can be pressed or set only while its object is shown.</summary>
    public static void Wire(Dictionary<string, Action<string>> table, string name, GameObject where, Action<string> act) =>
        table[name] = arg =>
        {
            // Checked on each call, not at wiring, so the same name refuses whenever its object is
            // hidden.
            if (!where.activeInHierarchy) throw new Refusal($"'{name}' is not on the screen now");
            act(arg);
        };

    /// <summary>
    /// At most two decimals, trailing zeros dropped: 3f gives "3", 1.256f gives "1.26".
    /// </summary>
    public static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    public static string Show()
    {
        var s = new StringBuilder();
        Manager_游戏管理器 gm = Manager_游戏管理器.GetManager;
        // Scenes without a game manager print "-" for the speed.
        s.AppendLine($"scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}  time {N(Time.time)} s  game speed {(gm != null ? N(gm.游戏属性_游戏速度) : "-")}");
        foreach (var (name, value) in View)
        {
            string v = value();
            // A View entry returning null is left out of the listing.
            if (v != null) s.AppendLine($"{name}: {v}");
        }
        // Inactive units are not listed.
        var units = Engine.Objects.Select(o => o.GetComponent<Data_单位主属性>()).Where(u => u != null && u.gameObject.activeInHierarchy).ToList();
        s.AppendLine($"units ({units.Count}):");
        foreach (Data_单位主属性 u in units)
        {
            string anim = u.Data_Arm != null ? u.Data_Arm.animation.lastAnimationName : "-";
            // Each extra appears only when set, so plain units keep a short line.
            string extra = (u.抗性_防具_生命值上限 > 0 ? $" armour {N(u.抗性_防具_生命值)}/{N(u.抗性_防具_生命值上限)}" : "")
                + (u.经验_经验值 > 0 || u.经验_等级 > 0 ? $" exp {N(u.经验_经验值)} level {u.经验_等级}" : "")
                + (u.装备_名字 != null && u.装备_名字 != "" ? $" equipment {u.装备_名字}" : "")
                + (u.状态_晕厥 > 0 ? $" stunned {N(u.状态_晕厥)}" : "")
                + (u.状态_中毒_除草剂 > 0 ? $" poisoned {N(u.状态_中毒_除草剂)}" : "")
                + (u.状态_水壶 > 0 ? $" watered {N(u.状态_水壶)}" : "")
                + (u.状态_旗帜 > 0 ? " flag-buffed" : "")
                + (u.状态_巨人狂暴 > 0 ? " raging" : "")
                + (u.状态_Buff_绿化带 > 0 ? " green-belt" : "")
                + Bar(u.GetComponent<Data_生命值条>())
                + Slots(u.Data_Arm);
            s.AppendLine($"  {u.属性_名字} side {u.判断_阵营} row {u.判断_行} x {N(u.transform.position.x)} y {N(u.transform.position.y)} HP {N(u.抗性_生命值)}/{N(u.抗性_生命值_上限)}{extra} anim {anim}");
        }
        // Root objects only, so a unit's bar and armature children are not counted. Equal
        // descriptions group into one "×n" entry, and Field runs once to filter and once to group.
        var others = Engine.Objects.Where(o => o.transform.parent == null && o.GetComponent<Data_单位主属性>() == null && Field(o) != null)
            .GroupBy(Field).Select(g => $"{g.Key} ×{g.Count()}").ToList();
        Manager_镜头管理器 camera = Manager_镜头管理器.GetManager;
        // The camera is printed only while it is off its rest position.
        if (camera != null && Vector3.Distance(camera.transform.position, camera.震动_原位) > 0)
            s.AppendLine($"camera: shaken to ({N(camera.transform.position.x)}, {N(camera.transform.position.y)}), off its rest ({N(camera.震动_原位.x)}, {N(camera.震动_原位.y)})");
        s.AppendLine("on the field: " + (others.Count > 0 ? string.Join(", ", others) : "nothing else"));
        s.AppendLine("ad calls: " + (AndroidJavaClass.Calls.Count > 0 ? string.Join(", ", AndroidJavaClass.Calls) : "none"));
        if (Engine.Errors.Count > 0) s.AppendLine("script errors: " + Engine.Errors.Count + " (last: " + Engine.Errors.Last() + ")");
        return s.ToString().TrimEnd();
    }

    /// <summary>How a player would name a thing on the field that is not a unit.</summary>
    static string Field(GameObject o)
    {
        // The first matching component names the object, so the order of these checks decides the
        // name. "(Clone)" is stripped so instances of one prefab group together.
        if (o.GetComponent<Data_子弹主属性>() != null) return "bullet " + o.name.Replace("(Clone)", "");
        string at = $" at ({N(o.transform.position.x)}, {N(o.transform.position.y)})";
        // Suns and chlorophyll carry their position, so they group only when they lie on the same
        // spot.
        if (o.GetComponent<Data_阳光>() != null) return "sun " + o.GetComponent<Data_阳光>().属性_阳光类型 + at;
        if (o.GetComponent<Data_叶绿素>() != null) return "chlorophyll " + o.GetComponent<Data_叶绿素>().属性_叶绿素类型 + at;
        if (o.GetComponent<Data_技能主属性>() != null) return "skill " + o.name.Replace("(Clone)", "");
        if (o.GetComponent<Data_装备主属性>() != null) return "equipment " + o.GetComponent<Data_装备主属性>().属性_名字;
        if (o.GetComponent<Data_断肢主属性>() != null) return "limb " + o.name.Replace("(Clone)", "");
        if (o.GetComponent<Data_伤害文字>() != null) return "damage number " + o.GetComponent<Data_伤害文字>().UI_文字.text;
        if (o.GetComponent<Data_效果动画主属性>() != null || o.GetComponent<Data_动画结束销毁>() != null || o.GetComponent<Data_动画控制>() != null)
            return "effect " + o.name.Replace("(Clone)", "");
        if (o.GetComponent<Buff_绿化带效果>() != null || o.GetComponent<Buff_水壶效果>() != null) return "buff effect " + o.name.Replace("(Clone)", "");
        return null;
    }

    /// <summary>The health bar's fill (and the armour bar's) while the bar is shown.</summary>
    static string Bar(Data_生命值条 bar)
    {
        // A hidden bar prints nothing.
        if (bar == null || !bar.UI_生命值.gameObject.activeSelf) return "";
        return $" bar {N(bar.UI_生命值条_生命值.fillAmount)}" + (bar.Data_主属性.抗性_防具_生命值上限 > 0 ? $" armour bar {N(bar.UI_防具_生命值.fillAmount)}" : "");
    }

    /// <summary>The slots that show other than their first display (limbs lost, cracks, glow).</summary>
    static string Slots(DragonBones.UnityArmatureComponent arm)
    {
        if (arm == null) return "";
        // Display index 0 is the slot's first display. A hidden slot (-1) shows as "=-1".
        var changed = arm.armature.Slots.Where(x => x.displayIndex != 0).Select(x => $"{x.name}={x.displayIndex}").ToList();
        return changed.Count > 0 ? " slots " + string.Join(",", changed) : "";
    }

    /// <summary>
    /// A missing object counts as closed.
    /// </summary>
    public static string On(GameObject o) => o != null && o.activeInHierarchy ? "open" : "closed";
}
