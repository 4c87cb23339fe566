/*
 * Drives a stationary unit that fires bullets which orbit it, charges a skill, and keeps a buff
 * based on nearby friendly flowers. Each frame, Update runs these steps in order: the glow slot,
 * the bullet slots, the timers and animation state, then the DragonBones playback and the draw
 * order. The armature's frame events close that loop: "ATTACK" spawns a bullet into 子弹_子弹集, and
 * the *_END events return the state to "stand". A repeating scan scheduled in Start sets
 * 状态_Buff_繁花守卫. When the unit is hit while its skill is charged, it spends the charge on an area
 * knockback instead of reacting to the hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_繁花守卫 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("物体")]
    public GameObject 物体_子弹;
    [Header("技能")]
    public float 技能_间隔上限;
    public float 技能_间隔;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    [Header("子弹")]
    public List<BAI_繁花守卫子弹> 子弹_子弹集 = new List<BAI_繁花守卫子弹>();
    public List<Transform> 子弹_子弹位置 = new List<Transform>();

    void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if(游戏管理器 != null)
        {
            // The first scan delay is the manager's shared 检测单位_时间点. That value is then pushed
            // forward by one frame's deltaTime and wraps to 0 past 检测单位_时间上限, so units created in
            // turn start their scans at different offsets.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        // A first spawn outside sandbox mode plays "redy" until its REDY_END event sets "stand";
        // any other case starts standing.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Calling Update here applies scale, animation and sorting before the first rendered
        // frame. 状态_初始化 is set only afterwards, so the check above sees the earlier value.
        Update();
        Data_主属性.状态_初始化 = true;
    }
    void Update()
    {
        更新_生命值更新();
        更新_子弹更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    //更新
    void 更新_生命值更新()
    {
        // A dead unit keeps "death" and skips the glow update; the animation's DEATH event later
        // destroys the object.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
            return;
        }
        // The "光芒" slot is shown (index 0) only while the skill is fully charged, and hidden with
        // -1 otherwise.
        if (技能_间隔 >= 技能_间隔上限)
        {
            Data_主属性.Data_Arm.armature.GetSlot("光芒").displayIndex = 0;
        }
        else
        {
            Data_主属性.Data_Arm.armature.GetSlot("光芒").displayIndex = -1;
        }
    }
    public void 更新_子弹更新()
    {
        if (子弹_子弹集.Count > 0)
        {
            // Orbiting bullet i is sent to position i, so 子弹_子弹位置 needs at least as many entries
            // as live bullets (at most 8, see the stand case). Removing a destroyed entry shifts
            // later bullets down one slot, and i-- re-checks the element that moved into index i.
            for (int i = 0; i < 子弹_子弹集.Count; i++)
            {
                if (子弹_子弹集[i] != null)
                {
                    if (子弹_子弹集[i].状态_子弹状态 == BAI_繁花守卫子弹.繁花守卫子弹状态.环绕)
                    {
                        子弹_子弹集[i].Data_目标 = 子弹_子弹位置[i];
                    }
                }
                else
                {
                    子弹_子弹集.Remove(子弹_子弹集[i]);
                    i--;
                }
            }
        }
    }
    public void 更新_状态更新()
    {
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // Both timers grow by deltaTime scaled by the animation multipliers and the game
            // speed, then stop once they reach their limit. Example: deltaTime 0.02, multipliers 1
            // and 0.5, speed 2 gives a step of 0.02.
            Data_主属性.攻击_间隔 += (Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画) * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if (技能_间隔 < 技能_间隔上限)
        {
            技能_间隔 += (Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画) * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // Stun switches to "yj" unless death, a hit reaction or the spell is playing. When stun
        // ends, only "yj" returns to "stand".
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit" && Data_主属性.动画_当前动画 != "spell")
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
                // An attack starts only with a full attack timer and fewer than 8 bullets.
                // Clearing 动画_播放动画 forces 更新_动画更新 to fade the clip in again.
                if(Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && 子弹_子弹集.Count < 8 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                }
                break;
            case "attack":
                // Losing the ability to attack cancels the attack back to "stand".
                if(Data_主属性.状态_无法攻击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "death":
                break;
        }
    }
    public void 更新_动画更新()
    {
        // The sign of the x scale follows the facing direction, mirroring the whole unit.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        // A clip is faded in only when the wanted state differs from the one playing, so other
        // methods clear 动画_播放动画 to restart a state.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            int 变体 = 0;
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // The integer overload Random.Range(0, 1) excludes its upper bound and returns
                    // 0, so the clip played is, for example, "attack0".
                    变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    变体 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 变体.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch (Data_主属性.动画_播放动画)
        {
            case "redy":
            case "stand":
            case "death":
            case "bhit":
            case "hit":
            case "yj":
                // The random 0.8–1.2 factor is drawn again every frame, so playback speed jitters
                // around the scaled rate.
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
        }
    }
    public void 更新_层更新()
    {
        // Units lower on screen draw in front: y = 1.5 gives order -150, and y = 2 gives -200.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    //目标
    public void 更新_目标集判断()
    {
        // Row 0 is skipped. Otherwise units from this row and both neighbouring rows are pooled,
        // and the buff is rebuilt from zero.
        if (Data_主属性.判断_行 != 0)
        {
            Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 附近单位 = new List<Data_单位主属性>();
            if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
            }
            Data_主属性.状态_Buff_繁花守卫 = 0;
            for (int i = 0; i < 附近单位.Count; i++)
            {
                if (附近单位[i] != null && 判断_目标判断_花朵(附近单位[i]))
                {
                    // The buff sums the 标签_计数 of qualifying flowers and is capped at 10. Example:
                    // counts 4, 4 and 4 give 4, 8, then 12 clamped to 10, and any later flowers
                    // are skipped.
                    if (Data_主属性.状态_Buff_繁花守卫 >= 10)
                    {
                        break;
                    }
                    Data_主属性.状态_Buff_繁花守卫 += 附近单位[i].标签_计数;
                    if(Data_主属性.状态_Buff_繁花守卫 > 10)
                    {
                        Data_主属性.状态_Buff_繁花守卫 = 10;
                    }
                }
            }
        }
    }
    /// <summary>
    /// A flower counts only if it is alive, on the same side and detectable, is tagged as a flower
    /// and is not another 繁花守卫. It must also be at most one row away and within 2.5 × this unit's
    /// size horizontally, after subtracting its own scaled collision radius.
    /// </summary>
    bool 判断_目标判断_花朵(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形)
        {
            return false;
        }
        if (!data.标签_花朵 || data.属性_名字 == "繁花守卫")
        {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2.5f * Data_主属性.属性_尺寸 || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// A skill target must be an alive, detectable enemy that is not flagged against melee, of
    /// ground, low-air or low collision type, within 3 × size, and in this exact row. Units in
    /// adjacent rows are pooled but never pass.
    /// </summary>
    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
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
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 3f * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    //事件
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
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK": //攻击帧
                // The attack frame resets the attack timer and picks a random sound, so 音效_攻击 must
                // not be empty. It spawns the bullet 2 units up with 1 HP and speed 7, then
                // registers it so it is given an orbit slot in the next 更新_子弹更新.
                Data_主属性.攻击_间隔 = 0f;
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                GameObject 子弹物体 = Instantiate(物体_子弹, transform.position + new Vector3(0, 2f), Quaternion.identity);
                Data_子弹主属性 子弹 = 子弹物体.GetComponent<Data_子弹主属性>();
                子弹.判断_阵营 = Data_主属性.判断_阵营;
                子弹.判断_主人 = Data_主属性;
                子弹.抗性_生命值 = 1f;
                子弹.抗性_生命值_上限 = 1f;
                子弹.移动_移动速度 = 7f;
                子弹_子弹集.Add(子弹物体.GetComponent<BAI_繁花守卫子弹>());
                break;
        }
    }
    public void 事件响应_伤害(object[] A)
    {
        // Entries 1–7 are unboxed with exact casts, so each must be boxed as the matching type,
        // for example a float rather than a double.
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        // The usual hit reaction runs while the skill is uncharged or when the hit is itself skill
        // ammo. Active armour reduces the force. Example: resistance 10 and force 25 first set
        // "hit", then override to "bhit" because 25 > 20. No reaction happens during "spell".
        if (技能_间隔 < 技能_间隔上限 || 弹药类型 == 伤害_弹药类型.技能)
        {
            if (Data_主属性.抗性_防具_生命值 > 0)
            {
                力度 -= Data_主属性.抗性_防具_力度;
            }
            if (Data_主属性.动画_当前动画 != "spell")
            {
                if (力度 > Data_主属性.抗性_力度)
                {
                    if (Data_主属性.动画_当前动画 != "bhit")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "hit";
                    }
                }
                if (力度 > (Data_主属性.抗性_力度 * 2))
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "bhit";
                }
            }
        }
        else
        {
            // A charged skill hit by non-skill ammo spends the charge and plays "spell". Each
            // enemy in range receives 0 damage with force equal to twice its own resistance
            // (armour force added while its armour holds), 200 knockback in the facing direction,
            // and magic/explosion types.
            技能_间隔 = 0f;
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "spell";
            Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 附近单位 = new List<Data_单位主属性>();
            if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
            }
            for (int i = 0; i < 附近单位.Count; i++)
            {
                if (附近单位[i] != null && 判断_目标判断_范围(附近单位[i]))
                {
                    float 抗性力度 = 附近单位[i].抗性_力度;
                    if(附近单位[i].抗性_防具_生命值 > 0)
                    {
                        抗性力度 += 附近单位[i].抗性_防具_力度;
                    }
                    输出.输出_伤害(附近单位[i].gameObject, gameObject, 0f, 抗性力度 * 2, 200f, Data_主属性.移动_当前方向, 伤害_属性类型.魔法, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                }
            }
        }
    }
}
