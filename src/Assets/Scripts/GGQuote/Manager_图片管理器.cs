/*
 * Holds five Inspector-assigned Sprite fields and has no behaviour of its own.
 */
using UnityEngine;
public class Manager_图片管理器 : MonoBehaviour
{
    [Header("卡牌框")]
    public Sprite 卡牌框_初始;
    public Sprite 卡牌框_植物;
    public Sprite 卡牌框_升级;
    public Sprite 卡牌框_技能;
    public Sprite 卡牌框_装备;
}
