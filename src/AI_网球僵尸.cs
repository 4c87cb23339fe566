/*
 * Drives a melee unit that also has one charged ranged throw, with every step reading and writing
 * the shared Data_主属性 record. Each frame runs four passes in order: health, then state, then
 * animation, then draw order. A repeating invoke set up in Start scans the unit's row for the
 * nearest melee target and, while the charge is held, can switch to "spell". 动画_当前动画 works as a
 * state machine that the animation pass turns into clips. Skeleton frame events then call back to
 * deal damage, fire the projectile, return to "stand" or destroy the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_网球僵尸 : MonoBehaviour
{
    #region 组件

    // 自身属性全面记录 主要编写在data里
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    #endregion

    #region 音效

    /// <summary>
    /// Each list is indexed with Random.Range(0, Count), so it needs at least one clip whenever its
    /// event fires. Random.Range(0, 0) returns 0, and indexing an empty list throws.
    /// </summary>
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_技能 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    #endregion

    #region 物体

    /// <summary>
    /// The two limb prefabs must carry Data_断肢主属性 and the bullet prefab must carry Data_子弹主属性,
    /// because those components are fetched with GetComponent right after Instantiate.
    /// </summary>
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_子弹;

    #endregion

    #region 技能
    /// <summary>
    /// The SPELL frame event sets this to false. After that the racket slot stays hidden and the
    /// target scan no longer picks "spell".
    /// </summary>
    [Header("技能")]
    public bool 技能_技能充能 = true;

    #endregion

    #region 基础方法

    // 定时更新目标
    private void Start()
    {
        // Staggers the row scans: this unit's first scan waits 检测单位_时间点 seconds, then the shared
        // value moves on by one frame and wraps to 0 past 上限. For example, at 0.2 with deltaTime
        // 0.016, this unit starts at 0.2 s and the next one at 0.216 s.
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0f;
            }
        }
        Data_主属性.动画_当前动画 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one full pass while 状态_初始化 is still false. A unit that starts below a health
        // threshold swaps its slots without spawning severed limbs. The arm sound is skipped, but
        // the head branch still plays its sound.
        Update();
        Data_主属性.状态_初始化 = true;
    }
    // 每帧更新 伴随着游戏速度变化
    private void Update()
    {
        // The order matters. Health can set "death" before the state pass chooses a behaviour, and
        // the animation pass then plays whatever name the state pass left.
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    // 更新生命值相关
    public void 更新_生命值更新()
    {
        if(!技能_技能充能)
        {
            // A display index of -1 hides the slot, so the racket disappears once the throw is
            // spent.
            Data_主属性.Data_Arm.armature.GetSlot("网球拍").displayIndex = -1;
        }
        // 生命值>50%上限 显示外观1 <50% 显示外观2 <尸体 显示外观3
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            // The threshold is the midpoint between corpse health and the maximum. With 上限 200 and
            // 尸体 50 it is 150 * 0.5 + 50 = 125. Stepping 抗性_生命值_状态 from 0 to 1 to 2 makes each
            // stage run only once.
            Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 1;
            if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                // The limb spawns at the unit's position and is flipped to its facing. Its image
                // is raised to height plus stature, minus 1 for the arm, and Y落点 keeps the ground
                // y it falls to.
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 - 1);
                断肢.Y落点 = transform.position.y;
            }
        }
        // The multiplier 0 reduces the threshold to corpse health itself. The two checks run one
        // after the other, so a single big hit past both thresholds runs the arm stage and the
        // head stage in the same call.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("帽子").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.抗性_防具_生命值 = 0;
            输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.状态_初始化)
            {
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                断肢.Y落点 = transform.position.y;
            }
        }
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            // At or below corpse health the unit bleeds 尸体 * 0.25 per second at game speed 1.
            // Starting at exactly 50, it reaches 0 after 4 seconds.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        // 死亡
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // This is set again on every frame with health at or below 0. The state switch has no
            // "death" case and the stun check skips "death", so nothing moves the unit out of it.
            Data_主属性.动画_当前动画 = "death";
        }
    }

    // 更新状态相关 
    public void 更新_状态更新()
    {
        // 方向更新
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        // 攻击间隔计时
        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown fills only while the unit is not stunned, in scaled time. The cap is
            // checked before adding, so 攻击_间隔 can end slightly above 攻击_间隔上限.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // 判断是否走出范围内
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            // Drops a target that no longer passes the melee checks, for example because it died,
            // moved behind the unit or left the row.
            Data_主属性.判断_当前目标 = null;
        }

        // 晕厥优先级最大
        if (Data_主属性.状态_晕厥 > 0)
        {
            // Stun takes priority over every state except death and the two hit reactions, which
            // play out first.
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "stand";
        }

        // 行为更新
        Data_主属性.移动_当前速度 = 0f;
        // Speed is zeroed first, so only "walk" moves the unit. The transitions are: stand to
        // attack on a full cooldown, stand to walk with no target, walk to stand on finding one,
        // and attack to stand when 无法攻击. Clearing 动画_播放动画 forces the clip to restart.
        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;
            case "walk":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                else
                {
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                    // Moves in world space along x only, with 移动_前进方向 giving the sign.
                    gameObject.transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0f, 0f) * Data_主属性.移动_当前速度, Space.World);
                }
                break;
            case "attack":
                if (Data_主属性.状态_无法攻击)
                {
                    // 打断攻击
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
        }
    }

    // 更新动画相关
    public void 更新_动画更新()
    {
        // 更新尺寸
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        // 更新骸骨高度
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        // 判断并播放动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // The clip name is the state plus a number. The integer Random.Range(0, 1) always
            // gives 0 (for example "walk0"), while attack picks "attack0" to "attack2".
            int 动画序号 = 0;
            switch(Data_主属性.动画_播放动画)
            {
                case "walk":
                    动画序号 = UnityEngine.Random.Range(0, 1);
                    break;
                case "attack":
                    动画序号 = UnityEngine.Random.Range(0, 3);
                    break;
                case "death":
                    动画序号 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    动画序号 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    动画序号 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动画序号, -1, -1);
        }
        // 更新动画速度
        switch (Data_主属性.动画_播放动画)
        {
            // Every state's speed includes a random 0.8 to 1.2 factor, rolled again each frame.
            // Attack and spell scale by 状态_攻击动画, all others by 状态_移动动画.
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
        }
    }


    // 更新层相关
    public void 更新_层更新()
    {
        // Units lower on screen get a higher order and draw in front. For example, y = 2.345 gives
        // (int)(-234.5) = -234.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    #endregion

    #region 进阶方法

    // 从对应格子中找单位 对符合条件的单位取值
    public void 更新_目标集判断()
    {
        // Row 0 means the unit is not placed in a row, so the scan is skipped.
        if(Data_主属性.判断_行 != 0)
        {
            // 判断功能只在游戏中生效
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // Each unit that passes replaces the target, and 判断_目标判断 rejects anything not strictly
            // closer than the current one. For example, A at edge distance 3 becomes the target,
            // then B at 1.5 passes and replaces it, so the nearest wins.
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null && 判断_目标判断(单位集[i]))
                {
                    Data_主属性.判断_当前目标 = 单位集[i];
                }
            }
            if(技能_技能充能)
            {
                // The throw starts only from stand or walk, so it never cuts into an attack, a hit
                // or death. The first unit in range is enough.
                if(Data_主属性.动画_当前动画 == "stand" || Data_主属性.动画_当前动画 == "walk")
                {
                    单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
                    for (int i = 0; i < 单位集.Count; i++)
                    {
                        if (单位集[i] != null && 判断_目标判断_远程(单位集[i]))
                        {
                            Data_主属性.动画_当前动画 = "spell";
                            break;
                        }
                    }
                }
            }
        }
    }

    // 近战得到的单位 优先选择范围内 优先判断
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // Edge distance is the x gap minus the target's scaled collision radius. With a gap of 2,
        // 碰撞范围 0.5 and 尺寸 1, that gives 1.5, which is compared against 攻击_范围 * 属性_尺寸.
        if(data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        // Only units at or ahead of the unit in its facing direction count.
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
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        // This check is skipped for the current target itself. With the >= comparison a tie keeps
        // the existing target.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
        {
            return false;
        }
        return true;
    }

    // 远程得到的单位
    private bool 判断_目标判断_远程(Data_单位主属性 data)
    {
        // Differs from the melee check in three ways. It honours 无法检测_远程 instead of 近战, excludes
        // 低矮 units, and uses a fixed reach of 6 * 属性_尺寸 with no nearest-target rule.
        if (data.抗性_生命值 <= 0)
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
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 6f * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    #endregion

    #region 响应方法

    // 根据骨骼动画帧事件字符串由骨骼系统调用
    private void 响应_事件响应(string type, EventObject obj)
    {
        // Frame events carry these names in the skeleton data. The _END events return the unit to
        // "stand" so the state pass can choose the next action.
        switch (obj.name)
        {
            case "ATTACK":
                // A corpse-stage unit does not strike. The cooldown is reset to a random value
                // between -0.1 and 0.1 so attacks drift apart, and the row is scanned again so the
                // hit lands on the nearest current target.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // 执行当前攻击准备
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                    更新_目标集判断();
                    // 有目标时造成伤害
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // 攻击计算
                        float 力度倍率 = UnityEngine.Random.Range(0.5f, 3f);
                        // One random 0.5 to 3 roll scales both force and knockback. Damage is
                        // (base + bonus) * modifier.
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 力度倍率, Data_主属性.攻击_击退 * 力度倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
            case "SPELL":
                // Spends the charge the moment the throw frame fires. The bullet spawns 0.75 units
                // ahead in the facing direction.
                技能_技能充能 = false;
                输出.输出_音效(音效_技能[UnityEngine.Random.Range(0, 音效_技能.Count)]);
                GameObject 子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.75f, 0f, 0f), Quaternion.identity);
                Data_子弹主属性 子弹属性 = 子弹.GetComponent<Data_子弹主属性>();
                子弹属性.判断_阵营 = Data_主属性.判断_阵营;
                子弹属性.判断_主人 = Data_主属性;
                输出.输出_阵营_子弹(子弹属性, 子弹属性.判断_阵营);
                // The projectile carries 5 times the melee damage, 10 times the knockback and
                // force, and twice the armour-break ratio. For example, base 10, bonus 2 and
                // modifier 1 give 60.
                子弹属性.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * 5f * Data_主属性.状态_修正_攻击伤害;
                子弹属性.攻击_击退 = Data_主属性.攻击_击退 * 10f;
                子弹属性.攻击_力度 = Data_主属性.攻击_力度 * 10f;
                子弹属性.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例 * 2f;
                子弹属性.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                子弹属性.判断_行 = Data_主属性.判断_行;
                子弹属性.抗性_生命值 = 1f;
                子弹属性.抗性_生命值_上限 = 1f;
                子弹属性.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                子弹属性.移动_移动速度 = 12f;
                子弹属性.判断_高度 = 0.9f;
                子弹属性.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
                子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "DEATH":
                // Destroying the object also stops the repeating scan started in Start.
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[UnityEngine.Random.Range(0, 音效_倒地.Count)]);
                break;
        }
    }

    // 处理受到的伤害
    public void 事件响应_伤害(object[] A)
    {
        // A[0] is not read. Each later slot is unboxed to its exact type, so a double or an int
        // passed where a float is expected throws InvalidCastException. Only the force value
        // affects behaviour here.
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        // 受击动画
        if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            // With 抗性_力度 at 10, a force of 15 gives "hit" and 25 gives "bhit". The second check
            // overrides the first. Clearing 动画_播放动画 restarts the reaction even when it is already
            // playing.
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }

        if (力度 > Data_主属性.抗性_力度 * 2)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
    #endregion
}
