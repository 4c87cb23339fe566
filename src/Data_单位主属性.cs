/*
 * Keeps one unit's base stats, recomputes its effective 状态 values every frame, and applies
 * incoming damage and healing. Start adds the unit to the game manager's unit list and reports its
 * 阵营 through 输出.输出_阵营_单位. Each frame, 更新_状态更新 resets the derived values from base 属性 and 抗性
 * fields, then layers on level, equipment and timed effects. 更新_颜色更新 then tints the DragonBones
 * armature from the colour slots that the state pass just filled. Damage and healing arrive as
 * object[] payloads in 事件响应_伤害 and 事件响应_治疗, which change health directly and may spawn floating
 * damage text.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class Data_单位主属性 : MonoBehaviour
{
    [Header("组件")]
    public UnityArmatureComponent Data_Arm;

    [Header("经验")]
    public float 经验_经验值;
    public float 经验_等级;
    public float 经验_经验获取;

    [Header("抗性")]
    public int 抗性_生命值_状态;
    public float 抗性_生命值_尸体;
    public float 抗性_生命值_上限;
    public float 抗性_生命值;
    public float 抗性_力度;
    public float 抗性_击退;
    public float 抗性_护甲;
    public string 抗性_防具;
    public int 抗性_防具_生命值状态;
    public bool 抗性_防具_头部保护;
    public bool 抗性_防具_前端保护;
    public float 抗性_防具_生命值上限;
    public float 抗性_防具_生命值;
    public float 抗性_防具_护甲;
    public float 抗性_防具_力度;
    public float 抗性_防具_击退;
    public float 抗性_伤害_毒素;

    [Header("地形适性")]
    public int 地形适性_土地;
    public int 地形适性_沙漠;
    public int 地形适性_雪地;
    public int 地形适性_石头;

    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_范围;
    public float 攻击_间隔上限;
    public float 攻击_间隔;
    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    [Header("动画")]
    public string 动画_当前动画;
    public string 动画_播放动画;

    [Header("属性")]
    public string 属性_名字;
    /// <summary>
    /// These 属性 factors default to 1 because 更新_状态更新 multiplies by them or copies them into 状态
    /// values; a 0 would stop the related animation or cancel damage.
    /// </summary>
    public float 属性_尺寸 = 1;
    public float 属性_全局动画 = 1;
    public float 属性_攻击动画 = 1;
    public float 属性_移动动画 = 1;
    public float 属性_伤害抗性 = 1;
    public bool 属性_无法击退;
    public bool 属性_免疫中毒;

    public bool 标签_豌豆;
    public bool 标签_绿叶;
    public bool 标签_根茎;
    public bool 标签_坚果;
    public bool 标签_水果;
    public bool 标签_花朵;
    public bool 标签_向日葵;
    [Header("标签")]
    public int 标签_计数 = 1;

    [Header("移动")]
    public float 移动_移动速度;
    public float 移动_当前速度;
    public float 移动_高度;
    public float 移动_击退;
    /// <summary>
    /// Only the sign is read here: a positive value counts attackers with a smaller x as behind the
    /// unit, and a negative value counts attackers with a larger x as behind it.
    /// </summary>
    public float 移动_当前方向 = 1;
    public float 移动_前进方向 = 1;

    public Data_单位主属性 判断_当前目标;
    public 单位_碰撞类型 判断_碰撞类型;
    public float 判断_碰撞范围;
    public float 判断_身高;
    public float 判断_高度;
    public float 判断_体型;
    public bool 判断_标签_障碍物;
    [Header("判断")]
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();
    public int 判断_阵营;
    public int 判断_行;

    [Header("无法检测")]
    public bool 无法检测_真实;
    public bool 无法检测_隐形;
    public bool 无法检测_近战;
    public bool 无法检测_远程;
    public bool 无法检测_爆炸;
    public bool 无法检测_子弹;

    [Header("种植")]
    public bool 种植_地面;
    public bool 种植_水中;
    public bool 种植_空中;
    public bool 种植_普通;
    public bool 种植_外壳;
    public bool 种植_底座;

    [Header("装备")]
    public string 装备_名字;
    public bool 装备_绿叶印记;
    public bool 装备_坚果壳;
    public bool 装备_锯齿叶;

    public float 状态_护甲;
    public float 状态_防具护甲;
    [Header("状态")]
    public float 状态_全局动画 = 1;
    public float 状态_攻击动画 = 1;
    public float 状态_移动动画 = 1;
    public float 状态_成长速度 = 1;
    public float 状态_防具损坏修正 = 1;
    public float 状态_附加_破甲比例;
    public float 状态_附加_攻击伤害;
    public float 状态_修正_攻击伤害 = 1;
    public float 状态_修正_破甲比例 = 1;
    public float 状态_修正_防具穿透 = 1;
    public float 状态_修正_伤害抗性 = 1;
    public float 状态_抗性_伤害_毒素 = 1;
    public bool 状态_无法击退;
    public bool 状态_无法攻击;
    public bool 状态_无法移动;
    public bool 状态_初始化;
    public bool 状态_剑竹格挡;
    public float 状态_受伤;
    public float 状态_晕厥;
    public float 状态_水壶;
    public float 状态_旗帜;
    public float 状态_巨人狂暴;
    public float 状态_治疗计时;
    public float 状态_中毒计时;
    public float 状态_中毒_除草剂;
    public float 状态_Buff_繁花守卫;
    public float 状态_Buff_拳击白菜;
    public float 状态_Buff_绿化带;

    [Header("颜色")]
    public Color 颜色_当前颜色 = new Color(1, 1, 1);
    /// <summary>
    /// Four tint slots that are averaged with equal weight. 更新_状态更新 resets all four to white every
    /// frame; slot 0 shows hurt, flag and rage effects, and slot 2 shows herbicide.
    /// </summary>
    public Color[] 颜色_显示颜色 = new Color[] {
    new Color(1,1,1),new Color(1,1,1),new Color(1,1,1),new Color(1,1,1),
    };
    public float 颜色_显示透明度 = 1;
    void Start()
    {
        Manager_游戏管理器.GetManager.Obj总单位集.Add(this);
        输出.输出_阵营_单位(this, 判断_阵营);
    }

    // Update is called once per frame
    void Update()
    {
        // The state pass must run before the colour pass, because it rewrites the colour slots
        // that the colour pass blends.
        更新_状态更新();
        更新_颜色更新();
    }

    public void 更新_状态更新()
    {
        // Every derived value is rebuilt from its base each frame, so buffs last only while their
        // condition holds and never stack across frames.
        状态_成长速度 = 1;
        状态_全局动画 = 属性_全局动画;
        状态_攻击动画 = 属性_攻击动画;
        状态_移动动画 = 属性_移动动画;
        状态_无法击退 = 属性_无法击退;
        状态_护甲 = 抗性_护甲;
        状态_防具护甲 = 抗性_防具_护甲 * 状态_防具损坏修正;

        状态_修正_攻击伤害 = 1;
        状态_修正_破甲比例 = 1;
        状态_修正_防具穿透 = 1;
        状态_附加_破甲比例 = 0;
        状态_附加_攻击伤害 = 0;

        状态_修正_伤害抗性 = 属性_伤害抗性;
        状态_抗性_伤害_毒素 = 抗性_伤害_毒素;
        // Level scaling, for example at 经验_等级 2: attack damage ×1.15, damage taken ×0.85 of
        // 属性_伤害抗性, and attack animation ×1.15.
        状态_修正_攻击伤害 = 1 + 0.075f * 经验_等级;
        状态_修正_伤害抗性 = 属性_伤害抗性 * (1 - 0.075f * 经验_等级);
        状态_攻击动画 = 属性_攻击动画 * (1 + 0.075f * 经验_等级);
        颜色_显示透明度 = 1;
        颜色_显示颜色[0] = new Color(1, 1, 1);
        颜色_显示颜色[1] = new Color(1, 1, 1);
        颜色_显示颜色[2] = new Color(1, 1, 1);
        颜色_显示颜色[3] = new Color(1, 1, 1);

        // Equipment bonuses add on top of the level values. The extra 10 armour from 绿叶印记 applies
        // only to units tagged 绿叶.
        if (装备_绿叶印记)
        {
            状态_修正_攻击伤害 += 0.1f;
            状态_附加_破甲比例 += 0.1f;
            if (标签_绿叶)
            {
                状态_护甲 += 10;
            }
        }
        if (装备_坚果壳)
        {
            状态_护甲 += 20;
        }
        if (装备_锯齿叶)
        {
            状态_附加_攻击伤害 += 25;
        }

        // Tick timers advance in scaled game time. They are cleared further down once they reach
        // 1, so the poison and kettle effects fire about once per second.
        状态_中毒计时 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        状态_治疗计时 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        if (状态_受伤 > 0)
        {
            // An over-bright white in slot 0 makes the unit flash while 状态_受伤 stays positive.
            颜色_显示颜色[0] = new Color(5, 5, 5);
            状态_受伤 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if (状态_旗帜 > 0)
        {
            颜色_显示颜色[0] = new Color(2, 1, 1);
            状态_旗帜 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_移动动画 += 0.4f;
        }
        if (状态_巨人狂暴 > 0)
        {
            颜色_显示颜色[0] = new Color(2, 1, 1);
            状态_巨人狂暴 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_全局动画 += 2;
        }
        if(状态_晕厥 > 0)
        {
            状态_晕厥 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if(状态_Buff_繁花守卫 > 0)
        {
            状态_修正_攻击伤害 += 0.1f * 状态_Buff_繁花守卫;
        }
        if (状态_Buff_拳击白菜 > 0)
        {
            状态_攻击动画 *= 1 + 状态_Buff_拳击白菜 * 0.1f;
        }
        if (状态_Buff_绿化带 > 0)
        {
            状态_Buff_绿化带 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_修正_攻击伤害 += 0.2f;
        }
        // Herbicide halves attack damage and both armour values for the rest of this frame, and
        // each tick deals 20 × 状态_抗性_伤害_毒素 damage straight to health, bypassing 事件响应_伤害.
        if (状态_中毒_除草剂 > 0)
        {
            颜色_显示颜色[2] = new Color(0, 3, 0);
            状态_受伤 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_中毒_除草剂 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_修正_攻击伤害 *= 0.5f;
            状态_防具护甲 *= 0.5f; 状态_护甲 *= 0.5f;
            if (状态_中毒计时 >= 1)
            {
                // For example, with 抗性_伤害_毒素 = 0.5 each tick removes 10 health.
                float fV_伤害值 = 20 * 状态_抗性_伤害_毒素;
                抗性_生命值 -= fV_伤害值;

                if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
                {
                    Data_伤害文字 H = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"),
                        transform.position + new Vector3(UnityEngine.Random.Range(-判断_碰撞范围, 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0),
                        Quaternion.identity).GetComponent<Data_伤害文字>();
                    H.属性_伤害值 = fV_伤害值;
                    H.属性_颜色 = new Color(1, 0.6f, 1, 1);
                }
            }
        }
        // The kettle doubles growth speed and heals 15 on each tick through 输出.输出_治疗, which is
        // capped at maximum health.
        if (状态_水壶 > 0)
        {
            状态_水壶 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_成长速度 *= 2;
            if (状态_治疗计时 >= 1)
            {
                输出.输出_治疗(gameObject, null, 15);
            }
        }
        // The timers are reset only after the poison and kettle checks, so both see the same tick
        // in the same frame.
        if (状态_中毒计时 >= 1)
        {
            状态_中毒计时 = 0;
        }
        if (状态_治疗计时 >= 1)
        {
            状态_治疗计时 = 0;
        }


        // Knockback moves the unit along its own x axis by 移动_击退 units per second of game time.
        // The value then decays toward 0 with a lerp factor of deltaTime × 10 × game speed.
        transform.Translate(new Vector3(1, 0, 0) * 移动_击退 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        移动_击退 = Mathf.Lerp(移动_击退, 0, Time.deltaTime * 10 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
    }

    public void 更新_颜色更新()
    {
        if (Data_Arm != null)
        {
            // Each slot gets weight 0.25. With slot 0 at (5,5,5) and the rest white, the target is
            // (2,2,2), which brightens the unit.
            Color C = Color.Lerp(Color.Lerp(颜色_显示颜色[0], 颜色_显示颜色[1], 0.5f), Color.Lerp(颜色_显示颜色[2], 颜色_显示颜色[3], 0.5f), 0.5f);
            // The colour eases toward its target at a rate of 10 per second of unscaled time,
            // while alpha is set directly from 颜色_显示透明度.
            颜色_当前颜色 = Color.Lerp(颜色_当前颜色, C, Time.deltaTime * 10);
            颜色_当前颜色.a = 颜色_显示透明度;
            for (int i = 0; i < Data_Arm.transform.childCount; i++)
            {
                // Every direct child of the armature needs a MeshRenderer; reading .material gives
                // each renderer its own material instance.
                Data_Arm.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = 颜色_当前颜色;
            }
        }
    }

    /// <summary>
    /// Payload layout: [1] source GameObject (may be null), [2] damage, [3] force, [4] knockback,
    /// [5] direction, [6] damage attribute, [7] ammo type, [8] armour-break ratio, [9] gear
    /// penetration; index 0 is not read here.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 伤害_来源单位 = (GameObject)A[1];
        float 伤害_伤害值 = (float)A[2];
        float 伤害_力度 = (float)A[3];
        float 伤害_击退 = (float)A[4];
        float 伤害_方向 = (float)A[5];
        伤害_属性类型 伤害_属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害_弹药 = (伤害_弹药类型)A[7];
        float 伤害_破甲比例 = (float)A[8];
        float 伤害_防具穿透 = (float)A[9];

        // The break ratio is clamped to [0.1, 1], so at least 10% of any hit always ignores
        // armour.
        if(伤害_破甲比例 < 0.1f)
        {
            伤害_破甲比例 = 0.1f;
        }
        if(伤害_破甲比例 > 1)
        {
            伤害_破甲比例 = 1;
        }

        // The resistance multiplier is applied first, so every later armour and gear step works on
        // the reduced value.
        伤害_伤害值 *= 状态_修正_伤害抗性;

        switch (属性_名字)
        {
            // 剑竹 checks only living targets hit by a physical melee attack from a known source.
            // For a hit from the side it faces, the whole hit is dropped unless the current
            // animation is "gd" and 状态_剑竹格挡 is false.
            case "剑竹":
                if (抗性_生命值 > 0 && 伤害_来源单位 != null && 伤害_弹药 == 伤害_弹药类型.近战 && 伤害_属性 == 伤害_属性类型.物理)
                {
                    bool 判断_近战攻击 = true;
                    if (移动_当前方向 > 0)
                    {
                        if (伤害_来源单位.transform.position.x < transform.position.x)
                        {
                            判断_近战攻击 = false;
                        }
                    }
                    else
                    {
                        if (伤害_来源单位.transform.position.x > transform.position.x)
                        {
                            判断_近战攻击 = false;
                        }
                    }

                    if (判断_近战攻击)
                    {
                        if (动画_当前动画 != "gd" || 状态_剑竹格挡)
                        {
                            return;
                        }
                    }
                }
                break;
            // While alive, 繁花守卫 ignores a hit completely whenever its AI skill interval is full;
            // the AI_繁花守卫 component must be present.
            case "繁花守卫":
                if(抗性_生命值 > 0)
                {
                    AI_繁花守卫 AI = transform.GetComponent<AI_繁花守卫>();
                    if(AI.技能_间隔 >= AI.技能_间隔上限)
                    {
                        return;
                    }
                }
                break;
        }

        float 伤害_防具伤害 = 0;
        float 防御_击退 = 0;

        // While gear has health, its knockback resistance adds to the unit's own; gear 力度 is
        // subtracted from the hit's force.
        if (抗性_防具_生命值 > 0)
        {
            防御_击退 = 伤害_击退 / (抗性_击退 + 抗性_防具_击退);
            伤害_力度 -= 抗性_防具_力度;
        }
        else
        {
            防御_击退 = 伤害_击退 / 抗性_击退;
        }

        // A result below 1 is dropped entirely. For example, knockback 4 against resistance 5
        // gives 0.8, which becomes 0.
        if (防御_击退 < 1)
        {
            防御_击退 = 0;
        }

        // A new hit replaces any ongoing knockback rather than adding to it, and the result is
        // clamped to ±15.
        if (!属性_无法击退)
        {
            移动_击退 = 防御_击退 * 伤害_方向;
            if (移动_击退 > 15)
            {
                移动_击退 = 15;
            }
            if (移动_击退 < -15)
            {
                移动_击退 = -15;
            }
        }


        // Each armour offset is capped at the damage at this point, so armour can never make a hit
        // heal.
        float 伤害_护甲抵消 = 状态_护甲;
        float 伤害_防具护甲抵消 = 状态_防具护甲;

        if (伤害_防具护甲抵消 > 伤害_伤害值)
        {
            伤害_防具护甲抵消 = 伤害_伤害值;
        }
        if (伤害_护甲抵消 > 伤害_伤害值)
        {
            伤害_护甲抵消 = 伤害_伤害值;
        }

        if (抗性_防具_生命值 > 0)
        {
            // Front-only gear, without head protection, is bypassed fully (penetration 1) by
            // thrown hits, by units standing behind the facing side, and by bullets travelling in
            // the facing direction, which means they came from behind.
            if (抗性_防具_前端保护 && 抗性_防具_头部保护 == false)
            {
                if (伤害_弹药 == 伤害_弹药类型.投掷)
                {
                    伤害_防具穿透 = 1;
                }
                else
                {
                    if (伤害_来源单位 != null)
                    {
                        Data_单位主属性 判断_攻击目标 = 伤害_来源单位.GetComponent<Data_单位主属性>();
                        Data_子弹主属性 判断_攻击目标_子弹 = 伤害_来源单位.GetComponent<Data_子弹主属性>();
                        if (移动_当前方向 > 0)
                        {
                            if (判断_攻击目标 != null)
                            {
                                if (判断_攻击目标.transform.position.x < transform.position.x)
                                {
                                    伤害_防具穿透 = 1;
                                }
                            }
                            if (判断_攻击目标_子弹 != null)
                            {
                                if (判断_攻击目标_子弹.移动_移动方向.x > 0)
                                {
                                    伤害_防具穿透 = 1;
                                }
                            }
                        }
                        else
                        {
                            if (判断_攻击目标 != null)
                            {
                                if (判断_攻击目标.transform.position.x >= transform.position.x)
                                {
                                    伤害_防具穿透 = 1;
                                }
                            }
                            if (判断_攻击目标_子弹 != null)
                            {
                                if (判断_攻击目标_子弹.移动_移动方向.x < 0)
                                {
                                    伤害_防具穿透 = 1;
                                }
                            }
                        }
                    }
                }
            }


            // Gear damage is the non-breaking part minus gear armour (floored at 0), plus the
            // breaking part, then scaled by (1 − penetration). Example: 100 damage, ratio 0.1,
            // gear armour 20, penetration 0 gives 90 − 20 + 10 = 80.
            伤害_防具伤害 = 伤害_伤害值 * (1 - 伤害_破甲比例) - 伤害_防具护甲抵消;
            if (伤害_防具伤害 < 0)
            {
                伤害_防具伤害 = 0;
            }
            伤害_防具伤害 += 伤害_伤害值 * 伤害_破甲比例;

            伤害_防具伤害 *= (1 - 伤害_防具穿透);

            if (伤害_防具伤害 < 0)
            {
                伤害_防具伤害 = 0;
            }

            // If the gear breaks, its remaining health is subtracted from the hit and the rest
            // reaches the body; gear health 50 leaves 100 − 50 = 50. Otherwise only the
            // penetration fraction passes through, so penetration 0 sends 0 to the body.
            if (伤害_防具伤害 >= 抗性_防具_生命值)
            {
                伤害_伤害值 -= 抗性_防具_生命值;
                伤害_防具伤害 = 抗性_防具_生命值;
                抗性_防具_生命值 = 0;
            }
            else
            {
                抗性_防具_生命值 -= 伤害_防具伤害;
                伤害_伤害值 *= 伤害_防具穿透;
            }
        }

        // Body damage uses the same formula with 状态_护甲. That offset was capped against the damage
        // before gear, not against the reduced damage that remains.
        float 伤害_非破甲部分 = 伤害_伤害值 * (1 - 伤害_破甲比例) - 伤害_护甲抵消;
        if (伤害_非破甲部分 < 0)
        {
            伤害_非破甲部分 = 0;
        }
        float V_伤害值 = 伤害_非破甲部分 + 伤害_伤害值 * 伤害_破甲比例;
        // The floating number shows body and gear damage together. It appears only when the total
        // is positive and the "设置_显示伤害" preference is 1, which is its default.
        if (V_伤害值 + 伤害_防具伤害 > 0 && PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
        {
            Data_伤害文字 H = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"),
                transform.position + new Vector3(UnityEngine.Random.Range(-判断_碰撞范围, 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0),
                Quaternion.identity).GetComponent<Data_伤害文字>();
            H.属性_伤害值 = V_伤害值 + 伤害_防具伤害;
            H.属性_颜色 = new Color(1, 0.6f, 0.6f, 1);
        }

        // Health is clamped at 0. Death is not handled in this method.
        抗性_生命值 -= V_伤害值;
        if(抗性_生命值 < 0)
        {
            抗性_生命值 = 0;
        }

        // 输出.输出_状态 is called with the "受伤" status for 0.1 after every hit that gets this far,
        // including hits fully absorbed by gear.
        输出.输出_状态(this, "受伤", 0.1f);
    }

    public void 事件响应_治疗(object[] A)
    {
        GameObject 治疗_来源单位 = (GameObject)A[1];
        float 治疗_治疗值 = (float)A[2];
        // Healing is capped at missing health. For example, with a maximum of 300, health 290 and
        // a heal of 15, only 10 is applied; at full health nothing is applied and no text appears.
        if (抗性_生命值_上限 - 抗性_生命值 < 治疗_治疗值)
        {
            治疗_治疗值 = 抗性_生命值_上限 - 抗性_生命值;
        }
        if (治疗_治疗值 > 0)
        {
            抗性_生命值 += 治疗_治疗值;
            if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
            {
                Data_伤害文字 H = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"),
                    transform.position + new Vector3(UnityEngine.Random.Range(-判断_碰撞范围, 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0),
                    Quaternion.identity).GetComponent<Data_伤害文字>();
                H.属性_伤害值 = 治疗_治疗值;
                H.属性_颜色 = new Color(0.6f, 1, 0.6f, 1);
            }
        }

    }
}
