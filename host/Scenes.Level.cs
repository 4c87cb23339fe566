// The main menu, the level and the sandbox: menus, card selection, options, the lawn, the spawner.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The plant cards in display order. 豌豆战士 is not among them; Level inserts it right after these
    /// in its card list.
    /// </summary>
    public static readonly string[] 植物 = { "豌豆射手", "卷心菜投手", "西瓜投手", "竹笋炮手", "向日葵", "土豆地雷", "双生花", "坚果墙", "剑竹", "繁花守卫", "拳击白菜", "树苗" };
    public static readonly string[] 技能 = { "钉耙", "水壶", "繁花轰击", "冰柜" };
    public static readonly string[] 装备 = { "绿叶印记", "坚果壳", "插花", "锯齿叶" };
    public static readonly string[] 被动 = { "绿化带", "晋升" };
    public static readonly string[] 僵尸 = { "普通僵尸", "路障僵尸", "铁桶僵尸", "旗帜僵尸", "读报僵尸", "橄榄球僵尸", "网球僵尸", "巨人僵尸", "园丁僵尸" };
    /// <summary>
    /// The number of empty carry slots laid out in level mode; the sandbox fills the carry box with
    /// cards instead.
    /// </summary>
    const int 携带卡槽数 = 8;

    /// <summary>
    /// Makes a child with a Text. A Data_文字翻译 holding the English text is added only when en is
    /// given.
    /// </summary>
    static Text Label(Transform parent, string name, string text, string en = null, float x = 0, float y = 0)
    {
        GameObject go = Kit.Obj(name, parent, x, y);
        Text t = Kit.Add<Text>(go, c => c.text = text);
        if (en != null) Kit.Add<Data_文字翻译>(go).翻译En = en;
        return t;
    }

    static Toggle Toggle(Transform parent, string name, bool on)
    {
        var t = Kit.Add<Toggle>(Kit.Obj(name, parent));
        t.isOn = on;
        return t;
    }

    static Image Picture(Transform parent, string name) => Kit.Add<Image>(Kit.Obj(name, parent));

    static string OnOff(Toggle t) => t.isOn ? "on" : "off";

    /// <summary>
    /// Both language toggles start on. Each calls 事件_语言切换 with 0 or 1 when its value changes. The
    /// press commands only set a toggle on, and the view shows both states and the stored settings.
    /// </summary>
    static void MainMenu()
    {
        Begin();
        GameObject root = Kit.Obj("主界面UI");
        var menu = Kit.Add<Manager_主界面UI管理器>(root);
        menu.UI_选项框_语言_简体中文 = Toggle(root.transform, "简体中文", true);
        menu.UI_选项框_语言_English = Toggle(root.transform, "English", true);
        menu.UI_选项框_语言_简体中文.onValueChanged.AddListener(v => menu.事件_语言切换(0));
        menu.UI_选项框_语言_English.onValueChanged.AddListener(v => menu.事件_语言切换(1));
        Text title = Label(root.transform, "标题", "植物大战僵尸", "Plants vs. Zombies");
        Text start = Label(root.transform, "开始游戏", "开始游戏", "Start");
        Text sandbox = Label(root.transform, "沙盒模式", "沙盒模式", "Sandbox");
        Game.Wire(Game.Press, "关卡", root, a => menu.事件_场景切换(关卡));
        Game.Wire(Game.Press, "沙盒", root, a => menu.事件_场景切换(沙盒));
        Game.Wire(Game.Press, "简体中文", root, a => menu.UI_选项框_语言_简体中文.isOn = true);
        Game.Wire(Game.Press, "English", root, a => menu.UI_选项框_语言_English.isOn = true);
        Game.View.Add(("texts", () => $"{title.text} | {start.text} | {sandbox.text}"));
        Game.View.Add(("language toggles", () => $"简体中文 {OnOff(menu.UI_选项框_语言_简体中文)}, English {OnOff(menu.UI_选项框_语言_English)}"));
        Game.View.Add(("settings", Settings));
        Game.View.Add(("controls", () => "press 关卡 | 沙盒 | 简体中文 | English"));
    }

    /// <summary>
    /// Reads the stored settings with defaults: 设置_英语 is 0 when unset, and every other switch and
    /// both volumes are 1.
    /// </summary>
    static string Settings() =>
        $"设置_英语 {PlayerPrefs.GetInt("设置_英语", 0)}, 设置_显示生命值 {PlayerPrefs.GetInt("设置_显示生命值", 1)}, 设置_显示伤害 {PlayerPrefs.GetInt("设置_显示伤害", 1)}, " +
        $"设置_显示种植 {PlayerPrefs.GetInt("设置_显示种植", 1)}, 设置_显示效果 {PlayerPrefs.GetInt("设置_显示效果", 1)}, " +
        $"设置_音效 {Game.N(PlayerPrefs.GetFloat("设置_音效", 1))}, 设置_音乐 {Game.N(PlayerPrefs.GetFloat("设置_音乐", 1))}";

    /// <summary>A card with the images and texts Data_UI_卡牌 shows.</summary>
    static Data_UI_卡牌 CardObject(Transform parent, string name)
    {
        // Every card starts with the UI_卡槽_14 frame and a 属性_关联卡牌编号 of -1. Callers fill the rest,
        // or leave it empty as the carry placeholders are.
        GameObject go = Kit.Obj("卡牌_" + name, parent);
        Kit.Add<Image>(go, i => i.sprite = Kit.Sprite("UI_卡槽_14"));
        var card = Kit.Add<Data_UI_卡牌>(go);
        card.UI_阳光花费显示 = Label(go.transform, "阳光花费", "");
        card.UI_叶绿素花费显示 = Label(go.transform, "叶绿素花费", "");
        card.UI_图像_单位显示 = Picture(go.transform, "单位显示");
        card.UI_图像_冷却遮罩 = Picture(go.transform, "冷却遮罩");
        card.UI_图像_选择遮罩 = Picture(go.transform, "选择遮罩");
        card.UI_图像_选择显示 = Picture(go.transform, "选择显示");
        card.属性_关联卡牌编号 = -1;
        return card;
    }

    /// <summary>Fills a card with what its prefab and the game data say.</summary>
    static void Fill(Data_UI_卡牌 c, string name)
    {
        // Reads the prefab from the registry, so Prefabs must already be built; an unknown name
        // throws here.
        GameObject unit = Prefabs.All[name];
        c.属性_单位名字 = name;
        c.属性_单位 = unit;
        c.属性_单位图像 = Kit.Sprite(name);
        // Every card is side 1. Zombie names are looked up as 铲子 in Stats.卡牌, so each zombie card
        // takes the shovel's costs and cooldown.
        c.属性_阵营 = 1;
        (c.属性_阳光花费, c.属性_叶绿素花费, c.属性_冷却_上限) = Stats.卡牌[僵尸.Contains(name) ? "铲子" : name];
        // Type and frame are chosen separately. Example: 绿化带 is not an upgrade, skill or
        // equipment, so its type is 种植, yet 被动 gives it the 技能 frame and sets 属性_无法使用. A zombie
        // gets type 种植 and the 植物 frame.
        bool 升级 = name == "豌豆战士", 技能卡 = 技能.Contains(name), 装备卡 = 装备.Contains(name);
        c.属性_卡牌类型 = 升级 ? Data_UI_卡牌.类型_卡牌类型.升级 : 技能卡 ? Data_UI_卡牌.类型_卡牌类型.技能
            : 装备卡 ? Data_UI_卡牌.类型_卡牌类型.装备 : Data_UI_卡牌.类型_卡牌类型.种植;
        c.属性_卡牌框图像类型 = 升级 ? 卡牌框类型.升级 : 技能卡 || 被动.Contains(name) ? 卡牌框类型.技能 : 装备卡 ? 卡牌框类型.装备 : 卡牌框类型.植物;
        c.属性_无法使用 = 被动.Contains(name);
        // 冰柜 alone is used at once; 钉耙, 水壶 and 冰柜 are the only tools.
        c.属性_立即使用 = name == "冰柜";
        c.种族_工具 = name == "钉耙" || name == "水壶" || name == "冰柜";
        // Skill, equipment and passive objects carry no Data_单位主属性 here, so d is null for them.
        // They then count as ground-placed and not 普通, and their stat lines below show "-".
        Data_单位主属性 d = unit.GetComponent<Data_单位主属性>();
        c.种植_地面 = d == null || d.种植_地面 || 僵尸.Contains(name);
        c.种植_普通 = d != null && d.种植_普通;
        // The default terrain is land, desert and snow 1 and stone 0. Stats.地形 can override land
        // and stone, and a zombie's stone is forced to 1 after that.
        c.地形适性_土地 = 1;
        c.地形适性_沙漠 = 1;
        c.地形适性_雪地 = 1;
        c.地形适性_石头 = 0;
        if (Stats.地形.TryGetValue(name, out var t)) (c.地形适性_土地, c.地形适性_石头) = t;
        if (僵尸.Contains(name)) c.地形适性_石头 = 1;
        // Stats.介绍 holds seven strings per name: English name, race, English race, damage, English
        // damage, blurb and English blurb.
        string[] i = Stats.介绍[name];
        c.卡牌介绍_名字 = name;
        c.卡牌介绍_名字_En = i[0];
        c.卡牌介绍_种族 = i[1];
        c.卡牌介绍_种族_En = i[2];
        c.卡牌介绍_伤害 = i[3];
        c.卡牌介绍_伤害_En = i[4];
        c.卡牌介绍_简介 = i[5];
        c.卡牌介绍_简介_En = i[6];
        c.卡牌介绍_生命值 = d != null ? Game.N(d.抗性_生命值_上限) : "-";
        c.卡牌介绍_攻击力 = d != null ? Game.N(d.攻击_伤害) : "-";
        c.卡牌介绍_护甲 = d != null ? Game.N(d.抗性_护甲) : "-";
        // 破甲 is a fraction shown as a percent, so 0.3 gives Game.N(30) followed by %. Attack speed
        // shows "-" when the interval is not above 0.
        c.卡牌介绍_破甲 = d != null ? Game.N(d.攻击_破甲比例 * 100) + "%" : "-";
        c.卡牌介绍_攻速 = d != null && d.攻击_间隔上限 > 0 ? Game.N(d.攻击_间隔上限) + "s" : "-";
        c.卡牌介绍_冷却 = Game.N(c.属性_冷却_上限) + "s";
    }

    static void Level(bool sandbox)
    {
        Begin();
        Manager_UI管理器 ui = Managers(sandbox ? 1 : 0);
        Lawn(true);
        Transform root = Kit.Obj("Canvas").transform;
        // The sandbox gives 99999 sun and chlorophyll; a level starts with Stats.初始阳光 and no
        // chlorophyll.
        ui.属性_阳光 = sandbox ? 99999 : Stats.初始阳光;
        ui.属性_叶绿素 = sandbox ? 99999 : 0;
        ui.天降阳光_时间上限 = Stats.天降阳光间隔;
        ui.物体_阳光 = Prefabs.Get("阳光");
        ui.图标_种植 = Kit.Sprite("图标_种植");
        ui.图标_铲除 = Kit.Sprite("图标_铲除");
        ui.音效_种植 = Kit.Clips("种植");
        ui.音效_铲除 = Kit.Clips("铲除");
        ui.沙盒_沙盒模式 = sandbox;
        ui.UI_阳光显示 = Label(root, "阳光显示", "", null, -10, 7);
        ui.UI_叶绿素显示 = Label(root, "叶绿素显示", "", null, -8, 7);

        // 选项框: 暂停 加速 菜单, and the menu bar with the settings
        Data_UI_选项框 Option(string name, bool 战斗开始可用)
        {
            GameObject go = Kit.Obj("选项_" + name, root);
            var o = Kit.Add<Data_UI_选项框>(go);
            o.UI_图像_选择遮罩 = Picture(go.transform, "选择遮罩");
            o.UI_图像_选择显示 = Picture(go.transform, "选择显示");
            o.UI_图像_选择遮罩.gameObject.SetActive(false);
            o.UI_图像_选择显示.gameObject.SetActive(false);
            o.属性_战斗开始可用 = 战斗开始可用;
            return o;
        }
        ui.选项_暂停 = Option("暂停", true);
        ui.选项_加速 = Option("加速", true);
        ui.选项_菜单 = Option("菜单", false);
        Game.Wire(Game.Press, "暂停", root.gameObject, a => ui.选项_暂停.事件_点击());
        Game.Wire(Game.Press, "加速", root.gameObject, a => ui.选项_加速.事件_点击());
        Game.Wire(Game.Press, "菜单", root.gameObject, a => ui.选项_菜单.事件_打开菜单栏());

        ui.UI_菜单栏 = Kit.Obj("菜单栏", root).transform;
        Transform bar = ui.UI_菜单栏;
        ui.UI_选项框_显示生命值 = Toggle(bar, "显示生命值", true);
        ui.UI_选项框_显示伤害 = Toggle(bar, "显示伤害", true);
        ui.UI_选项框_显示种植 = Toggle(bar, "显示种植", true);
        ui.UI_选项框_显示效果 = Toggle(bar, "显示效果", true);
        ui.UI_滑动条_音效 = Kit.Add<Slider>(Kit.Obj("音效", bar), s => s.value = 1);
        ui.UI_滑动条_音乐 = Kit.Add<Slider>(Kit.Obj("音乐", bar), s => s.value = 1);
        // Each switch refreshes the manager on change and answers "set <name> <value>". Only "1"
        // or "on" turns it on; any other value turns it off.
        foreach (Toggle t in new[] { ui.UI_选项框_显示生命值, ui.UI_选项框_显示伤害, ui.UI_选项框_显示种植, ui.UI_选项框_显示效果 })
        {
            t.onValueChanged.AddListener(v => ui.更新_UI_选项框());
            Toggle toggle = t;
            Game.Wire(Game.Set, t.name, bar.gameObject, v => toggle.isOn = v == "1" || v == "on");
        }
        foreach (Slider s in new[] { ui.UI_滑动条_音效, ui.UI_滑动条_音乐 })
        {
            s.onValueChanged.AddListener(v => ui.更新_UI_选项框());
            Slider slider = s;
            // Volumes parse with the invariant culture, so "0.5" reads the same in every locale; a
            // non-number throws from float.Parse.
            Game.Wire(Game.Set, s.name, bar.gameObject, v => slider.value = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
        }
        Text 返回 = Label(bar, "返回主菜单", "返回主菜单", "Main Menu");
        Game.Wire(Game.Press, "主菜单", bar.gameObject, a => ui.事件_场景切换(主界面));
        // The menu bar starts hidden; the 菜单 press is wired to 事件_打开菜单栏.
        bar.gameObject.SetActive(false);

        // The defeat panel already exists on the manager. It is moved under the canvas and given
        // its message and a 重新开始 press.
        ui.UI_失败界面.SetParent(root);
        Text 失败 = Label(ui.UI_失败界面, "失败", "僵尸吃掉了你的脑子!", "The zombies ate your brains!");
        Game.Wire(Game.Press, "重新开始", ui.UI_失败界面.gameObject, a => ui.事件_重新开始());

        // 卡牌: the selection screen (level) or every card ready (sandbox), the carry box, the shovel
        ui.UI_选卡界面 = Kit.Obj("选卡界面", root).transform;
        ui.UI_选择卡牌框 = Kit.Obj("选择卡牌框", ui.UI_选卡界面).transform;
        ui.UI_携带卡牌框 = Kit.Obj("携带卡牌框", root).transform;
        ui.UI_卡牌介绍 = Kit.Obj("卡牌介绍", ui.UI_选卡界面).transform;
        Transform intro = ui.UI_卡牌介绍;
        ui.卡牌介绍_图像 = Picture(intro, "图像");
        ui.卡牌介绍_名字 = Label(intro, "名字", "");
        ui.卡牌介绍_生命值 = Label(intro, "生命值", "");
        ui.卡牌介绍_攻击力 = Label(intro, "攻击力", "");
        ui.卡牌介绍_破甲 = Label(intro, "破甲", "");
        ui.卡牌介绍_护甲 = Label(intro, "护甲", "");
        ui.卡牌介绍_冷却 = Label(intro, "冷却", "");
        ui.卡牌介绍_攻速 = Label(intro, "攻速", "");
        ui.卡牌介绍_种族 = Label(intro, "种族", "");
        ui.卡牌介绍_伤害 = Label(intro, "伤害", "");
        ui.卡牌介绍_简介 = Label(intro, "简介", "");
        intro.gameObject.SetActive(false);

        // The full card list holds 12 plants, 豌豆战士, 4 skills, 4 equipment and 2 passives, 23 in
        // all. The sandbox drops the passives and adds the 9 zombies, putting 30 cards in the
        // carry box. A level puts all 23 in the selection box and adds 8 empty carry slots.
        string[] all = 植物.Concat(new[] { "豌豆战士" }).Concat(技能).Concat(装备).Concat(被动).ToArray();
        if (sandbox)
        {
            foreach (string name in all.Where(n => !被动.Contains(n)).Concat(僵尸))
            {
                Data_UI_卡牌 c = CardObject(ui.UI_携带卡牌框, name);
                Fill(c, name);
                c.属性_战斗卡牌框 = true;
                // Sandbox cards go straight into the battle box with 属性_冷却 set to its upper bound,
                // and they get their frame image at once.
                c.属性_冷却 = c.属性_冷却_上限;
                卡牌框图像.输出_图片(c.属性_卡牌框图像类型, c.GetComponent<Image>());
            }
            ui.状态_开始战斗 = true;
            ui.UI_选卡界面.gameObject.SetActive(false);
        }
        else
        {
            foreach (string name in all)
            {
                Data_UI_卡牌 c = CardObject(ui.UI_选择卡牌框, name);
                Fill(c, name);
                c.属性_选择卡牌框 = true;
                卡牌框图像.输出_图片(c.属性_卡牌框图像类型, c.GetComponent<Image>());
            }
            // The placeholders are never filled, so 属性_单位 stays null and CardText shows them as
            // empty.
            for (int i = 0; i < 携带卡槽数; i++) CardObject(ui.UI_携带卡牌框, "空").属性_携带卡牌框 = true;
        }
        // The shovel sits under the canvas, not in the carry box, so 卡槽 numbers never reach it;
        // the 卡牌 press maps the name 铲子 to it directly.
        Data_UI_卡牌 shovel = CardObject(root, "铲子");
        shovel.属性_铲子 = true;
        shovel.属性_单位名字 = "铲子";
        shovel.属性_卡牌类型 = Data_UI_卡牌.类型_卡牌类型.铲除;
        shovel.属性_单位 = Prefabs.All["铲子"];

        // 选卡 and 卡牌 find a card by 属性_单位名字, and 卡槽 finds one by its 1-based position in the carry
        // box.
        Game.Wire(Game.Press, "选卡", ui.UI_选卡界面.gameObject, name => Card(ui.UI_选择卡牌框, name).事件_点击());
        Game.Wire(Game.Press, "卡牌", root.gameObject, name => (name == "铲子" ? shovel : Card(ui.UI_携带卡牌框, name)).事件_点击());
        Game.Wire(Game.Press, "卡槽", root.gameObject, n => Slot(ui, n).事件_点击());
        Game.Wire(Game.Press, "开始战斗", ui.UI_选卡界面.gameObject, a => ui.事件_开始战斗());
        Text 开始 = Label(ui.UI_选卡界面, "开始战斗", "开始战斗", "Start Battle");
        // Joins the texts of whichever of 开始战斗, 返回主菜单 and the defeat line are active in the
        // hierarchy. With none active it yields null instead of an empty string.
        Game.View.Add(("texts", () => string.Join(" | ", new[] { 开始, 返回, 失败 }.Where(t => t.gameObject.activeInHierarchy).Select(t => t.text)) is string s && s != "" ? s : null));

        // 卡牌筛选
        ui.卡牌筛选_UI = Kit.Obj("卡牌筛选", ui.UI_选卡界面).transform;
        // One filter button per type, named 筛选_ plus the type; the 筛选 press below finds each
        // button by that name.
        foreach (卡牌筛选类型 type in new[] { 卡牌筛选类型.种植, 卡牌筛选类型.升级, 卡牌筛选类型.技能, 卡牌筛选类型.装备 })
        {
            GameObject go = Kit.Obj("筛选_" + type, ui.卡牌筛选_UI);
            var f = Kit.Add<Data_UI_卡牌筛选框>(go);
            f.UI_图像 = Kit.Add<Image>(go);
            f.属性_卡牌筛选类型 = type;
        }
        Game.Wire(Game.Press, "筛选", ui.UI_选卡界面.gameObject, name =>
        {
            Transform t = ui.卡牌筛选_UI.Children().FirstOrDefault(x => x.name == "筛选_" + name);
            if (t == null) throw new Game.Refusal($"no filter '{name}': 种植 升级 技能 装备");
            t.GetComponent<Data_UI_卡牌筛选框>().点击();
        });

        if (sandbox)
        {
            // These sandbox switches start with side 1 and facing right on, and side 2 and facing
            // left off. Each change goes to 更新_UI_选项框_沙盒 with the switch that moved.
            ui.沙盒_选项框_阵营1 = Toggle(root, "阵营1", true);
            ui.沙盒_选项框_阵营2 = Toggle(root, "阵营2", false);
            ui.沙盒_选项框_方向右 = Toggle(root, "方向右", true);
            ui.沙盒_选项框_方向左 = Toggle(root, "方向左", false);
            foreach (Toggle t in new[] { ui.沙盒_选项框_阵营1, ui.沙盒_选项框_阵营2, ui.沙盒_选项框_方向右, ui.沙盒_选项框_方向左 })
            {
                Toggle toggle = t;
                t.onValueChanged.AddListener(v => ui.更新_UI_选项框_沙盒(toggle));
                Game.Wire(Game.Set, t.name, root.gameObject, v => toggle.isOn = v == "1" || v == "on");
            }
            // Makes a sandbox input field that can be set by name; the value "-" sets empty text.
            InputField Field(string name)
            {
                var f = Kit.Add<InputField>(Kit.Obj(name, root));
                Game.Wire(Game.Set, name, root.gameObject, v => f.text = v == "-" ? "" : v);
                return f;
            }
            ui.沙盒_输入框_生命值 = Field("生命值");
            ui.沙盒_输入框_防御 = Field("防御");
            ui.沙盒_输入框_防具生命值 = Field("防具生命值");
            ui.沙盒_输入框_防具防御 = Field("防具防御");
            ui.沙盒_输入框_攻击力 = Field("攻击力");
            ui.沙盒_输入框_经验值 = Field("经验值");
            Game.View.Add(("sandbox", () => $"阵营1 {OnOff(ui.沙盒_选项框_阵营1)}, 阵营2 {OnOff(ui.沙盒_选项框_阵营2)}, 方向右 {OnOff(ui.沙盒_选项框_方向右)}, 方向左 {OnOff(ui.沙盒_选项框_方向左)}; " +
                $"生命值 '{ui.沙盒_输入框_生命值.text}' 防御 '{ui.沙盒_输入框_防御.text}' 防具生命值 '{ui.沙盒_输入框_防具生命值.text}' 防具防御 '{ui.沙盒_输入框_防具防御.text}' 攻击力 '{ui.沙盒_输入框_攻击力.text}' 经验值 '{ui.沙盒_输入框_经验值.text}'"));
        }
        else Spawner();

        View(ui, shovel);
    }

    static Data_UI_卡牌 Card(Transform box, string name)
    {
        // Takes the first child whose card name matches, so with a duplicate name only the first
        // is reached. No match is refused, naming the box.
        Transform t = box.Children().FirstOrDefault(x => x.GetComponent<Data_UI_卡牌>().属性_单位名字 == name);
        if (t == null) throw new Game.Refusal($"no card '{name}' in {box.name}");
        return t.GetComponent<Data_UI_卡牌>();
    }

    static Data_UI_卡牌 Slot(Manager_UI管理器 ui, string n)
    {
        // Slots count from 1, so "3" is child 2. Anything that is not an integer in 1..childCount
        // is refused, naming the valid range.
        if (!int.TryParse(n, out int i) || i < 1 || i > ui.UI_携带卡牌框.childCount)
            throw new Game.Refusal($"no slot '{n}': 1..{ui.UI_携带卡牌框.childCount}");
        return ui.UI_携带卡牌框.GetChild(i - 1).GetComponent<Data_UI_卡牌>();
    }

    /// <summary>The spawner with a spawn point per row and the waves of Stats.波次.</summary>
    static void Spawner()
    {
        GameObject go = Kit.Obj("刷怪器");
        var s = Kit.Add<Data_刷怪器>(go);
        // One spawn point per row, for rows 1 to 行数, each at x = 11 and that row's y.
        for (int 行 = 1; 行 <= 行数; 行++) s.位置_刷怪点配置.Add(Kit.Obj("刷怪点" + 行, go.transform, 11, 行Y(行)).transform);
        // The wave count is the length of the first entry's 数量 array; every wave then gets the
        // same duration, Stats.每波时间.
        s.波数_上限 = Stats.波次[0].数量.Length;
        s.波数_时间 = Stats.首波倒计时;
        for (int w = 0; w < s.波数_上限; w++) s.波数_每波时间.Add(Stats.每波时间);
        // The nine pairs are the spawner's own count and time lists for enemies 1 to 9. The tuples
        // hold the lists themselves, so AddRange below fills the spawner.
        var slots = new[] { (s.数量1, s.刷怪时间_敌人1), (s.数量2, s.刷怪时间_敌人2), (s.数量3, s.刷怪时间_敌人3), (s.数量4, s.刷怪时间_敌人4),
            (s.数量5, s.刷怪时间_敌人5), (s.数量6, s.刷怪时间_敌人6), (s.数量7, s.刷怪时间_敌人7), (s.数量8, s.刷怪时间_敌人8), (s.数量9, s.刷怪时间_敌人9) };
        for (int i = 0; i < Stats.波次.Length; i++)
        {
            var (name, 数量, 间隔) = Stats.波次[i];
            // Entry i of Stats.波次 becomes enemy i + 1, and its prefab goes into the public field
            // 物体_敌人<i+1> by reflection.
            typeof(Data_刷怪器).GetField("物体_敌人" + (i + 1)).SetValue(s, Prefabs.All[name]);
            slots[i].Item1.AddRange(数量);
            // Each count gets the same interval. For example, 数量 {2, 0, 3} with 间隔 5 appends 2, 0,
            // 3 to the counts and 5, 5, 5 to the times.
            slots[i].Item2.AddRange(数量.Select(n => 间隔));
        }
        // Shows "no spawner" once s compares equal to null.
        Game.View.Add(("wave", () => s != null ? $"{s.波数} of {s.波数_上限}, countdown {Game.N(s.波数_时间)} s, spawning {s.状态_刷怪状态}" : "no spawner"));
    }

    static void View(Manager_UI管理器 ui, Data_UI_卡牌 shovel)
    {
        Game.View.Add(("sun", () => $"{ui.属性_阳光} (display {ui.UI_阳光显示.text})  chlorophyll {ui.属性_叶绿素} (display {ui.UI_叶绿素显示.text})"));
        Game.View.Add(("options", () => $"暂停 {(ui.选项_暂停.状态_选中 ? "on" : "off")}, 加速 {(ui.选项_加速.状态_选中 ? "on" : "off")}, 菜单 {(ui.选项_菜单.状态_选中 ? "on" : "off")}; battle started {ui.状态_开始战斗}, lost {ui.状态_失败}"));
        Game.View.Add(("panels", () => $"选卡界面 {Game.On(ui.UI_选卡界面.gameObject)}, 卡牌介绍 {Game.On(ui.UI_卡牌介绍.gameObject)}, 菜单栏 {Game.On(ui.UI_菜单栏.gameObject)}, 失败界面 {Game.On(ui.UI_失败界面.gameObject)}"));
        Game.View.Add(("card intro", () => ui.UI_卡牌介绍.gameObject.activeInHierarchy
            ? $"{ui.卡牌介绍_名字.text} / {ui.卡牌介绍_种族.text} / HP {ui.卡牌介绍_生命值.text} attack {ui.卡牌介绍_攻击力.text} / {ui.卡牌介绍_伤害.text} / cooldown {ui.卡牌介绍_冷却.text} / font {ui.卡牌介绍_简介.fontSize}: {ui.卡牌介绍_简介.text}" : null));
        // Substring(3) drops the three-character 筛选_ prefix, so 筛选_技能 shows as 技能. A button is
        // reported white only when its image colour is exactly white.
        Game.View.Add(("filters", () => ui.UI_选卡界面.gameObject.activeInHierarchy
            ? $"current {ui.卡牌筛选_当前类型}; " + string.Join(", ", ui.卡牌筛选_UI.Children().Select(t => $"{t.name.Substring(3)} {(t.GetComponent<Image>().color == Color.white ? "white" : "grey")}")) : null));
        Game.View.Add(("selection box", () => ui.UI_选卡界面.gameObject.activeInHierarchy
            ? string.Join(", ", ui.UI_选择卡牌框.Children().Select(t => t.GetComponent<Data_UI_卡牌>()).Select(c => $"{c.属性_单位名字} {c.属性_阳光花费}{(c.状态_选中 ? " (chosen)" : "")}")) : null));
        // The carry box is listed with 1-based slot numbers, matching the 卡槽 press.
        Game.View.Add(("carry box", () => string.Join(", ", ui.UI_携带卡牌框.Children().Select((t, i) => (t.GetComponent<Data_UI_卡牌>(), i + 1)).Select(x => CardText(x.Item1, x.Item2)))));
        Game.View.Add(("shovel", () => shovel.状态_选中 ? "selected" : "ready"));
        // Lists each column's x from 列X and each row's y from 行Y, then any markers from Marks.
        Game.View.Add(("lawn", () => $"cells at x = {string.Join(" ", Enumerable.Range(1, 列数).Select(c => Game.N(列X(c))))} (columns 1-9, column 7 stone, cell 5,1 a pond), y = {string.Join(" ", Enumerable.Range(1, 行数).Select(r => Game.N(行Y(r))))} (rows 1-6)" + Marks()));
        Game.View.Add(("settings", Settings));
    }

    static string CardText(Data_UI_卡牌 c, int slot)
    {
        if (c.属性_单位 == null) return $"{slot}: empty";
        string frame = c.GetComponent<Image>().sprite != null ? c.GetComponent<Image>().sprite.name : "-";
        // Chlorophyll cost is shown only when above zero, so 50 sun and 25 chlorophyll read
        // "50+25chl". The cooldown appears only on battle-box cards.
        string cost = $"{c.属性_阳光花费}" + (c.属性_叶绿素花费 > 0 ? $"+{c.属性_叶绿素花费}chl" : "");
        string cooldown = c.属性_战斗卡牌框 ? $" cooldown {Game.N(c.属性_冷却)}/{Game.N(c.属性_冷却_上限)}" : "";
        return $"{slot}: {c.属性_单位名字} {cost}{cooldown} [{frame}]{(c.状态_选中 ? " SELECTED" : "")}";
    }

    /// <summary>The planting markers shown on the lawn (the cell under the mouse is the larger one).</summary>
    static string Marks()
    {
        // Scans Engine.Objects for map cells whose marker image is active, naming each with its
        // sprite, or "-" when it has none. With no marker shown it adds nothing.
        var shown = Engine.Objects.Select(o => o.GetComponent<Data_地图格子>()).Where(c => c != null && c.UI_标记 != null && c.UI_标记.gameObject.activeSelf)
            .Select(c => $"{c.name} {(c.UI_标记.sprite != null ? c.UI_标记.sprite.name : "-")}").ToList();
        return shown.Count > 0 ? "; markers: " + string.Join(", ", shown) : "";
    }
}
