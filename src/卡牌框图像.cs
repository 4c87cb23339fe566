/*
 * Sets a card frame Image's sprite by frame type. Each call loads every asset in the Resources
 * folder UI_卡槽 and casts the entry at a fixed index to Sprite; a type without a case leaves the
 * sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class 卡牌框图像
{
    public static void 输出_图片(卡牌框类型 类型, Image 图像)
    {
        object[] 图片集 = Resources.LoadAll("UI_卡槽");
        switch(类型)
        {
            case 卡牌框类型.初始:
                图像.sprite = (Sprite)图片集[14];
                break;
            case 卡牌框类型.植物:
                图像.sprite = (Sprite)图片集[5];
                break;
            case 卡牌框类型.升级:
                图像.sprite = (Sprite)图片集[7];
                break;
            case 卡牌框类型.技能:
                图像.sprite = (Sprite)图片集[11];
                break;
            case 卡牌框类型.装备:
                图像.sprite = (Sprite)图片集[12];
                break;
        }
    }
}
