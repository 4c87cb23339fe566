/*
 * Each map tile tracks which units overlap it and, while a card is selected in the UI manager,
 * shows a marker telling whether that card can be used here. Units are collected on trigger entry,
 * and 更新_判断 turns that list into three occupancy flags. The 判断_ predicates read those flags and
 * the list to decide if the card fits. Update runs the refresh before 更新_标记 so the marker reads
 * current flags, and 事件_点击 applies the same predicates before using the card on this tile. 事件_触碰
 * sets a highlight flag that 更新_标记 consumes and clears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class Data_地图格子 : MonoBehaviour
{
    // 组件_UI
    [Header ("UI")]
    public SpriteRenderer UI_标记;

    // 组件_特性
    [Header("地形")]
    public bool 地形_土地;
    public bool 地形_沙漠;
    public bool 地形_雪地;
    public bool 地形_石头;

    // 状态_判断
    [Header("状态")]
    public bool 状态_选中状态;
    public bool 状态_存在普通单位;
    public bool 状态_存在外壳单位;
    public bool 状态_存在底座单位;

    // 属性_判断
    public bool 属性_允许地面单位;
    public bool 属性_允许水中单位;
    public bool 属性_允许空中单位;
    [Header("属性")]
    public List<Data_单位主属性> 属性_存在单位 = new List<Data_单位主属性>();

    // Start is called before the first frame update
    void Start()
    {
        // Only this object's own renderer is hidden; the marker is the separate UI_标记 renderer.
        transform.GetComponent<SpriteRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The occupancy flags are only refreshed while a card is selected, so they can be stale at
        // other times.
        if(Manager_UI管理器.GetManager.卡牌_选中卡牌 != null)
        {
            更新_判断();
        }
        更新_标记();
        if(UI_标记 != null)
        {
            // Runs after 更新_标记 so it overrides whatever visibility that method just set; a stored
            // value other than 1 (the default) keeps the marker hidden every frame.
            if(PlayerPrefs.GetInt("设置_显示种植",1) != 1)
            {
                UI_标记.gameObject.SetActive(false);
            }
        }
    }
    // 外置方法_更新_判断
    public void 更新_判断()
    {
        // Flags are cleared first and rebuilt from the list, so a unit that left the list stops
        // counting on the next refresh.
        状态_存在普通单位 = false;
        状态_存在外壳单位 = false;
        状态_存在底座单位 = false;
        if (属性_存在单位.Count > 0)
        {
            for(int i = 0; i < 属性_存在单位.Count; i++)
            {
                if (属性_存在单位[i] != null)
                {
                    if(属性_存在单位[i].种植_普通)
                    {
                        状态_存在普通单位 = true;
                    }
                    if (属性_存在单位[i].种植_外壳)
                    {
                        状态_存在外壳单位 = true;
                    }
                    if (属性_存在单位[i].种植_底座)
                    {
                        状态_存在底座单位 = true;
                    }
                }
                else
                {
                    // Null or destroyed units are dropped here, and i is stepped back so the
                    // element that shifts into index i is not skipped.
                    属性_存在单位.Remove(属性_存在单位[i]);
                    i--;
                }
            }
        }
    }

    // 外置方法_更新_标记
    public void 更新_标记()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        if (UI_标记 != null)
        {
            if (UI管理器.卡牌_选中卡牌 == null)
            {
                // 标记隐藏
                UI_标记.gameObject.SetActive(false);
            }
            else
            {
                // 地图格子根据情况变更图标
                switch (UI管理器.卡牌_选中卡牌.属性_卡牌类型)
                {
                    case Data_UI_卡牌.类型_卡牌类型.种植:
                        // Starts from the neutral icon; a terrain rating of 0 gives the bad icon,
                        // 2 gives the good one, and any other value leaves the icon as it is.
                        地图格子图标类型 标记图标 = 地图格子图标类型.种植;
                        // 根据地形条件
                        if (地形_土地)
                        {
                            if (UI管理器.卡牌_选中卡牌.地形适性_土地 == 0)
                            {
                                标记图标 = 地图格子图标类型.种植_坏;
                            }
                            if (UI管理器.卡牌_选中卡牌.地形适性_土地 == 2)
                            {
                                标记图标 = 地图格子图标类型.种植_好;
                            }
                        }
                        // Terrains are checked in a fixed order, and a later match overwrites an
                        // earlier one: a tile that is both 土地 and 沙漠, with ratings 2 and 0, ends
                        // on the bad icon.
                        if (地形_沙漠)
                        {
                            if (UI管理器.卡牌_选中卡牌.地形适性_沙漠 == 0)
                            {
                                标记图标 = 地图格子图标类型.种植_坏;
                            }
                            if (UI管理器.卡牌_选中卡牌.地形适性_沙漠 == 2)
                            {
                                标记图标 = 地图格子图标类型.种植_好;
                            }
                        }
                        if (地形_石头)
                        {
                            if (UI管理器.卡牌_选中卡牌.地形适性_石头 == 0)
                            {
                                标记图标 = 地图格子图标类型.种植_坏;
                            }
                            if (UI管理器.卡牌_选中卡牌.地形适性_石头 == 2)
                            {
                                标记图标 = 地图格子图标类型.种植_好;
                            }
                        }
                        if (地形_雪地)
                        {
                            if (UI管理器.卡牌_选中卡牌.地形适性_雪地 == 0)
                            {
                                标记图标 = 地图格子图标类型.种植_坏;
                            }
                            if (UI管理器.卡牌_选中卡牌.地形适性_雪地 == 2)
                            {
                                标记图标 = 地图格子图标类型.种植_好;
                            }
                        }
                        
                        // 输出图片
                        地图格子图标.输出_图片(标记图标,UI_标记);
                        // 显示标记
                        UI_标记.gameObject.SetActive(判断_标记());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.铲除:
                        地图格子图标.输出_图片(地图格子图标类型.铲除, UI_标记);
                        UI_标记.gameObject.SetActive(判断_铲除());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.升级:
                        地图格子图标.输出_图片(地图格子图标类型.升级, UI_标记);
                        UI_标记.gameObject.SetActive(判断_升级());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.技能:
                        地图格子图标.输出_图片(地图格子图标类型.技能, UI_标记);
                        UI_标记.gameObject.SetActive(判断_技能());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.装备:
                        地图格子图标.输出_图片(地图格子图标类型.装备, UI_标记);
                        UI_标记.gameObject.SetActive(判断_装备());
                        break;
                }
                // 选中状态
                if(状态_选中状态 == true)
                {
                    UI_标记.color = new Color(1f, 1f, 1f,0.8f);
                    UI_标记.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                }
                else
                {
                    UI_标记.color = new Color(1f, 1f, 1f, 0.6f);
                    UI_标记.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                }
            }

           
        }
        // Cleared every frame, so the highlight lasts only until the next 更新_标记 unless 事件_触碰 is
        // called again.
        状态_选中状态 = false;
    }

    // 事件_点击
    public void 事件_点击()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // A selected menu option blocks all tile clicks.
        if (UI管理器.选项_菜单 != null)
        {
            if (UI管理器.选项_菜单.状态_选中)
            {
                return;
            }
        }
        if (UI管理器.卡牌_选中卡牌 != null)
        {
            switch (UI管理器.卡牌_选中卡牌.属性_卡牌类型)
            {
                case Data_UI_卡牌.类型_卡牌类型.种植:
                    // Each card type applies the same predicate that decides marker visibility, so
                    // a hidden marker means the click does nothing; on success the manager's click
                    // flag is set and the card receives this tile's position and unit list.
                    if (判断_标记())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UI管理器.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.铲除:
                    if (判断_铲除())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UI管理器.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.升级:
                    if (判断_升级())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UI管理器.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.技能:
                    if (判断_技能())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UI管理器.卡牌_选中卡牌.事件_使用(transform.position,属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.装备:
                    if (判断_装备())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UI管理器.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
            }
        }
    }
    // 事件_触碰
    public void 事件_触碰()
    {
        状态_选中状态 = true;
    }

    // 地图格子判断_判断事件
    private bool 判断_标记()
    {
        bool 判断 = false;
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // Blocking checks come first: a card that occupies a slot already taken here is rejected
        // even if the tile allows its layer.
        if (UI管理器.卡牌_选中卡牌.种植_普通 == true && 状态_存在普通单位 == true)
        {
            return false;
        }
        if (UI管理器.卡牌_选中卡牌.种植_外壳 == true && 状态_存在外壳单位 == true)
        {
            return false;
        }
        if (UI管理器.卡牌_选中卡牌.种植_底座 == true && 状态_存在底座单位 == true)
        {
            return false;
        }
        // The card needs at least one layer (ground, water, air) that this tile also allows; if
        // none match, the result is false.
        if (UI管理器.卡牌_选中卡牌.种植_地面 == true && 属性_允许地面单位 == true)
        {
            return true;
        }
        if (UI管理器.卡牌_选中卡牌.种植_水中 == true && 属性_允许水中单位 == true)
        {
            return true;
        }
        if (UI管理器.卡牌_选中卡牌.种植_空中 == true && 属性_允许空中单位 == true)
        {
            return true;
        }
        return 判断;
    }

    // 地图格子判断_铲除
    private bool 判断_铲除()
    {
        bool 判断 = false;
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // Clearing is allowed when any of the three occupancy flags is set.
        if (状态_存在普通单位 == true)
        {
            return true;
        }
        if (状态_存在外壳单位 == true)
        {
            return true;
        }
        if (状态_存在底座单位 == true)
        {
            return true;
        }
        return 判断;
    }
    // 地图格子判断_升级
    private bool 判断_升级()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // Only the card named "豌豆战士" can upgrade, and only onto a unit named "豌豆射手" at level 1 or
        // higher.
        if(UI管理器.卡牌_选中卡牌.属性_单位名字 == "豌豆战士")
        {
            if(属性_存在单位.Count > 0)
            {
                for(int i = 0; i < 属性_存在单位.Count; i++)
                {
                    if(属性_存在单位[i].属性_名字 == "豌豆射手")
                    {
                        if(属性_存在单位[i].经验_等级 >= 1)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    // 地图格子判断_技能
    private bool 判断_技能()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        switch (UI管理器.卡牌_选中卡牌.属性_单位名字)
        {
            // 全格子均可使用
            case "钉耙":
                return true;
            case "繁花轰击":
                return true;

            // 目标判断
            case "水壶":
                // "水壶" needs at least one unit here that passes 判断_目标判断_水壶; any other skill name
                // falls through to false.
                if (属性_存在单位.Count > 0)
                {
                    for(int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (判断_目标判断_水壶(属性_存在单位[i]))
                        {
                            return true;
                        }
                    }
                }
                break;
        }
        return false;
    }
    // 地图格子判断_装备
    private bool 判断_装备()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

        switch (UI管理器.卡牌_选中卡牌.属性_单位名字)
        {
            // Equipment names not listed below are never valid.
            default:
                break;
            case "绿叶印记":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        // Each equipment needs a ground-planted unit that does not already carry
                        // the same equipment; one such unit is enough.
                        if(属性_存在单位[i].装备_名字 != "绿叶印记" && 属性_存在单位[i].种植_地面)
                        {
                            return true;
                        }
                    }
                }
                break;
            case "坚果壳":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].装备_名字 != "坚果壳" && 属性_存在单位[i].种植_地面)
                        {
                            return true;
                        }
                    }
                }
                break;
            case "插花":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        // "插花" also skips units tagged as flowers.
                        if (属性_存在单位[i].装备_名字 != "插花" && 属性_存在单位[i].种植_地面 && 属性_存在单位[i].标签_花朵 == false)
                        {
                            return true;
                        }
                    }
                }
                break;
            case "锯齿叶":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        // "锯齿叶" also requires the unit to be tagged as a leaf.
                        if (属性_存在单位[i].装备_名字 != "锯齿叶" && 属性_存在单位[i].种植_地面 && 属性_存在单位[i].标签_绿叶 == true)
                        {
                            return true;
                        }
                    }
                }
                break;
        }
        return false;
    }
    // 地图格子判断_目标判断_水壶
    private bool 判断_目标判断_水壶(Data_单位主属性 单位)
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // A target must be alive, in the card's faction, detectable by none of the three 无法检测
        // flags, and planted on the ground.
        if (单位.抗性_生命值 <= 0)
        {
            return false;
        }
        if (UI管理器.卡牌_选中卡牌.属性_阵营 != 单位.判断_阵营)
        {
            return false;
        }
        if (单位.无法检测_真实 || 单位.无法检测_隐形 || 单位.无法检测_近战)
        {
            return false;
        }
        if (单位.种植_地面 == false)
        {
            return false;
        }

        return true;
    }

    // 碰撞设定
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The unit component is looked up on the parent of the entering collider, not on the
        // collider itself.
        Data_单位主属性 单位 = collision.transform.parent.GetComponent<Data_单位主属性>();
        if (单位 != null)
        {
            // Entries are removed only by 更新_判断 once they become null.
            属性_存在单位.Add(单位);
        }
    }
}
