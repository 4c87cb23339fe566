/*
 * Drives a DragonBones-animated melee unit through a string-named animation state machine held in
 * the shared Data_主属性 object. Start staggers a repeating target scan using the game manager's
 * shared time offset, registers the frame-event handler, and runs one Update before 状态_初始化 is set.
 * Each frame, Update handles health stages, state transitions, animation playback and sorting
 * order, in that order. Attacks take effect only when the armature fires its "ATTACK" frame event,
 * which applies "中毒_除草剂" to every valid unit in the row. Setting 动画_播放动画 to "" anywhere forces
 * 更新_动画更新 to restart the current state's animation.
 */
using System;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_园丁僵尸 : MonoBehaviour
{
    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan is delayed by the manager's shared offset, which then grows by
            // deltaTime and wraps to 0 past its limit, so units started in different frames scan
            // at staggered times (offset 0.3, deltaTime 0.02 gives 0.32 for the next unit).
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0f;
            }
        }
        Data_主属性.动画_当前动画 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // This pass runs while 状态_初始化 is still false, so a unit that starts already damaged
        // changes its slots without spawning limb objects; only the head stage's sound still
        // plays.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    public void 更新_生命值更新()
    {
        // The threshold sits halfway between maximum and corpse health: with maximum 200 and
        // corpse 50, it is 150 * 0.5 + 50 = 125. 抗性_生命值_状态 only moves 0 to 1 to 2, so each stage
        // fires once and in order. Both stages can fire in the same frame.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 1;
            if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                断肢.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 - 1f);
                断肢.Y落点 = transform.position.y;
            }
        }
        // With the factor 0, the threshold is the corpse health itself, so the head stage fires at
        // 50 or less in the example above.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头窝").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("胡子").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("帽子").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.抗性_防具_生命值 = 0f;
            输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.状态_初始化)
            {
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                断肢.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                断肢.Y落点 = transform.position.y;
            }
        }
        // Below corpse health, health drains by a quarter of the corpse value per scaled second:
        // from 50 it drains 12.5 per second and reaches 0 in about 4 seconds at game speed 1,
        // after which the state is forced to "death" every frame.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        if (Data_主属性.抗性_生命值 <= 0f)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        // The attack cooldown fills at a rate scaled by the animation multipliers; the ATTACK
        // event resets it to a random value between -0.1 and 0.1.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // A kept target is rechecked each frame against the full attack range, while scans accept
        // targets only within half of it. A target is therefore picked up close and dropped
        // farther away.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }
        // Stun overrides every state except death and both hit states, and stand is restored only
        // from "yj" once the stun ends.
        if (Data_主属性.状态_晕厥 > 0f)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "stand";
        }
        // Speed is zeroed every frame; only the walk branch sets it, so every other state stands
        // still.
        Data_主属性.移动_当前速度 = 0f;
        string 动画_当前动画 = Data_主属性.动画_当前动画;
        if (动画_当前动画 == "stand")
        {
            if (Data_主属性.判断_当前目标 != null)
            {
                if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                }
                return;
            }
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "walk";
            return;
        }
        if (动画_当前动画 == "walk")
        {
            if (Data_主属性.判断_当前目标 != null)
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                return;
            }
            // For example, speed 0.5, size 1, both multipliers 1, deltaTime 0.02 and game speed 1
            // moves 0.01 units this frame.
            Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0f, 0f) * Data_主属性.移动_当前速度, Space.Self);
            return;
        }
        // Attack otherwise continues until the ATTACK_END frame event returns the state to stand.
        if (动画_当前动画 == "attack")
        {
            if (Data_主属性.状态_无法攻击)
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
            }
        }
    }

    public void 更新_动画更新()
    {
        // The sign of 移动_当前方向 mirrors the whole unit horizontally.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.移动_高度);
        // The clip name is the state plus an index: walk picks 0 to 3, hit, bhit and death pick 0
        // or 1, attack always gets 0 because the integer Range excludes its upper bound, and any
        // other state uses 0, so "walk" can play "walk2".
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动画序号 = 0;
            string 动画_播放动画 = Data_主属性.动画_播放动画;
            if (动画_播放动画 != null)
            {
                if (动画_播放动画 != "walk")
                {
                    if (动画_播放动画 != "attack")
                    {
                        if (动画_播放动画 != "death")
                        {
                            if (动画_播放动画 != "bhit")
                            {
                                if (动画_播放动画 == "hit")
                                {
                                    动画序号 = UnityEngine.Random.Range(0, 2);
                                }
                            }
                            else
                            {
                                动画序号 = UnityEngine.Random.Range(0, 2);
                            }
                        }
                        else
                        {
                            动画序号 = UnityEngine.Random.Range(0, 2);
                        }
                    }
                    else
                    {
                        动画序号 = UnityEngine.Random.Range(0, 1);
                    }
                }
                else
                {
                    动画序号 = UnityEngine.Random.Range(0, 4);
                }
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动画序号.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
            case "walk":
            case "bhit":
            case "hit":
            case "yj":
            case "death":
                // The 0.8 to 1.2 jitter is re-rolled every frame, not once per clip.
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                return;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                return;
        }
    }

    public void 更新_层更新()
    {
        // Units lower on screen draw on top; a y of 1.5 gives order -150.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    public void 更新_目标集判断()
    {
        // Row 0 disables scanning. The first unit in list order that passes the check is taken.
        // Finding none leaves the current target unchanged; clearing is done in 更新_状态更新.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null && 判断_目标判断_检测(单位集[i]))
                {
                    Data_主属性.判断_当前目标 = 单位集[i];
                    return;
                }
            }
        }
    }

    private bool 判断_目标判断_检测(Data_单位主属性 data)
    {
        // Accepts a living unit of another faction, detectable, of ground, low-air or low
        // collision type, in the same row and on the facing side. Its edge must be within half the
        // scaled attack range. For example, centre distance 1.2 minus radius 0.3 at size 1 gives
        // 0.9, within half of range 2.
        return data.抗性_生命值 > 0f && Data_主属性.判断_阵营 != data.判断_阵营 && !data.无法检测_真实 && !data.无法检测_隐形 && !data.无法检测_近战 && (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮) && ((Data_主属性.移动_当前方向 > 0f && data.transform.position.x >= transform.position.x) || (Data_主属性.移动_当前方向 <= 0f && data.transform.position.x <= transform.position.x)) && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= Data_主属性.攻击_范围 * 0.5f * Data_主属性.属性_尺寸 && data.判断_行 == Data_主属性.判断_行;
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // Identical to the scan check except it uses the full scaled attack range; it is used to
        // keep a target and to choose who an attack hits.
        return data.抗性_生命值 > 0f && Data_主属性.判断_阵营 != data.判断_阵营 && !data.无法检测_真实 && !data.无法检测_隐形 && !data.无法检测_近战 && (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮) && ((Data_主属性.移动_当前方向 > 0f && data.transform.position.x >= transform.position.x) || (Data_主属性.移动_当前方向 <= 0f && data.transform.position.x <= transform.position.x)) && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 && data.判断_行 == Data_主属性.判断_行;
    }

    private void 响应_事件响应(string type, EventObject obj)
    {
        string 事件名 = obj.name;
        if (事件名 != null)
        {
            if (事件名 != "DEATH")
            {
                if (事件名 != "DEATH_SOUND")
                {
                    if (事件名 == "HIT_END")
                    {
                        Data_主属性.动画_当前动画 = "stand";
                        return;
                    }
                    if (事件名 == "ATTACK_END")
                    {
                        Data_主属性.动画_当前动画 = "stand";
                        return;
                    }
                    if (事件名 == "ATTACK")
                    {
                        // A unit at or below corpse health plays no attack effect even if its
                        // attack clip fires the event.
                        if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                        {
                            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                            Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                            更新_目标集判断();
                            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
                            for (int i = 0; i < 单位集.Count; i++)
                            {
                                if (单位集[i] != null && 判断_目标判断(单位集[i]))
                                {
                                    // Every unit in the row that passes the full-range check is
                                    // affected, not only the current target.
                                    输出.输出_状态(单位集[i], "中毒_除草剂", 5f);
                                }
                            }
                        }
                    }
                }
                else
                {
                    输出.输出_音效(音效_倒地[UnityEngine.Random.Range(0, 音效_倒地.Count)]);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public void 事件响应_伤害(object[] A)
    {
        // Index 0 is not read. Each cast throws if the element has another type, and only 力度 is
        // used afterwards.
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        // Against a resistance of 10, force 15 gives "hit" unless "bhit" is already playing, and
        // force 25 gives "bhit" regardless.
        if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if (力度 > Data_主属性.抗性_力度 * 2f)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }

    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public List<AudioClip> 音效_断肢 = new List<AudioClip>();

    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    [Header("物体")]
    public GameObject 物体_断肢_胳膊;

    public GameObject 物体_断肢_头部;
}
