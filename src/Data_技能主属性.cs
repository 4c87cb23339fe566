using UnityEngine;
using DragonBones;

/// <summary>
/// Plain data holder; nothing here reads or changes these fields.
/// </summary>
public class Data_技能主属性 : MonoBehaviour
{
    [Header("组件")]
    public UnityArmatureComponent Data_Arm; // 骨骼组件

    [Header("判断")]
    public int 判断_阵营;
    public int 判断_行;

    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_范围;
    public float 攻击_间隔上限;
    public float 攻击_间隔;
    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    [Header("移动")]
    public float 移动_移动速度;

    /// <summary>
    /// Defaults apply to newly added components only; serialized scene or prefab values override
    /// them.
    /// </summary>
    public float 移动_当前方向 = 1;
    public float 移动_前进方向 = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
