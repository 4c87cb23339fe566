using UnityEngine;
using UnityEngine.UI;

public class 卡牌框图像
{
    public static void 输出_图片(卡牌框类型 K, UnityEngine.UI.Image S)
    {
        object[] SP1 = Resources.LoadAll("UI_卡槽");
        switch(K)
        {
            case 卡牌框类型.初始:
                S.sprite = (Sprite)SP1[14];
                break;
            case 卡牌框类型.植物:
                S.sprite = (Sprite)SP1[5];
                break;
            case 卡牌框类型.升级:
                S.sprite = (Sprite)SP1[7];
                break;
            case 卡牌框类型.技能:
                S.sprite = (Sprite)SP1[11];
                break;
            case 卡牌框类型.装备:
                S.sprite = (Sprite)SP1[12];
                break;
        }
    }
}
