/*
 * Keeps shared per-scene UI state. It holds the 属性_阳光 and 属性_叶绿素 totals that pickups add to and
 * that Update writes into their texts. It also loads and saves settings in PlayerPrefs, spawns
 * Data_阳光 objects on a timer, routes cursor hits to pickups, map cells and units, and sets
 * Manager_游戏管理器.游戏属性_游戏速度 from the option boxes. Other scripts reach it through the static
 * GetManager assigned in Awake. Each Update runs the timer, then input, then the speed options,
 * then the texts, and a failed state forces the speed to 0 last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class Manager_UI管理器 : MonoBehaviour
{
    [Header("初始化单例")]
    public static Manager_UI管理器 GetManager;

    [Header("选项")]
    public Data_UI_选项框 选项_暂停;
    public Data_UI_选项框 选项_加速;
    public Data_UI_选项框 选项_菜单;

    [Header("UI")]
    public Text UI_阳光显示;
    public Text UI_叶绿素显示;
    public Transform UI_选择卡牌框;
    public Transform UI_携带卡牌框;
    public Transform UI_选卡界面;
    public Transform UI_卡牌介绍;
    public Transform UI_菜单栏;
    public Transform UI_失败界面;
    public Toggle UI_选项框_显示生命值;
    public Toggle UI_选项框_显示伤害;
    public Toggle UI_选项框_显示种植;
    public Toggle UI_选项框_显示效果;
    public Slider UI_滑动条_音效;
    public Slider UI_滑动条_音乐;

    [Header("卡牌介绍")]
    public Image 卡牌介绍_图像;
    public Text 卡牌介绍_名字;
    public Text 卡牌介绍_生命值;
    public Text 卡牌介绍_攻击力;
    public Text 卡牌介绍_破甲;
    public Text 卡牌介绍_护甲;
    public Text 卡牌介绍_冷却;
    public Text 卡牌介绍_攻速;
    public Text 卡牌介绍_种族;
    public Text 卡牌介绍_伤害;
    public Text 卡牌介绍_简介;

    [Header("卡牌筛选")]
    public Transform 卡牌筛选_UI;
    public 卡牌筛选类型 卡牌筛选_当前类型;

    [Header("属性")]
    public int 属性_阳光;
    public int 属性_叶绿素;
    /// <summary>
    /// Stays false until 初始化_UI has loaded every setting. The save methods check it, so callbacks
    /// raised while the toggles and sliders are being filled do not write half-loaded values back.
    /// </summary>
    public bool 属性_初始化UI;

    [Header("状态")]
    public bool 状态_开始战斗;
    public bool 状态_点击事件;
    public bool 状态_失败;

    [Header("天降阳光")]
    public float 天降阳光_时间;
    public float 天降阳光_时间上限;
 
    [Header("图标")]
    public Sprite 图标_种植;
    public Sprite 图标_铲除;

    [Header("物体")]
    public GameObject 物体_阳光;

    [Header("音效")]
    public List<AudioClip> 音效_种植 = new List<AudioClip>();
    public List<AudioClip> 音效_铲除 = new List<AudioClip>();

    [Header("卡牌")]
    public Data_UI_卡牌 卡牌_选中卡牌;
    public Data_UI_卡牌 卡牌_上一张使用卡牌;

    [Header("沙盒")]
    public bool 沙盒_沙盒模式;
    public Toggle 沙盒_选项框_阵营1;
    public Toggle 沙盒_选项框_阵营2;
    public Toggle 沙盒_选项框_方向右;
    public Toggle 沙盒_选项框_方向左;
    public InputField 沙盒_输入框_生命值;
    public InputField 沙盒_输入框_防御;
    public InputField 沙盒_输入框_防具生命值;
    public InputField 沙盒_输入框_防具防御;
    public InputField 沙盒_输入框_攻击力;
    public InputField 沙盒_输入框_经验值;

    [Header("被动技能")]
    public bool 被动技能_绿化带;
    public bool 被动技能_晋升;

    private void Awake()
    {
        GetManager = this;
    }
    void Start()
    {
        初始化_UI();
    }
    void Update()
    {
        更新_天降阳光();
        更新_玩家操作();
        更新_选项();
        if (UI_阳光显示 != null)
        {
            UI_阳光显示.text = 属性_阳光.ToString();
        }
        if (UI_叶绿素显示 != null)
        {
            UI_叶绿素显示.text = 属性_叶绿素.ToString();
        }
        if (卡牌介绍_简介 != null)
        {
            // A 卡牌介绍_简介 text of 200 characters or more switches to the smaller font.
            if (卡牌介绍_简介.text.Length >= 200)
            {
                卡牌介绍_简介.fontSize = 18;
            }
            else
            {
                卡牌介绍_简介.fontSize = 22;
            }
        }
        // Runs after 更新_选项 in the same frame, so 状态_失败 overrides any speed the option boxes set.
        if (状态_失败)
        {
            Manager_游戏管理器.GetManager.游戏属性_游戏速度 = 0;
        }
    }
    public void 初始化_UI()
    {
        if (UI_选项框_显示生命值 != null)
        {
            // A missing key reads as 1 or 1f, so each toggle defaults to on and each slider to
            // full.
            if (PlayerPrefs.GetInt("设置_显示生命值", 1) == 1)
            {
                UI_选项框_显示生命值.isOn = true;
            }else
            {
                UI_选项框_显示生命值.isOn = false;
            }
        }
        if (UI_选项框_显示伤害 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
            {
                UI_选项框_显示伤害.isOn = true;
            }
            else
            {
                UI_选项框_显示伤害.isOn = false;
            }
        }
        if (UI_选项框_显示种植 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示种植", 1) == 1)
            {
                UI_选项框_显示种植.isOn = true;
            }
            else
            {
                UI_选项框_显示种植.isOn = false;
            }
        }
        if (UI_选项框_显示效果 != null)
        {
            if (PlayerPrefs.GetInt("设置_显示效果", 1) == 1)
            {
                UI_选项框_显示效果.isOn = true;
            }
            else
            {
                UI_选项框_显示效果.isOn = false;
            }
        }
        if (UI_滑动条_音效 != null)
        {
            UI_滑动条_音效.value = PlayerPrefs.GetFloat("设置_音效", 1f);
        }
        if (UI_滑动条_音乐 != null)
        {
            UI_滑动条_音乐.value = PlayerPrefs.GetFloat("设置_音乐", 1f);
        }
        属性_初始化UI = true;
    }
    public void 更新_UI_选项框()
    {
        if (属性_初始化UI)
        {
            if (UI_选项框_显示生命值 != null)
            {
                if (UI_选项框_显示生命值.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示生命值", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示生命值", 0);
                }
            }
            if (UI_选项框_显示伤害 != null)
            {
                if (UI_选项框_显示伤害.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示伤害", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示伤害", 0);
                }
            }
            if (UI_选项框_显示种植 != null)
            {
                if (UI_选项框_显示种植.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示种植", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示种植", 0);
                }
            }
            if (UI_选项框_显示效果 != null)
            {
                if (UI_选项框_显示效果.isOn)
                {
                    PlayerPrefs.SetInt("设置_显示效果", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("设置_显示效果", 0);
                }
            }
            if (UI_滑动条_音效 != null)
            {
                PlayerPrefs.SetFloat("设置_音效", UI_滑动条_音效.value);
            }
            if (UI_滑动条_音乐 != null)
            {
                PlayerPrefs.SetFloat("设置_音乐", UI_滑动条_音乐.value);
            }
        }
    }
    public void 更新_UI_选项框_沙盒(Toggle 选项框)
    {
        if (属性_初始化UI)
        {
            // Each toggle pair acts like a radio group that cannot be emptied. Switching one on
            // turns its partner off, and switching one off while the partner is also off turns it
            // back on. Example: with 阵营1 on, turning 阵营2 on turns 阵营1 off; turning 阵营2 off
            // afterwards flips it on again.
            if (选项框 == 沙盒_选项框_阵营1)
            {
                if (选项框.isOn)
                {
                    沙盒_选项框_阵营2.isOn = false;
                }
                else
                if (沙盒_选项框_阵营2.isOn == false)
                {
                    选项框.isOn = true;
                }
            }
            if (选项框 == 沙盒_选项框_阵营2)
            {
                if (选项框.isOn)
                {
                    沙盒_选项框_阵营1.isOn = false;
                }
                else
                if (沙盒_选项框_阵营1.isOn == false)
                {
                    选项框.isOn = true;
                }
            }
            if (选项框 == 沙盒_选项框_方向右)
            {
                if (选项框.isOn)
                {
                    沙盒_选项框_方向左.isOn = false;
                }
                else
                if (沙盒_选项框_方向左.isOn == false)
                {
                    选项框.isOn = true;
                }
            }
            if (选项框 == 沙盒_选项框_方向左)
            {
                if (选项框.isOn)
                {
                    沙盒_选项框_方向右.isOn = false;
                }
                else
                if (沙盒_选项框_方向右.isOn == false)
                {
                    选项框.isOn = true;
                }
            }
        }
    }
    public void 更新_天降阳光()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // The timer resets to 0 instead of keeping the overshoot, and it stops counting at speed
        // 0. Example: with 天降阳光_时间上限 = 10 and speed 2, a new object spawns about every 5 real
        // seconds.
        if (天降阳光_时间 >= 天降阳光_时间上限)
        {
            天降阳光_时间 = 0;

            // Spawns at y 11 with a random x from -10 to 7.5. 位置_Y落点 is not set here, so the
            // prefab's value decides where the object stops.
            Data_阳光 阳光 = Instantiate(
                物体_阳光,
                new Vector3(
                    UnityEngine.Random.Range(-10, 7.5f),
                    11,
                    0),
                Quaternion.identity).GetComponent<Data_阳光>();

            阳光.属性_阳光类型 = Data_阳光.类型_阳光类型.天降;
            阳光.速度_Y速度 = -1.5f;

        }
        else
        {
            天降阳光_时间 += Time.deltaTime * 游戏速度;
        }
    }
    public void 更新_选项()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        // The speed is left alone until 状态_开始战斗 is set. Order matters here: 加速 picks 2 or 1, then
        // an active 暂停 or 菜单 overrides it with 0.
        if (GetManager.状态_开始战斗)
        {
            if (选项_加速 != null)
            {
                if (选项_加速.状态_选中)
                {
                    游戏管理器.游戏属性_游戏速度 = 2;
                }
                else
                {
                    游戏管理器.游戏属性_游戏速度 = 1;
                }
            }
            if (选项_暂停 != null)
            {
                if (选项_暂停.状态_选中)
                {
                    游戏管理器.游戏属性_游戏速度 = 0;
                }
            }
            if (选项_菜单 != null)
            {
                if (选项_菜单.状态_选中)
                {
                    游戏管理器.游戏属性_游戏速度 = 0;
                }
            }
        }
    }
    public void 更新_玩家操作()
    {
        // An active 菜单 option blocks all cursor handling, including pickups.
        if(选项_菜单 != null)
        if (选项_菜单.状态_选中)
        {
            return;
        }
        Vector3 坐标 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        坐标.z = 0;
        // Every collider under the cursor is handled each frame, not only on click. Pickups are
        // collected just by hovering, and map cells get 事件_触碰 every frame but 事件_点击 only on
        // left-button release.
        Collider2D[] 碰撞集 = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (碰撞集.Length != 0)
        {
            for (int i = 0; i < 碰撞集.Length; i++)
            {
                string 标签 = 碰撞集[i].gameObject.tag;
                switch (标签)
                {
                    case "阳光":
                        Data_阳光 阳光 = 碰撞集[i].GetComponent<Data_阳光>();
                        if (阳光 != null)
                        {
                            阳光.事件_拾取();
                        }
                        break;
                    case "叶绿素":
                        Data_叶绿素 叶绿素 = 碰撞集[i].GetComponent<Data_叶绿素>();
                        if (叶绿素 != null)
                        {
                            叶绿素.事件_拾取();
                        }
                        break;
                    case "地图格子":
                        Data_地图格子 地图格子 = 碰撞集[i].GetComponent<Data_地图格子>();
                        if (地图格子 != null)
                        {
                            地图格子.事件_触碰();
                            if (Input.GetMouseButtonUp(0))
                            {
                                地图格子.事件_点击();
                            }
                        }
                        break;
                    case "点击碰撞":
                        // A pending 状态_点击事件 or a selected card skips this collider and clears the
                        // flag. The break leaves only the switch, so later colliders in the loop
                        // are still handled.
                        if (GetManager.状态_点击事件 || GetManager.卡牌_选中卡牌 != null)
                        {
                            GetManager.状态_点击事件 = false;
                            break;
                        }
                        if (Input.GetMouseButtonUp(0))
                        {
                            // The unit data sits on the collider's parent, and a unit named 剑竹
                            // must also carry AI_剑竹. It only enters "spell" once its 技能_间隔 has
                            // reached 技能_间隔上限 and it is not already in that animation.
                            Data_单位主属性 单位主属性 = 碰撞集[i].transform.parent.GetComponent<Data_单位主属性>();
                            if (单位主属性 != null && 单位主属性.属性_名字 == "剑竹")
                            {
                                AI_剑竹 剑竹 = 单位主属性.transform.GetComponent<AI_剑竹>();
                                if (剑竹.技能_间隔 >= 剑竹.技能_间隔上限 && 单位主属性.动画_当前动画 != "spell")
                                {
                                    单位主属性.动画_当前动画 = "spell";
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
    public void 事件_重新开始()
    {
        // Calls a static Java method through AndroidJavaClass, then reloads the active scene by
        // name.
        AndroidJavaClass ajc = new AndroidJavaClass("com.gghelper.boot.AdHelper");
        ajc.CallStatic("showInter");

        UnityEngine.SceneManagement.SceneManager.LoadScene(
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
    public void 事件_场景切换(string 场景名)
    {
        SceneManager.LoadScene(场景名);
    }
    public void 事件_返回主菜单()
    {
        
    }
    public void 事件_开启对话框(GameObject 对话框)
    {
        对话框.SetActive(true);
    }
    public void 事件_关闭对话框(GameObject 对话框)
    {
        对话框.SetActive(false);
    }
    public void 事件_开始战斗()
    {
        // Setting this flag lets 更新_选项 control the speed. The speed then starts at 1 before
        // UI_选卡界面 is hidden.
        状态_开始战斗 = true;
        AndroidJavaClass ajc = new AndroidJavaClass("com.gghelper.boot.AdHelper");
        ajc.CallStatic("showInter");

        Manager_游戏管理器.GetManager.游戏属性_游戏速度 = 1;
        UI_选卡界面.gameObject.SetActive(false);

        for (int i = 0; i < UI_携带卡牌框.childCount; i++)
        {
            // Every child of UI_携带卡牌框 must carry a Data_UI_卡牌. Each card moves from 属性_携带卡牌框 to
            // 属性_战斗卡牌框, and cards named 绿化带 or 晋升 switch on the matching 被动技能 flag.
            Data_UI_卡牌 卡牌 = UI_携带卡牌框.GetChild(i).GetComponent<Data_UI_卡牌>();
            卡牌.属性_携带卡牌框 = false;
            卡牌.属性_战斗卡牌框 = true;

            switch (卡牌.属性_单位名字)
            {
                case "绿化带": 被动技能_绿化带 = true;break;
                case "晋升": 被动技能_晋升 = true;break;
            }
        }
    }
}
