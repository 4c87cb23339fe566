/*
 * A melee unit that fights enemies in its own row, run through one shared attribute component,
 * Data_主属性. Update checks health, advances a state machine keyed on animation names, plays and
 * speeds the DragonBones animation, and sets draw order. Targets come from the game manager's row
 * list and are rescanned on a staggered timer. Armature frame events deal the hits, fire a
 * triple-strength row attack, destroy the object and move states on. 事件响应_伤害 parries melee
 * physical hits from the front and pushes the attacker back. Clearing 动画_播放动画 to "" makes the next
 * animation update replay 动画_当前动画.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using DragonBones;

public class AI_剑竹 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    //物体
    [Header("物体")]
    public GameObject 物体_格挡;
    //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    /// <summary>
    /// Played when 事件响应_伤害 parries a hit; one clip is picked at random.
    /// </summary>
    public List<AudioClip> 音效_格挡 = new List<AudioClip>();
    /// <summary>
    /// Played on the "hj" frame event; one clip is picked at random.
    /// </summary>
    public List<AudioClip> 音效_挥剑 = new List<AudioClip>();
    //技能
    [Header("技能")]
    public float 技能_间隔上限;
    /// <summary>
    /// Charges toward 技能_间隔上限 in 更新_状态更新 and is reset to 0 by the SPELL event; the "光芒" slot is
    /// shown only while it is at or above the cap.
    /// </summary>
    public float 技能_间隔;

    void Start()
    {
        
        var 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan is delayed by the manager's shared 检测单位_时间点, which each new unit then
            // moves on by one frame and wraps to 0 past 检测单位_时间上限. Units created together
            // therefore scan at different offsets rather than on the same frame.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0f;
            }
        }
        // The "redy" entrance plays only on first start outside sandbox mode; otherwise the unit
        // starts in "stand".
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }

        // All combat actions and most state changes arrive through this listener as frame events
        // from the animation data.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one full update at once, so the chosen animation is faded in during Start rather
        // than on the next frame.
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

    public void 更新_生命值更新()
    {
        // Death hides the glow and returns early, so the charge check below cannot show it again.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
            Data_主属性.Data_Arm.armature.GetSlot("光芒").displayIndex = -1;
            return;
        }

        if (技能_间隔 >= 技能_间隔上限)
        {
            Data_主属性.Data_Arm.armature.GetSlot("光芒").displayIndex = 0;
        }
        else
        {
            Data_主属性.Data_Arm.armature.GetSlot("光芒").displayIndex = -1;
        }
    }

    public void 更新_状态更新()
    {
        // Both cooldowns grow by deltaTime × 状态_全局动画 × 状态_攻击动画 × game speed. For example,
        // multipliers 1 and 0.5 at speed 2 add 1 per second. They stop growing once they reach the
        // cap and may overshoot it by one step.
        float 速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)//攻击间隔
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 速度;
        }

        if (技能_间隔 < 技能_间隔上限)
        {
            技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 速度;
        }

        // Drops a target once it stops qualifying. When it is checked against itself, the
        // nearer-than-current test in 判断_目标判断 is skipped.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                // The unit leaves "stand" for the attack wind-up only when it has a target and the
                // attack cooldown is full.
                if (Data_主属性.判断_当前目标!=null&&Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack_redy")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack_redy";
                }
                break;
            case "attack_stand":
                if (Data_主属性.判断_当前目标!=null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                    }
                }
                else
                {
                    // When the target is gone, the unit rescans at once, so a nearby enemy keeps
                    // it in the attack loop instead of ending it.
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 == null && Data_主属性.动画_当前动画 != "attack_end")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack_end";
                    }
                }
                break;
            case "attack":
                // In the attack states, 状态_无法攻击 forces a return to "stand". "death" never leaves;
                // removal waits for the DEATH event.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "attack_redy":
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "attack_end":
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "death":
                break;
            case "gd":
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
        }
    }

    public void 更新_动画更新()
    {
        //缩放
        Data_主属性.transform.localScale = new Vector3(
            Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸,
            Data_主属性.属性_尺寸,
            Data_主属性.属性_尺寸);
        // Scale x carries the facing (移动_当前方向), so a negative direction mirrors the unit. The
        // armature is raised by 移动_高度.
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 随机数 = 0;
            if (Data_主属性.动画_播放动画 == "death")
            {
                // An integer Random.Range excludes its upper bound, so this is always 0. Every
                // clip is played as the state name plus "0", e.g. "attack0".
                随机数 = UnityEngine.Random.Range(0, 1);
            }
            // Fades in the new clip only when the wanted state differs from the playing one, so a
            // clip starts once per change rather than every frame.
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 随机数.ToString(), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        // Idle-type states scale by 状态_移动动画 and attack-type states by 状态_攻击动画, with a fresh
        // 0.8–1.2 jitter each frame. "gd" and "spell" use no jitter. A state not listed here keeps
        // the previous timeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "gd":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1f;
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack_redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack_stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack_end":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1f;
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front. For example, y = 1.25 gives order -125 and y = -0.5 gives 50.
        // The int cast truncates toward zero.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }


    //判断
    public void 更新_目标集判断()
    {
        // Row 0 means no scan. Each accepted unit must be strictly nearer than the target already
        // held, so the loop ends on the nearest valid unit. A tie keeps the earlier one.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 同行单位 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 同行单位.Count; i++)
            {
                Data_单位主属性 Data = 同行单位[i];
                if (Data != null && 判断_目标判断(Data))
                {
                    Data_主属性.判断_当前目标 = Data;
                }
            }
        }

    }

    /// <summary>
    /// A candidate must be alive and in another camp, and none of its 无法检测 flags may be set. It
    /// must have a ground, low-air or low collision type, be ahead of the facing (equal x passes)
    /// and be in the same row.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_近战 == true)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x) return false;
        }
        else
        {
            if (data.transform.position.x > transform.position.x) return false;
        }
        // Reach is measured to the target's edge: the x gap minus its 判断_碰撞范围×size, compared with
        // 攻击_范围×own size. For example, gap 3 with radius 0.5 and size 2 gives 2, which exceeds a
        // reach of 1.5×1 and is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Applies the same filter as 判断_目标判断 but without the nearest-target comparison, so the SPELL
    /// event hits every qualifying unit in the row.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_近战 == true)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x) return false;
        }
        else
        {
            if (data.transform.position.x > transform.position.x) return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        
        return true;
    }

    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Resets the attack cooldown to a value between -0.1 and 0.1 so repeated attacks
                // drift apart. The rescan then aims the hit at the nearest valid enemy at the
                // frame the blow lands.
                Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                更新_目标集判断();
                if (Data_主属性.判断_当前目标 != null)
                {
                    // Only force and knockback are scaled by 0.75–1.25; damage is sum of base and
                    // bonus, times the modifier.
                    float 随机倍率 = UnityEngine.Random.Range(0.75f, 1.25f);
                    输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机倍率, Data_主属性.攻击_击退 * 随机倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    if (音效_攻击.Count > 0)
                    {
                        // An integer Random.Range excludes Count, so every index drawn is valid.
                        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
            case "hj":
                if (音效_挥剑.Count > 0)
                {
                    输出.输出_音效(音效_挥剑[UnityEngine.Random.Range(0, 音效_挥剑.Count)]);
                }
                break;
            case "SPELL":
                var 游戏管理器 = Manager_游戏管理器.GetManager;
                Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                // Spending the skill also resets the attack cooldown, and the emptied 技能_间隔 hides
                // the glow until it charges again.
                技能_间隔 = 0f;
                if (音效_攻击.Count > 0)
                {
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                }
                // Copies the row list and skips the copy when the manager returns null, so the
                // loop never runs on a missing list.
                List<Data_单位主属性> 同行单位 = new List<Data_单位主属性>();
                if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                {
                    同行单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 同行单位.Count; i++)
                {
                    Data_单位主属性 Data = 同行单位[i];
                    if (Data != null && 判断_目标判断_范围(Data))
                    {
                        // Damage, force and knockback are tripled. Armor-break and penetration use
                        // the normal values.
                        输出.输出_伤害(Data.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害*3, Data_主属性.攻击_力度*3, Data_主属性.攻击_击退*3, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                    }
                }
                break;
            case "DEATH":
                {
                    Destroy(gameObject);
                    break;
                }
            case "REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "SPELL_GD":
                // While set, 事件响应_伤害 parries again even when the unit is already in "gd".
                Data_主属性.状态_剑竹格挡 = true;
                break;
            case "SPELL_GD_END":
                Data_主属性.状态_剑竹格挡 = false;
                break;
            case "SPELL_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "attack_stand";
                break;
            case "GD_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "attack_stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "attack_stand";
                break;
            case "ATTACK_REDY":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "attack_stand";
                break;
            case "ATTACK_REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
        }
    }

    /// <summary>
    /// Reads the payload by position: A[1] is the attacker, A[2]–A[5] are floats and A[6]–A[7] are
    /// the damage enums; A[0] is not read. The casts unbox, so a slot holding another type throws
    /// InvalidCastException.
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
        if (攻击者 != null)
        {
            // Only hits from an attacker the unit faces are parried; hits from behind return here.
            if (Data_主属性.移动_当前方向 > 0)
            {
                if (攻击者.transform.position.x < transform.position.x) return;
            }
            else
            {
                if (攻击者.transform.position.x > transform.position.x) return;
            }

            if (弹药类型 == 伤害_弹药类型.近战 && 属性类型 == 伤害_属性类型.物理)
            {
                // A hit is parried unless the unit is already in "gd" with 状态_剑竹格挡 off.
                if (Data_主属性.动画_当前动画 != "gd" || Data_主属性.状态_剑竹格挡 == true)
                {
                    float 技能格挡加成 = 0f;
                    // During "spell" the animation is kept and the counter-push gets a bonus of 6;
                    // otherwise the unit switches to "gd".
                    if (Data_主属性.动画_当前动画 != "spell")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "gd";
                    }
                    else
                    {
                        技能格挡加成 = 6f;
                    }
                    Data_主属性.攻击_间隔 = 0f;
                    // The parry effect appears at a random point 0.8–1.4 above the unit with a
                    // random spin.
                    var 格挡物体 = Instantiate(物体_格挡, transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(0.8f, 1.4f), 0f), Quaternion.identity);
                    格挡物体.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
                    if (音效_格挡.Count > 0)
                    {
                        输出.输出_音效(音效_格挡[UnityEngine.Random.Range(0, 音效_格挡.Count)]);
                    }
                    if (攻击者 != null)
                    {
                        Data_单位主属性 Data = 攻击者.GetComponent<Data_单位主属性>();
                        if (Data != null)
                        {
                            float 抗性力度 = 0f;
                            // The push is sized to beat the attacker's own force resistance, plus
                            // armor resistance while its armor has health, but only for 判断_体型 up
                            // to 3. For example, resistance 2 and armor 1 during a spell give
                            // force 10 and knockback 18.
                            if (Data.判断_体型 <= 3f)
                            {
                                抗性力度 = Data.抗性_力度;
                                if (Data.抗性_防具_生命值 > 0)
                                {
                                    抗性力度 += Data.抗性_防具_力度;
                                }
                            }
                            输出.输出_伤害(Data.gameObject, gameObject, 0, 抗性力度 + 1f + 技能格挡加成, 12f + 技能格挡加成, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        }
                    }
                }
            }
        }
    }
}
