/*
 * Drives one card slot's UI and behaviour. Each frame, 更新_属性 advances the cooldown of battle
 * cards, and 更新_显示 then redraws the cost text, unit image, cooldown fill and masks against the
 * manager's sun and chlorophyll. A click branches on the role flags. A selection card fills the
 * intro panel, then loads itself into the first empty carried slot or unloads its matching carried
 * slot. A carried card clears itself, and a battle card toggles selection when ready. 事件_使用 pays
 * the costs and acts on the world by card type. 事件_更改选中状态 keeps the manager's 卡牌_选中卡牌 on the newly
 * selected card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//卡牌属性
public class Data_UI_卡牌 : MonoBehaviour
{
    /// <summary>
    /// Picks the branch of the switch in 事件_使用; 种植 is also the value an unloaded carried slot is
    /// reset to.
    /// </summary>
    public enum 类型_卡牌类型
    {
        种植,
        铲除,
        升级,
        技能,
        装备,
    }

    [Header("UI")]
    public Text UI_阳光花费显示;
    public Text UI_叶绿素花费显示;
    public Image UI_图像_单位显示;
    public Image UI_图像_冷却遮罩;
    public Image UI_图像_选择遮罩;
    public Image UI_图像_选择显示;

    [Header("状态")]
    public bool 状态_选中;

    [Header("卡牌介绍")]
    public string 卡牌介绍_名字;
    public string 卡牌介绍_名字_En;
    public string 卡牌介绍_生命值;
    public string 卡牌介绍_攻击力;
    public string 卡牌介绍_破甲;
    public string 卡牌介绍_护甲;
    public string 卡牌介绍_冷却;
    public string 卡牌介绍_攻速;
    public string 卡牌介绍_种族;
    public string 卡牌介绍_种族_En;
    public string 卡牌介绍_伤害;
    public string 卡牌介绍_伤害_En;
    public string 卡牌介绍_简介;
    public string 卡牌介绍_简介_En;

    [Header("地形适性")]
    public int 地形适性_土地;
    public int 地形适性_沙漠;
    public int 地形适性_雪地;
    public int 地形适性_石头;

    [Header("属性")]
    public string 属性_单位名字;
    public 类型_卡牌类型 属性_卡牌类型;
    public Sprite 属性_单位图像;
    public GameObject 属性_单位;
    public int 属性_阳光花费;
    public int 属性_叶绿素花费;
    /// <summary>
    /// 属性_冷却 counts up from 0 toward 属性_冷却_上限, and the card is ready only when it has reached the
    /// limit. Use resets it to 0.
    /// </summary>
    public float 属性_冷却_上限;
    public float 属性_冷却;
    public int 属性_阵营;
    public bool 属性_铲子;
    /// <summary>
    /// The three frame flags are tested independently in 事件_点击, so a card with more than one set
    /// runs every matching branch in the order battle, carried, selection.
    /// </summary>
    public bool 属性_战斗卡牌框;
    public bool 属性_携带卡牌框;
    public bool 属性_选择卡牌框;
    /// <summary>
    /// Shows "-" in place of the costs, and makes a battle-card click do nothing.
    /// </summary>
    public bool 属性_无法使用;
    /// <summary>
    /// A battle click on such a card skips selection and uses it at once, which this class only
    /// does for the card named 冰柜.
    /// </summary>
    public bool 属性_立即使用;
    public 卡牌框类型 属性_卡牌框图像类型;
    /// <summary>
    /// On a carried slot, the sibling index of the selection card it was copied from under
    /// UI_选择卡牌框, or -1 when empty; unloading uses it to unmark that selection card wherever this
    /// slot sits.
    /// </summary>
    public int 属性_关联卡牌编号;

    [Header("种植")]
    public bool 种植_地面;
    public bool 种植_水中;
    public bool 种植_空中;
    public bool 种植_所有;
    public bool 种植_普通;
    public bool 种植_外壳;
    public bool 种植_底座;

    [Header("种族")]
    public bool 种族_工具;

    void Start()
    {
        // Read once per card at start with default 0, so toggling the setting later does not
        // relabel cards that already exist.
        if (PlayerPrefs.GetInt("设置_英语", 0) == 1)
        {
            卡牌介绍_名字 = 卡牌介绍_名字_En;
            卡牌介绍_种族 = 卡牌介绍_种族_En;
            卡牌介绍_伤害 = 卡牌介绍_伤害_En;
            卡牌介绍_简介 = 卡牌介绍_简介_En;
        }
    }

    void Update()
    {
        // Cooldown is advanced before drawing so the fill and masks show this frame's value.
        更新_属性();
        更新_显示();
    }

    public void 更新_显示()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

        //阳光&叶绿素花费显示
        if (UI_阳光花费显示 != null)
        {
            // An empty slot shows blank text, an unusable card "-", else the cost; colour is only
            // recomputed for battle cards, red when the manager's balance is below the cost and
            // white otherwise.
            if (属性_单位 != null)
            {
                if (属性_无法使用)
                {
                    UI_阳光花费显示.text = "-";
                }
                else
                {
                    UI_阳光花费显示.text = 属性_阳光花费.ToString();
                }
            }
            else
            {
                UI_阳光花费显示.text = "";
            }

            if (属性_战斗卡牌框)
            {
                if(UI管理器.属性_阳光 < 属性_阳光花费)
                {
                    UI_阳光花费显示.color = new Color(1, 0, 0);
                }
                else
                {
                    UI_阳光花费显示.color = new Color(1, 1, 1);
                }
            }
        }
        if (UI_叶绿素花费显示 != null)
        {
            if (属性_单位 != null)
            {
                if (属性_无法使用)
                {
                    UI_叶绿素花费显示.text = "-";
                }
                else
                {
                    UI_叶绿素花费显示.text = 属性_叶绿素花费.ToString();
                }
            }
            else
            {
                UI_叶绿素花费显示.text = "";
            }

            if (属性_战斗卡牌框)
            {
                if (UI管理器.属性_叶绿素 < 属性_叶绿素花费)
                {
                    UI_叶绿素花费显示.color = new Color(1, 0, 0);
                }
                else
                {
                    UI_叶绿素花费显示.color = new Color(1, 1, 1);
                }
            }
        }

        //卡牌显示
        if (UI_图像_单位显示 != null)
        {
            // The image object is hidden for an empty slot, but its sprite is still assigned below
            // even when null.
            if (属性_单位 == null)
            {
                UI_图像_单位显示.gameObject.SetActive(false);
            }
            else
            {
                UI_图像_单位显示.gameObject.SetActive(true);
            }
        }
        if (UI_图像_单位显示 != null)
        {
            UI_图像_单位显示.sprite = 属性_单位图像;
        }

        //冷却遮罩
        if (UI_图像_冷却遮罩 != null)
        {
            if (属性_战斗卡牌框)
            {
                UI_图像_冷却遮罩.gameObject.SetActive(true);
                // The mask covers the part still cooling: with 上限 10 and 冷却 2.5 the fill is 1 -
                // 0.25 = 0.75, falling to 0 when ready.
                UI_图像_冷却遮罩.fillAmount = 1f - (属性_冷却 / 属性_冷却_上限);
            }
            else
            {
                UI_图像_冷却遮罩.gameObject.SetActive(false);
            }
        }

        //选择遮罩
        if (UI_图像_选择遮罩 != null)
        {
            // Beyond showing selection, on a battle card the mask also dims the card while it is
            // unaffordable or cooling, the same three conditions a click tests before it can
            // select.
            if (状态_选中)
            {
                UI_图像_选择遮罩.gameObject.SetActive(true);
            }
            else
            {
                if (属性_战斗卡牌框)
                {
                    if (UI管理器.属性_阳光 < 属性_阳光花费 || UI管理器.属性_叶绿素 < 属性_叶绿素花费 || 属性_冷却 < 属性_冷却_上限)
                    {
                        UI_图像_选择遮罩.gameObject.SetActive(true);
                    }
                    else
                    {
                        UI_图像_选择遮罩.gameObject.SetActive(false);
                    }
                }
                else
                {
                    UI_图像_选择遮罩.gameObject.SetActive(false);
                }
            }
        }

        //选择显示
        if (UI_图像_选择显示 != null)
        {
            if (状态_选中)
            {
                UI_图像_选择显示.gameObject.SetActive(true);
            }
            else
            {
                UI_图像_选择显示.gameObject.SetActive(false);
            }
        }
    }

    public void 更新_属性()
    {
        //冷却
        if (属性_战斗卡牌框)
        {
            // Cooldown runs at game speed and is clamped: with 上限 7.5, 冷却 7.4, deltaTime 0.02 and
            // speed 10 it reaches 7.6 and is cut back to 7.5.
            if (属性_冷却 < 属性_冷却_上限)
            {
                属性_冷却 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                if (属性_冷却 > 属性_冷却_上限) 属性_冷却 = 属性_冷却_上限;
            }
        }
    }

    //支线：接受事件：点击
    public void 事件_点击()
    {
        //如果是选择卡牌，更新卡牌介绍上的内容
        if (属性_选择卡牌框)
        {
            // Every panel field is null-checked, so a panel missing some text objects still
            // receives the rest.
            Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
            if (UI管理器.UI_卡牌介绍 != null)
            {
                UI管理器.UI_卡牌介绍.gameObject.SetActive(true);
            }
            if (UI管理器.卡牌介绍_图像 != null)
            {
                UI管理器.卡牌介绍_图像.sprite = 属性_单位图像;
            }
            if (UI管理器.卡牌介绍_名字 != null)
            {
                UI管理器.卡牌介绍_名字.text = 卡牌介绍_名字;
            }
            if (UI管理器.卡牌介绍_生命值 != null)
            {
                UI管理器.卡牌介绍_生命值.text = 卡牌介绍_生命值;
            }
            if (UI管理器.卡牌介绍_攻击力 != null)
            {
                UI管理器.卡牌介绍_攻击力.text = 卡牌介绍_攻击力;
            }
            if (UI管理器.卡牌介绍_护甲 != null)
            {
                UI管理器.卡牌介绍_护甲.text = 卡牌介绍_护甲;
            }
            if (UI管理器.卡牌介绍_破甲 != null)
            {
                UI管理器.卡牌介绍_破甲.text = 卡牌介绍_破甲;
            }
            if (UI管理器.卡牌介绍_攻速 != null)
            {
                UI管理器.卡牌介绍_攻速.text = 卡牌介绍_攻速;
            }
            if (UI管理器.卡牌介绍_冷却 != null)
            {
                UI管理器.卡牌介绍_冷却.text = 卡牌介绍_冷却;
            }
            if (UI管理器.卡牌介绍_种族 != null)
            {
                UI管理器.卡牌介绍_种族.text = 卡牌介绍_种族;
            }
            if (UI管理器.卡牌介绍_伤害 != null)
            {
                UI管理器.卡牌介绍_伤害.text = 卡牌介绍_伤害;
            }
            if (UI管理器.卡牌介绍_简介 != null)
            {
                UI管理器.卡牌介绍_简介.text = 卡牌介绍_简介;
            }
        }

        //如果是战斗卡牌，更改状态
        if (属性_战斗卡牌框 && 属性_单位 != null && !属性_无法使用)
        {
            //未选中
            if (!状态_选中)
            {
                Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
                // All three must hold, full cooldown and enough of both currencies; otherwise the
                // click on an unselected battle card does nothing.
                if (属性_冷却 >= 属性_冷却_上限 && UI管理器.属性_阳光 >= 属性_阳光花费 && UI管理器.属性_叶绿素 >= 属性_叶绿素花费)
                {
                    //立刻使用
                    if (属性_立即使用)
                    {
                        //冰柜使用
                        if (属性_单位名字 == "冰柜")
                        {
                            // 冰柜 is only spent when there is a last used card still cooling. It is
                            // set as 卡牌_选中卡牌 directly rather than through 事件_更改选中状态, because 事件_使用
                            // reads the name from that field. The zero position and null list are
                            // not read by the immediate skill path.
                            if (UI管理器.卡牌_上一张使用卡牌 != null && UI管理器.卡牌_上一张使用卡牌.属性_冷却 < UI管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                            {
                                UI管理器.卡牌_选中卡牌 = this;
                                事件_使用(Vector3.zero, null);
                            }
                        }
                    }
                    //选中使用
                    else
                    {
                        // Selecting a card deselects whichever card the manager held before.
                        事件_更改选中状态(true);

                        if (UI管理器.沙盒_沙盒模式)
                        {
                            // In sandbox mode the input boxes are prefilled from the prefab, so an
                            // unedited placement keeps the prefab's values; experience starts at
                            // "0".
                            Data_单位主属性 单位主属性 = 属性_单位.GetComponent<Data_单位主属性>();
                            //填入属性
                            if (单位主属性 != null)
                            {
                                UI管理器.沙盒_输入框_生命值.text = 单位主属性.抗性_生命值_上限.ToString();
                                UI管理器.沙盒_输入框_防御.text = 单位主属性.抗性_护甲.ToString();
                                UI管理器.沙盒_输入框_防具生命值.text = 单位主属性.抗性_防具_生命值上限.ToString();
                                UI管理器.沙盒_输入框_防具防御.text = 单位主属性.抗性_防具_护甲.ToString();
                                UI管理器.沙盒_输入框_攻击力.text = 单位主属性.攻击_伤害.ToString();
                                UI管理器.沙盒_输入框_经验值.text = "0";
                            }

                            // For a skill prefab the defence fields are blanked and only attack is
                            // filled; if a prefab had both components these values overwrite the
                            // unit ones.
                            Data_技能主属性 技能主属性 = 属性_单位.GetComponent<Data_技能主属性>();
                            //填入属性
                            if (技能主属性 != null)
                            {
                                UI管理器.沙盒_输入框_生命值.text = "";
                                UI管理器.沙盒_输入框_防御.text = "";
                                UI管理器.沙盒_输入框_防具生命值.text = "";
                                UI管理器.沙盒_输入框_防具防御.text = "";
                                UI管理器.沙盒_输入框_攻击力.text = 技能主属性.攻击_伤害.ToString();
                                UI管理器.沙盒_输入框_经验值.text = "0";
                            }
                        }
                    }
                }
            }
            //已选中
            else
            {
                // Clearing the sandbox boxes matters because 事件_使用 skips blank fields, so the next
                // card starts from its own prefab values.
                事件_更改选中状态(false);

                Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
                if (UI管理器.沙盒_沙盒模式)
                {
                    UI管理器.沙盒_输入框_生命值.text = "";
                    UI管理器.沙盒_输入框_防御.text = "";
                    UI管理器.沙盒_输入框_防具生命值.text = "";
                    UI管理器.沙盒_输入框_防具防御.text = "";
                    UI管理器.沙盒_输入框_攻击力.text = "";
                    UI管理器.沙盒_输入框_经验值.text = "";
                }
            }
        }

        //如果是携带卡牌，卸下卡牌
        if (属性_携带卡牌框 && 属性_单位 != null)
        {
            //把被卸下的卡牌状态更改
            卡牌框图像.输出_图片(卡牌框类型.初始, transform.GetComponent<Image>());
            // The linked selection card is found by index under UI_选择卡牌框 and unmarked, so it can
            // be loaded again. The reset below mirrors the fields copied during loading, and a
            // null 属性_单位 is what marks this slot as empty for the next load; both lists must stay
            // in step.
            Manager_UI管理器.GetManager.UI_选择卡牌框.GetChild(属性_关联卡牌编号).GetComponent<Data_UI_卡牌>().状态_选中 = false;

            属性_关联卡牌编号 = -1;

            属性_卡牌类型 = 类型_卡牌类型.种植;
            卡牌介绍_名字 = "";

            属性_单位名字 = "";
            属性_单位 = null;
            属性_单位图像 = null;
            属性_冷却 = 0;
            属性_冷却_上限 = 0;
            属性_阳光花费 = 0;
            属性_叶绿素花费 = 0;
            属性_无法使用 = false;
            属性_立即使用 = false;

            地形适性_土地 = 0;
            地形适性_石头 = 0;
            地形适性_沙漠 = 0;
            地形适性_雪地 = 0;

            种植_地面 = false;
            种植_外壳 = false;
            种植_底座 = false;
            种植_所有 = false;
            种植_普通 = false;
            种植_水中 = false;
            种植_空中 = false;

            种族_工具 = false;
        }

        //如果是选择卡牌，承载或脱离
        if (属性_选择卡牌框)
        {
            // In the unload path this ends up as the carried slot holding the same prefab; in the
            // load path, the first empty carried slot.
            Data_UI_卡牌 空卡牌 = null;

            //脱离
            if (状态_选中)
            {
                //先判断携带卡牌是否包含此卡牌
                for (int 卡牌顺序 = 0; 卡牌顺序 < Manager_UI管理器.GetManager.UI_携带卡牌框.childCount; 卡牌顺序 ++)
                {
                    // Slots are matched by prefab reference, and the unload is done by clicking
                    // that slot, whose carried branch clears this card's 状态_选中 through 属性_关联卡牌编号.
                    // With no match the card stays marked.
                    if (Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(卡牌顺序).GetComponent<Data_UI_卡牌>().属性_单位 == 属性_单位)
                    {
                        空卡牌 = Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(卡牌顺序).GetComponent<Data_UI_卡牌>();
                        break;
                    }
                }
                //脱离
                if (空卡牌 != null)
                {
                    空卡牌.事件_点击();
                }
            }
            //承载
            else
            {
                //寻找空的携带卡牌
                for (int 卡牌顺序 = 0; 卡牌顺序 < Manager_UI管理器.GetManager.UI_携带卡牌框.childCount; 卡牌顺序 ++)
                {
                    // Only the first slot with no unit is used; when every slot is full the click
                    // changes nothing.
                    if (Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(卡牌顺序).GetComponent<Data_UI_卡牌>().属性_单位 == null)
                    {
                        空卡牌 = Manager_UI管理器.GetManager.UI_携带卡牌框.GetChild(卡牌顺序).GetComponent<Data_UI_卡牌>();
                        break;
                    }
                }

                //找到空的携带卡牌
                if (空卡牌 != null)
                {
                    //自己
                    状态_选中 = true;
                    // The slot's frame image takes this card's frame type, which is not itself
                    // copied as a field.
                    卡牌框图像.输出_图片(属性_卡牌框图像类型, 空卡牌.transform.GetComponent<Image>());
                    //修改的卡牌
                    //关联卡牌编号是选择卡牌编号，而不是被修改的卡牌编号
                    //当本卡牌被卸下后，用关联卡牌编号来执行本卡牌被卸下时的卡牌状态修改
                    //这样即使卡牌被放到其他框也不会出现问题
                    空卡牌.属性_关联卡牌编号 = transform.GetSiblingIndex();
                    //信息输入
                    空卡牌.属性_卡牌类型 = 属性_卡牌类型;
                    // Of the intro strings only the name is copied. The current cooldown is copied
                    // too, so the carried card starts where this selection card's cooldown stands.
                    空卡牌.卡牌介绍_名字 = 卡牌介绍_名字;
                    空卡牌.属性_单位名字 = 属性_单位名字;
                    空卡牌.属性_单位 = 属性_单位;
                    空卡牌.属性_单位图像 = 属性_单位图像;
                    空卡牌.属性_冷却 = 属性_冷却;
                    空卡牌.属性_冷却_上限 = 属性_冷却_上限;
                    空卡牌.属性_阳光花费 = 属性_阳光花费;
                    空卡牌.属性_叶绿素花费 = 属性_叶绿素花费;
                    空卡牌.属性_无法使用 = 属性_无法使用;
                    空卡牌.属性_立即使用 = 属性_立即使用;

                    空卡牌.地形适性_土地 = 地形适性_土地;
                    空卡牌.地形适性_石头 = 地形适性_石头;
                    空卡牌.地形适性_沙漠 = 地形适性_沙漠;
                    空卡牌.地形适性_雪地 = 地形适性_雪地;

                    空卡牌.种植_地面 = 种植_地面;
                    空卡牌.种植_外壳 = 种植_外壳;
                    空卡牌.种植_底座 = 种植_底座;
                    空卡牌.种植_所有 = 种植_所有;
                    空卡牌.种植_普通 = 种植_普通;
                    空卡牌.种植_水中 = 种植_水中;
                    空卡牌.种植_空中 = 种植_空中;

                    空卡牌.种族_工具 = 种族_工具;
                }
            }
        }

        //如果是铲子
        if (属性_铲子)
        {
            // A shovel card is selected on every click with no cost or cooldown check, and
            // clicking it again does not deselect it.
            事件_更改选中状态(true);
        }
    }

    //支线：接受事件：使用
    //参数 位置：卡牌使用的位置
    //参数 单位集：位置上的单位集合
    public void 事件_使用(Vector3 位置, List<Data_单位主属性> 单位集)
    {
        // Balances are subtracted without a check in this method, and cooldown is reset before the
        // type-specific action, so a use that finds no target still costs the card.
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

        //货币
        UI管理器.属性_阳光 -= 属性_阳光花费;
        UI管理器.属性_叶绿素 -= 属性_叶绿素花费;
        //冷却
        属性_冷却 = 0;

        //如果是工具，去除所有工具卡牌的冷却
        if (种族_工具)
        {
            // Only carried slots are scanned, so tool cards elsewhere keep their cooldown.
            for (int 卡牌顺序 = 0; 卡牌顺序 < UI管理器.UI_携带卡牌框.childCount; 卡牌顺序 ++)
            {
                Data_UI_卡牌 数据_UI_卡牌 = UI管理器.UI_携带卡牌框.GetChild(卡牌顺序).GetComponent<Data_UI_卡牌>();
                if (数据_UI_卡牌 != null && 数据_UI_卡牌.种族_工具)
                {
                    数据_UI_卡牌.属性_冷却 = 0;
                }
            }
        }

        switch (属性_卡牌类型)
        {
            case 类型_卡牌类型.种植: //种植
                // Random.Range with int bounds excludes the upper one, so the index runs from 0 to
                // Count - 1.
                输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                // Spawned 0.3 below the given position. In sandbox mode the team is 1 or 2 and the
                // direction 1 or -1 from the toggles, and each non-blank box overrides a stat.
                // float.Parse throws on text that is not a number, which ends the method before
                // the last-used and deselect steps.
                Data_单位主属性 单位属性 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_单位主属性>();

                #region 沙盒模式设置
                if (UI管理器.沙盒_沙盒模式)
                {
                    if (UI管理器.沙盒_选项框_阵营1.isOn)
                    {
                        单位属性.判断_阵营 = 1;
                    }
                    else
                    {
                        单位属性.判断_阵营 = 2;
                    }
                    if (UI管理器.沙盒_选项框_方向右.isOn)
                    {
                        单位属性.移动_前进方向 = 1;
                    }
                    else
                    {
                        单位属性.移动_前进方向 = -1;
                    }
                    if (UI管理器.沙盒_输入框_生命值.text != "")
                    {
                        // Setting both the max and the current value makes the unit spawn at full
                        // health; the same pairing is used for armour health.
                        单位属性.抗性_生命值_上限 = float.Parse(UI管理器.沙盒_输入框_生命值.text);
                        单位属性.抗性_生命值 = float.Parse(UI管理器.沙盒_输入框_生命值.text);
                    }
                    if (UI管理器.沙盒_输入框_防御.text != "")
                    {
                        单位属性.抗性_护甲 = float.Parse(UI管理器.沙盒_输入框_防御.text);
                    }
                    if (UI管理器.沙盒_输入框_防具生命值.text != "")
                    {
                        单位属性.抗性_防具_生命值上限 = float.Parse(UI管理器.沙盒_输入框_防具生命值.text);
                        单位属性.抗性_防具_生命值 = float.Parse(UI管理器.沙盒_输入框_防具生命值.text);
                    }
                    if (UI管理器.沙盒_输入框_防具防御.text != "")
                    {
                        单位属性.抗性_防具_护甲 = float.Parse(UI管理器.沙盒_输入框_防具防御.text);
                    }
                    if (UI管理器.沙盒_输入框_攻击力.text != "")
                    {
                        单位属性.攻击_伤害 = float.Parse(UI管理器.沙盒_输入框_攻击力.text);
                    }
                    if (UI管理器.沙盒_输入框_经验值.text != "")
                    {
                        单位属性.经验_经验值 = float.Parse(UI管理器.沙盒_输入框_经验值.text);
                    }
                }
                #endregion

                break;
            case 类型_卡牌类型.铲除: //铲除
                输出.输出_音效(UI管理器.音效_铲除[Random.Range(0, UI管理器.音效_铲除.Count)]);

                // Each unit in the list with 种植_地面 is destroyed and the prefab spawned at the
                // unoffset position once per such unit, so two matches give two spawns. Unity
                // defers Destroy, so indexing through the list stays valid.
                if (单位集.Count > 0)
                {
                    for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; ++单位顺序)
                    {
                        if (单位集[单位顺序].种植_地面)
                        {
                            Instantiate(属性_单位, 位置, Quaternion.identity);
                            Destroy(单位集[单位顺序].gameObject);
                        }
                    }
                }

                break;
            case 类型_卡牌类型.升级: //升级
                输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                // The upgraded unit is spawned and sandbox-adjusted exactly like a planted one
                // before any unit is consumed.
                Data_单位主属性 升级单位属性 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_单位主属性>();

                #region 沙盒模式设置
                if (UI管理器.沙盒_沙盒模式)
                {
                    if (UI管理器.沙盒_选项框_阵营1.isOn)
                    {
                        升级单位属性.判断_阵营 = 1;
                    }
                    else
                    {
                        升级单位属性.判断_阵营 = 2;
                    }
                    if (UI管理器.沙盒_选项框_方向右.isOn)
                    {
                        升级单位属性.移动_前进方向 = 1;
                    }
                    else
                    {
                        升级单位属性.移动_前进方向 = -1;
                    }
                    if (UI管理器.沙盒_输入框_生命值.text != "")
                    {
                        升级单位属性.抗性_生命值_上限 = float.Parse(UI管理器.沙盒_输入框_生命值.text);
                        升级单位属性.抗性_生命值 = float.Parse(UI管理器.沙盒_输入框_生命值.text);
                    }
                    if (UI管理器.沙盒_输入框_防御.text != "")
                    {
                        升级单位属性.抗性_护甲 = float.Parse(UI管理器.沙盒_输入框_防御.text);
                    }
                    if (UI管理器.沙盒_输入框_防具生命值.text != "")
                    {
                        升级单位属性.抗性_防具_生命值上限 = float.Parse(UI管理器.沙盒_输入框_防具生命值.text);
                        升级单位属性.抗性_防具_生命值 = float.Parse(UI管理器.沙盒_输入框_防具生命值.text);
                    }
                    if (UI管理器.沙盒_输入框_防具防御.text != "")
                    {
                        升级单位属性.抗性_防具_护甲 = float.Parse(UI管理器.沙盒_输入框_防具防御.text);
                    }
                    if (UI管理器.沙盒_输入框_攻击力.text != "")
                    {
                        升级单位属性.攻击_伤害 = float.Parse(UI管理器.沙盒_输入框_攻击力.text);
                    }
                    if (UI管理器.沙盒_输入框_经验值.text != "")
                    {
                        升级单位属性.经验_经验值 = float.Parse(UI管理器.沙盒_输入框_经验值.text);
                    }
                }
                #endregion

                // This runs after the sandbox step, so a consumed unit's experience overrides the
                // experience box. Every 豌豆射手 of level 1 or more in the list is destroyed, and the
                // last one's experience wins. It reads 卡牌_选中卡牌, which must be set.
                if (UI管理器.卡牌_选中卡牌.属性_单位名字 == "豌豆战士" && 单位集.Count > 0)
                {
                    for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; 单位顺序++)
                    {
                        if (单位集[单位顺序].属性_名字 == "豌豆射手" && 单位集[单位顺序].经验_等级 >= 1)
                        {
                            升级单位属性.经验_经验值 = 单位集[单位顺序].经验_经验值;
                            Destroy(单位集[单位顺序].gameObject);
                        }
                    }
                }
                break;
            case 类型_卡牌类型.技能: //技能
                输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                //立刻使用
                if (属性_立即使用)
                {
                    //冰柜
                    if (UI管理器.卡牌_选中卡牌.属性_单位名字 == "冰柜")
                    {
                        if(UI管理器.卡牌_上一张使用卡牌.属性_冷却 < UI管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                        {
                            UI管理器.卡牌_上一张使用卡牌.属性_冷却 += 15;
                            if (UI管理器.卡牌_上一张使用卡牌.属性_冷却 > UI管理器.卡牌_上一张使用卡牌.属性_冷却_上限)
                            {
                                UI管理器.卡牌_上一张使用卡牌.属性_冷却 = UI管理器.卡牌_上一张使用卡牌.属性_冷却_上限;
                            }
                        }
                    }
                }
                //不立刻使用
                else
                {
                    // A non-immediate skill is spawned with the same offset; sandbox mode only
                    // sets team, direction and attack, as the prefill did.
                    Data_技能主属性 技能属性 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_技能主属性>();
                    #region 沙盒模式设置
                    if (UI管理器.沙盒_沙盒模式)
                    {
                        if (UI管理器.沙盒_选项框_阵营1.isOn)
                        {
                            技能属性.判断_阵营 = 1;
                        }
                        else
                        {
                            技能属性.判断_阵营 = 2;
                        }
                        if (UI管理器.沙盒_选项框_方向右.isOn)
                        {
                            技能属性.移动_前进方向 = 1;
                        }
                        else
                        {
                            技能属性.移动_前进方向 = -1;
                        }
                        if (UI管理器.沙盒_输入框_攻击力.text != "")
                        {
                            技能属性.攻击_伤害 = float.Parse(UI管理器.沙盒_输入框_攻击力.text);
                        }
                    }
                    #endregion
                }
                break;
            case 类型_卡牌类型.装备: //装备
                // Each equipment name attaches to at most one unit. The first unit in the list
                // with 种植_地面 and without this name is chosen, and 插花 also needs 标签_花朵 false while
                // 锯齿叶 needs 标签_绿叶 true. The inner break leaves only the for loop, and an unknown
                // name does nothing.
                string 名字 = UI管理器.卡牌_选中卡牌.属性_单位名字;

                switch (名字)
                {
                    case "绿叶印记":
                        if (单位集.Count > 0)
                        {
                            for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; ++单位顺序)
                            {
                                if(单位集[单位顺序].装备_名字 != "绿叶印记")
                                {
                                    if (单位集[单位顺序].种植_地面)
                                    {
                                        // The unit records one equipment name, so a later
                                        // different item overwrites it; the sound plays only when
                                        // something is attached.
                                        单位集[单位顺序].装备_名字 = "绿叶印记";
                                        输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                                        Data_装备主属性 数据装备 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_装备主属性>();
                                        // The spawned equipment is tied to its target unit through
                                        // Data_主属性.
                                        数据装备.Data_主属性 = 单位集[单位顺序];
                                        break;
                                    }
                                }
                            }
                        }

                        break;
                    case "坚果壳":
                        if (单位集.Count > 0)
                        {
                            for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; ++单位顺序)
                            {
                                if (单位集[单位顺序].装备_名字 != "坚果壳")
                                {
                                    if (单位集[单位顺序].种植_地面)
                                    {
                                        单位集[单位顺序].装备_名字 = "坚果壳";
                                        输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                                        Data_装备主属性 数据装备 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_装备主属性>();
                                        数据装备.Data_主属性 = 单位集[单位顺序];
                                        break;
                                    }
                                }
                            }
                        }

                        break;
                    case "插花":
                        if (单位集.Count > 0)
                        {
                            for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; ++单位顺序)
                            {
                                if (单位集[单位顺序].装备_名字 != "插花" && 单位集[单位顺序].标签_花朵 == false)
                                {
                                    if (单位集[单位顺序].种植_地面)
                                    {
                                        单位集[单位顺序].装备_名字 = "插花";
                                        输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                                        Data_装备主属性 数据装备 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_装备主属性>();
                                        数据装备.Data_主属性 = 单位集[单位顺序];
                                        break;
                                    }
                                }
                            }
                        }

                        break;
                    case "锯齿叶":
                        if (单位集.Count > 0)
                        {
                            for (int 单位顺序 = 0; 单位顺序 < 单位集.Count; ++单位顺序)
                            {
                                if (单位集[单位顺序].装备_名字 != "锯齿叶" && 单位集[单位顺序].标签_绿叶 == true)
                                {
                                    if (单位集[单位顺序].种植_地面)
                                    {
                                        单位集[单位顺序].装备_名字 = "锯齿叶";
                                        输出.输出_音效(UI管理器.音效_种植[Random.Range(0, UI管理器.音效_种植.Count)]);
                                        Data_装备主属性 数据装备 = Instantiate(属性_单位, 位置 + new Vector3(0, -0.3f, 0), Quaternion.identity).GetComponent<Data_装备主属性>();
                                        数据装备.Data_主属性 = 单位集[单位顺序];
                                        break;
                                    }
                                }
                            }
                        }

                        break;
                }

                break;
        }

        //上一张使用卡牌
        if (UI管理器.卡牌_选中卡牌.属性_卡牌类型 != 类型_卡牌类型.铲除)
        {
            UI管理器.卡牌_上一张使用卡牌 = this;
        }

        // Outside sandbox mode a use always ends the selection; in sandbox mode the card stays
        // selected for repeated placement.
        if (!UI管理器.沙盒_沙盒模式)
        {
            UI管理器.卡牌_选中卡牌 = null;
            //状态更新
            事件_更改选中状态(false);
        }
    }

    //支线：事件：更改选中状态
    //参数：是否选中
    public void 事件_更改选中状态(bool 选中)
    {
        // Deselecting clears the manager's selected card even when it held a different card.
        状态_选中 = 选中;
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        if (!选中)
        {
            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(false);
            }
            UI管理器.卡牌_选中卡牌 = null;
        }
        else
        {
            // The previous card is deselected first through the false branch, which nulls the
            // manager field before this card takes it; if the previous card is this one, it is
            // deselected and then reselected.
            if (UI管理器.卡牌_选中卡牌 != null)
            {
                UI管理器.卡牌_选中卡牌.事件_更改选中状态(false);
            }

            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(true);
            }
            UI管理器.卡牌_选中卡牌 = this;
        }
    }
}
