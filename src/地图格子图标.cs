/*
 * Sets a SpriteRenderer's sprite for a map-cell icon type, using a fixed index into every asset
 * loaded from the "UI_对话框" resource path. 种植 and 升级 share the same index. A type with no case
 * leaves the sprite unchanged, and each call loads the assets again.
 */
using UnityEngine;
using UnityEngine.UI;

public class 地图格子图标
{
    public static void 输出_图片(地图格子图标类型 类型, SpriteRenderer 图像)
    {
        object[] 图片集 = Resources.LoadAll("UI_对话框");
        switch (类型)
        {
            case 地图格子图标类型.种植:
                图像.sprite = (Sprite)图片集[13];
                break;
            case 地图格子图标类型.种植_坏:
                图像.sprite = (Sprite)图片集[15];
                break;
            case 地图格子图标类型.种植_好:
                图像.sprite = (Sprite)图片集[14];
                break;
            case 地图格子图标类型.铲除:
                图像.sprite = (Sprite)图片集[16];
                break;
            case 地图格子图标类型.升级:
                图像.sprite = (Sprite)图片集[13];
                break;
            case 地图格子图标类型.技能:
                图像.sprite = (Sprite)图片集[17];
                break;
            case 地图格子图标类型.装备:
                图像.sprite = (Sprite)图片集[18];
                break;
        }
    }
}
