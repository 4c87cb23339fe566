/*
 * Toggles a selectable UI element between selected and unselected and shows or hides its two
 * overlay images to match. Both click handlers go through 事件_更改选中状态, the only place 状态_选中 is
 * written, so the flag and the images stay in step. The plain click is gated on the UI manager's
 * battle flag. The menu variant also shows or hides the manager's 菜单栏 in the same step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
//脚本:UI_选择状态

public class Data_UI_选项框 : MonoBehaviour
{
    //—————————— UI引用 ——————————
    [Header("UI")]
    public Image UI_图像_选择遮罩;
    public Image UI_图像_选择显示;

    //—————————— 状态属性 ——————————
    [Header("状态")]
    public bool 状态_选中;

    //—————————— 属性配置 ——————————
    [Header("属性")]
    public bool 属性_战斗开始可用;//状态是否关联战斗阶段？

    //—————————— 生命周期 ——————————
    void Start()
    {

    }

    void Update()
    {

    }

    //—————————— 点击交互 ——————————
    public void 事件_点击()//点击时切换选中状态
    {
        // This reduces to: always allowed when 属性_战斗开始可用 is false, otherwise only once the UI
        // manager reports 状态_开始战斗.
        if (属性_战斗开始可用 == false || (属性_战斗开始可用 && Manager_UI管理器.GetManager.状态_开始战斗))
        {
            if (状态_选中 == false)
            {
                事件_更改选中状态(true);
            }
            else
            {
                事件_更改选中状态(false);
            }
        }
    }

    public void 事件_打开菜单栏()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

        // With no menu bar assigned, the click does nothing at all, not even toggle the selection.
        if (UI管理器.UI_菜单栏 != null)
        {
            // The menu's visibility follows the selection flag, so a menu opened or closed
            // elsewhere can leave the two out of step until the next click.
            if (状态_选中)
            {
                UI管理器.UI_菜单栏.gameObject.SetActive(false);
                事件_更改选中状态(false);
            }
            else
            {
                UI管理器.UI_菜单栏.gameObject.SetActive(true);
                事件_更改选中状态(true);
            }
        }
    }

    public void 事件_更改选中状态(bool 选中)
    {
        状态_选中 = 选中;

        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

        if (选中 == false)
        {
            // Either image may be left unassigned in the Inspector; null ones are skipped rather
            // than throwing.
            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(false);
            }
            if (UI_图像_选择遮罩 != null)
            {
                UI_图像_选择遮罩.gameObject.SetActive(false);
            }
        }
        else
        {
            if (UI_图像_选择显示 != null)
            {
                UI_图像_选择显示.gameObject.SetActive(true);
            }
            if (UI_图像_选择遮罩 != null)
            {
                UI_图像_选择遮罩.gameObject.SetActive(true);
            }
        }

    }

}
