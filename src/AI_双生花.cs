/*
 * Runs a non-attacking unit that survives its first death. The first time health reaches 0, 状态_复活
 * is set, health returns to 1 and 标签_计数 becomes 1. From then on, the right flower's slots are
 * hidden every frame. Reaching 0 again plays the death animation, and its "DEATH" frame event
 * destroys the object. Animation selection, time scaling, sorting and hit reactions follow the
 * same frame-by-frame order as the other unit scripts: health, state, animation, then layer.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_双生花 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("状态")]
    public bool 状态_复活;

    void Start()
    {
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        Update();
        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    void 更新_生命值更新()
    {
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // The revive happens once; 状态_复活 stays true afterwards, so the next death is final.
            if (状态_复活 == false)
            {
                状态_复活 = true;
                Data_主属性.标签_计数 = 1;
                Data_主属性.抗性_生命值 = 1;
            }
            else
            {
                Data_主属性.动画_当前动画 = "death";
            }
        }
        // Setting displayIndex to -1 hides a DragonBones slot. This is applied every frame because
        // animations can set the displays again.
        if(状态_复活)
        {
            Data_主属性.Data_Arm.armature.GetSlot("右花藤蔓").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右花头部").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右花花瓣1").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右花花瓣2").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右花左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右花右眼").displayIndex = -1;
            // The left flower's eye slots switch to display 3 only while standing.
            if (Data_主属性.动画_当前动画 == "stand")
            {
                Data_主属性.Data_Arm.armature.GetSlot("左花左眼").displayIndex = 3;
                Data_主属性.Data_Arm.armature.GetSlot("左花右眼").displayIndex = 3;
            }
        }
    }
    /// <summary>
    /// Only copies the forward direction; the state cases do nothing here.
    /// </summary>
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        switch (Data_主属性.动画_当前动画)
        {
            case "stand":

                break;
            case "death":

                break;
            default:
                break;
        }
    }
    public void 更新_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 变体 = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "death":
                    // The int overload excludes its upper bound, so the death variant is always 0
                    // and the clip becomes "death0".
                    变体 = Random.Range(0, 1);
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 变体, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                // timeScale is set again every frame with a random 0.8–1.2 jitter on top of the
                // global and movement multipliers.
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            default:
                break;
        }
    }
    public void 更新_层更新()
    {
        // Lower units get a higher order and draw in front. For example, y 2 gives -200.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "DEATH":
                Destroy(gameObject);
                break;
            case "REDY_END":
                // Clearing the played name makes 更新_动画更新 fade "stand" in anew.
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Health is not changed here. Armor with health left lowers the force; force above 抗性_力度
    /// triggers hit unless bhit is playing, and force above twice that triggers bhit.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            力度 -= Data_主属性.抗性_防具_力度;
        }
        if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if (力度 > Data_主属性.抗性_力度 * 2)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
