/*
 * Drives a stationary unit that lobs projectiles at enemies in its own row. The game manager's
 * scheduler calls 更新_目标集判断 at staggered intervals to choose a target. Each frame, Update runs four
 * steps in order: health, state, animation and sorting. These steps share state through the string
 * fields 动画_当前动画 (the wanted animation) and 动画_播放动画 (the playing one) on Data_主属性. DragonBones
 * frame events end animations, fire the shot on "ATTACK" and destroy the object on "DEATH".
 * 事件响应_伤害 only switches to a hit or bhit animation; health is read, not changed, here.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_卷心菜投手 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("物体")]
    public GameObject 物体_子弹;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;

        if (游戏管理器 != null)
        {
            // The first scan starts at the manager's shared 检测单位_时间点. That value then advances by
            // one frame's delta and wraps to 0 past 检测单位_时间上限, so units spawned together scan at
            // offset times. For example, a start of 0.3 with interval 0.5 scans at 0.3, 0.8, 1.3
            // and so on.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }

        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);

        // Running one Update before setting 状态_初始化 makes the first animation start in the same
        // frame.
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
            Data_主属性.动画_当前动画 = "death";
        }
    }
    public void 更新_状态更新()
    {
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The reload timer grows by scaled time only while below its cap, so it can pass the
            // cap by at most one frame's step.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // The current target is checked again each frame. When it is the current target, the
        // preference block in 判断_目标判断 is skipped.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else
        {
            if (Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "stand";
            }
        }
        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    // Clearing the played name forces 更新_动画更新 to fade the new clip in again.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                }
                break;
            case "redy":
                break;
            case "attack":
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "hit":
                break;
            case "bhit":
                break;
            case "death":

                break;
            default:
                break;
        }
    }
    public void 更新_动画更新()
    {
        // A negative x scale mirrors the unit. For example, direction -1 with size 1.5 gives
        // (-1.5, 1.5, 1.5).
        Data_主属性.transform.localScale = new Vector3((Data_主属性.移动_当前方向) * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 变体 = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // The int overload excludes its upper bound, so attack picks a variant from 0
                    // to 2, and the other cases always pick 0.
                    变体 = Random.Range(0, 3);
                    break;
                case "death":
                    变体 = Random.Range(0, 1);
                    break;
                case "bhit":
                    变体 = Random.Range(0, 1);
                    break;
                case "hit":
                    变体 = Random.Range(0, 1);
                    break;
            }
            // The clip name is the state plus the variant, for example "attack2" or "stand0".
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 变体, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        // timeScale is set again every frame with a random 0.8–1.2 jitter. Only attack uses
        // 状态_攻击动画 instead of 状态_移动动画.
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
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
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            default:
                break;
        }
    }
    public void 更新_层更新()
    {
        // Higher y gives a lower order, so units lower on screen draw in front. For example, y 1.5
        // gives -150.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// Scans only when reloaded and in a row other than 0. Each accepted candidate overwrites the
    /// target, but 判断_目标判断 compares it against the current target, so later candidates replace the
    /// target only when preferred.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
        {
            if (Data_主属性.判断_行 != 0)
            {
                List<Data_单位主属性> 目标遍历集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

                for (int i = 0; i < 目标遍历集.Count; i++)
                {
                    if (目标遍历集[i] != null)
                    {
                        if (判断_目标判断(目标遍历集[i]))
                        {
                            Data_主属性.判断_当前目标 = 目标遍历集[i];
                        }
                    }
                }
            }
        }
    }
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }

        // Only units on the side the thrower faces qualify.
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > transform.position.x)
            {
                return false;
            }
        }
        // The gap is measured to the target's scaled collision edge. For example, dx 5 with radius
        // 0.5 and size 2 gives 4; that is beyond a range of 3 at size 1, so it is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        else
        {
            if (data.判断_行 != Data_主属性.判断_行)
            {
                return false;
            }
        }

        // Preference order: a non-obstacle beats an obstacle, then the nearer edge wins, and a tie
        // keeps the current target.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                if (data.判断_标签_障碍物 == false && Data_主属性.判断_当前目标.判断_标签_障碍物 == true)
                {
                    return true;
                }
                if (data.判断_标签_障碍物 == true && Data_主属性.判断_当前目标.判断_标签_障碍物 == false)
                {
                    return false;
                }

                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                {
                    return false;
                }
            }
        }
        return true;
    }
    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "DEATH":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK":
                // With no target, the shot lands 10 units ahead in the facing direction.
                float 落点 = transform.position.x + Data_主属性.移动_当前方向 * 10;
                // Reload restarts from a random value between -0.1 and 0.1. 音效_攻击 needs at least
                // one clip for the index below.
                Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);

                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                Data_子弹主属性 子弹 = Instantiate(物体_子弹, transform.position, Quaternion.identity).GetComponent<Data_子弹主属性>();
                子弹.判断_阵营 = Data_主属性.判断_阵营;
                输出.输出_阵营_子弹(子弹, 子弹.判断_阵营);
                // For example, damage 10 plus a bonus of 2, times a modifier of 1.5, gives 18.
                子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                // One shared random ratio scales both knockback and force.
                float 随机比例 = Random.Range(0.75f, 1.5f);
                子弹.攻击_击退 = Data_主属性.攻击_击退 * 随机比例;
                子弹.攻击_力度 = Data_主属性.攻击_力度 * 随机比例;
                子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                子弹.判断_行 = Data_主属性.判断_行;
                子弹.抗性_生命值 = 1f;
                子弹.抗性_生命值_上限 = 1f;
                子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                if (Data_主属性.判断_当前目标 != null)
                {
                    float 提前量 = 0;
                    // The lead predicts the target's x one second ahead from its direction and
                    // speed.
                    提前量 = Data_主属性.判断_当前目标.移动_当前方向 * Data_主属性.判断_当前目标.移动_当前速度 * 1;
                    落点 = Data_主属性.判断_当前目标.transform.position.x + 提前量;
                    float 高度 = Data_主属性.判断_当前目标.判断_身高;

                    子弹.判断_当前目标 = Data_主属性.判断_当前目标;
                }
                子弹.判断_高度 = 2f;
                子弹.移动_速度倍率 = Random.Range(0.7f, 1f);
                // Height 2 gives an initial vertical speed of 23.
                子弹.移动_Y速度 = 25 - 子弹.判断_高度;
                // Horizontal speed is proportional to the distance to the landing point. For
                // example, distance 6 with multiplier 0.8 gives 4.8.
                子弹.移动_移动速度 = Mathf.Abs(子弹.transform.position.x - 落点) * 1 * 子弹.移动_速度倍率;
                子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
                子弹.transform.localScale = new Vector3((Data_主属性.移动_当前方向), 1, 1);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reads A[1] to A[7]; index 0 is not read. Armor with health left lowers the force. Force
    /// above 抗性_力度 plays hit unless bhit is playing, and force above twice that plays bhit. For
    /// example, resistance 10 and force 25 set hit and then bhit.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        // 解构消息内容
        GameObject 伤害_来源 = (GameObject)A[1];
        float 伤害_攻击伤害 = (float)A[2];
        float 伤害_攻击力度 = (float)A[3];
        float 伤害_攻击击退 = (float)A[4];
        float 伤害_攻击方向 = (float)A[5];
        伤害_属性类型 伤害_属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害_弹药类型 = (伤害_弹药类型)A[7];
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            伤害_攻击力度 -= Data_主属性.抗性_防具_力度;
        }
        if (伤害_攻击力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if (伤害_攻击力度 > Data_主属性.抗性_力度 * 2)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
