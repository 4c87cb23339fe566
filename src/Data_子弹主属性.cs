using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class Data_子弹主属性 : MonoBehaviour
{
    [Header("组件")]
    public UnityArmatureComponent Data_Arm; // 骨骼组件
    public BoxCollider2D Data_Col;    // 碰撞组件

    [Header("碰撞")]
    public float 碰撞_碰撞箱上位置;      // 上位置 在Start里获得
    public float 碰撞_碰撞箱厚度;        // 厚度 在Start里获得
    [Header("移动")]
    public Vector2 移动_移动方向;     // 移动方向

    public float 移动_移动速度;       // 移动速度 
    public float 移动_Y速度;          // Y速度 可以调整方向

    public float 移动_速度倍率;

    [Header("抗性")]
    public float 抗性_生命值_上限;    // 上限
    public float 抗性_生命值;         // 数值

    [Header("攻击")]
    public float 攻击_伤害;           // 伤害
    public float 攻击_力度;           // 力度
    public float 攻击_击退;           // 击退
    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    public Data_单位主属性 判断_当前目标;
    public Data_单位主属性 判断_主人;

    public float 判断_高度 = 0f;
    public int 判断_阵营;
    public int 判断_行;

    [Header("状态")]
    public bool 状态_命中;           // 是否命中

    [Header("判断")]
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned collider with the one on this object; if there is none,
        // both collision fields keep their Inspector values.
        Data_Col = transform.GetComponent<BoxCollider2D>();
        if(Data_Col != null)
        {
            // Read once at Start, so later resizing or moving does not update these values.
            碰撞_碰撞箱厚度 = Data_Col.size.x;
            碰撞_碰撞箱上位置 = transform.position.x;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
