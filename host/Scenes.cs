// The game's scenes, built in code as the Unity scenes would hold them. The names are the start's own;
// SceneManager.LoadScene and the scripts' 事件_场景切换 use them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string 主界面 = "主界面", 关卡 = "关卡", 沙盒 = "沙盒", 第一战 = "第一战";
    public const int 行数 = 6, 列数 = 9;

    public static float 行Y(int 行) => 7 - 2 * 行;
    public static float 列X(int 列) => -11 + 2 * 列;

    static bool registered;

    public static void Register()
    {
        Prefabs.Build();
        if (registered) return;
        registered = true;
        Kit.Layers();
        Engine.Scenes[第一战] = FirstFight;
        Engine.Scenes[主界面] = MainMenu;
        Engine.Scenes[关卡] = () => Level(false);
        Engine.Scenes[沙盒] = () => Level(true);
    }

    /// <summary>Starts a scene's wiring afresh.</summary>
    static void Begin()
    {
        Game.Press.Clear();
        Game.Set.Clear();
        Game.View.Clear();
    }

    /// <summary>The game manager, the main camera and the UI manager every battle scene has.</summary>
    static Manager_UI管理器 Managers(float speed)
    {
        Kit.Add<Manager_游戏管理器>(Kit.Obj("Manager_游戏管理器")).游戏属性_游戏速度 = speed;
        GameObject camera = Kit.Obj("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        Kit.Add<Camera>(camera);
        Kit.Add<Manager_镜头管理器>(camera);
        var ui = Kit.Add<Manager_UI管理器>(Kit.Obj("Manager_UI管理器"));
        ui.UI_失败界面 = Kit.Obj("失败界面", ui.transform).transform;
        ui.UI_失败界面.gameObject.SetActive(false);
        ui.天降阳光_时间上限 = float.MaxValue;
        return ui;
    }

    /// <summary>The lawn's strips: rows, columns, the map edges and the fail line (and the grid cells).</summary>
    static void Lawn(bool cells)
    {
        for (int 行 = 1; 行 <= 行数; 行++)
        {
            GameObject row = Kit.Obj("行" + 行, null, 0, 行Y(行));
            row.layer = Kit.行层;
            Kit.Box(row, 60, 1);
            Kit.Add<Data_地图行主属性>(row).序号 = 行;
        }
        for (int 列 = 1; 列 <= 列数; 列++)
        {
            GameObject column = Kit.Obj("列" + 列, null, 列X(列), 0);
            column.layer = Kit.列层;
            Kit.Box(column, 1.6f, 2 * 行数);
            Kit.Add<Data_地图列主属性>(column);
            if (!cells) continue;
            for (int 行 = 1; 行 <= 行数; 行++) Cell(列, 行);
        }
        foreach (float x in new[] { -15f, 15f })
        {
            GameObject edge = Kit.Obj("地图边缘", null, x, 0);
            edge.layer = Kit.边缘层;
            Kit.Box(edge, 2, 40);
            Kit.Add<Data_边界销毁>(edge);
        }
        GameObject fail = Kit.Obj("失败边界", null, -11.5f, 0);
        fail.layer = Kit.失败层;
        Kit.Box(fail, 0.5f, 2 * 行数 + 2);
        Kit.Add<Data_失败边界>(fail);
    }

    /// <summary>A grid cell: the stone column (7) is not 土地; the pond cell (5, 1) takes no ground unit.</summary>
    static void Cell(int 列, int 行)
    {
        GameObject go = Kit.Obj($"格子{列}_{行}", null, 列X(列), 行Y(行));
        go.tag = "地图格子";
        go.layer = Kit.格子层;
        Kit.Add<SpriteRenderer>(go);
        Kit.Box(go, 2, 2);
        var cell = Kit.Add<Data_地图格子>(go);
        GameObject mark = Kit.Obj("UI_标记", go.transform);
        cell.UI_标记 = Kit.Add<SpriteRenderer>(mark);
        mark.SetActive(false);
        cell.地形_土地 = 列 != 7;
        cell.地形_石头 = 列 == 7;
        cell.属性_允许地面单位 = !(列 == 5 && 行 == 1);
        cell.属性_允许水中单位 = 列 == 5 && 行 == 1;
    }

    /// <summary>Places a prefab as the editor would have placed it in the scene.</summary>
    public static GameObject Place(string prefab, float x, float y) =>
        Object.Instantiate(Prefabs.Get(prefab), new Vector3(x, y, 0), Quaternion.identity);

    /// <summary>The first fight: a pea shooter and a common zombie on row 3.</summary>
    static void FirstFight()
    {
        Begin();
        Managers(1);
        Lawn(false);
        Place("豌豆射手", 列X(2), 行Y(3) - 0.3f);
        Place("普通僵尸", 9, 行Y(3) - 0.3f);
    }
}
