using UnityEngine;
using UnityEngine.UI;

public class 地图格子图标
{
    public static void 输出_图片(地图格子图标类型 K, SpriteRenderer S)
    {
        object[] D_图片 = Resources.LoadAll("UI_对话框");
        switch (K)
        {
            case 地图格子图标类型.种植:
                S.sprite = (Sprite)D_图片[13];
                break;
            case 地图格子图标类型.种植_坏:
                S.sprite = (Sprite)D_图片[15];
                break;
            case 地图格子图标类型.种植_好:
                S.sprite = (Sprite)D_图片[14];
                break;
            case 地图格子图标类型.铲除:
                S.sprite = (Sprite)D_图片[16];
                break;
            case 地图格子图标类型.升级:
                S.sprite = (Sprite)D_图片[13];
                break;
            case 地图格子图标类型.技能:
                S.sprite = (Sprite)D_图片[17];
                break;
            case 地图格子图标类型.装备:
                S.sprite = (Sprite)D_图片[18];
                break;
        }
    }
}
