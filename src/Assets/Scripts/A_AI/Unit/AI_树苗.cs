/*
 * Drives a sapling unit that grows through stages 0, 1 and 2 and, once at stage 2, periodically
 * spawns a chlorophyll pickup. Each frame, Update runs four steps in order: a health and branch
 * display pass, a state machine that picks the wanted animation, an animation pass that applies
 * it, and a sorting pass. The wanted clip lives in 动画_当前动画 and the clip actually playing lives in
 * 动画_播放动画. Clearing the second to "" forces the same clip to restart. DragonBones frame events end
 * clips and advance growth, while a staggered InvokeRepeating picks targets from the shared
 * candidate list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_树苗 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("状态")]
    public int 状态_成长阶段;

    [Header("技能")]
    public float 技能_间隔上限;
    public float 技能_间隔;

    [Header("成长")]
    public float 成长_间隔上限;
    public float 成长_间隔;

    [Header("物体")]
    public GameObject 物体_叶绿素;

    [Header("音效")]
    public List<AudioClip> 音效_成长 = new List<AudioClip>();
    public List<AudioClip> 音效_技能 = new List<AudioClip>();


    void Start()
    {
        var 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // Starts each unit's target scan at a different offset so that scans spread across
            // frames. The manager's shared offset grows by one frame's deltaTime per spawned unit
            // and wraps to 0 once it passes 检测单位_时间上限.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }

        // A unit that is not yet initialized and not in sandbox mode plays the "redy" entrance
        // first. The REDY_END event then switches it to "stand".
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }

        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, 响应_事件响应);

        // Runs one Update pass immediately so the starting clip, scale and sorting are applied
        // before the first rendered frame. 状态_初始化 is set only after that pass.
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
        // Stage 1 shows the first display of branch slots 2 to 6, and stage 2 also shows the
        // canopy slot. These assignments repeat on every frame.
        if (状态_成长阶段 == 1)
        {
            Data_主属性.Data_Arm.armature.GetSlot("树枝2").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝3").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝4").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝5").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝6").displayIndex = 0;
        }
        if (状态_成长阶段 == 2)
        {
            Data_主属性.Data_Arm.armature.GetSlot("树枝2").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝3").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝4").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝5").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树枝6").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("树冠").displayIndex = 0;
        }

        // Requesting "death" here is what eventually destroys the object, through the DEATH frame
        // event.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        float 全局游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        // Stun shows "yj" but does not interrupt a death or hit reaction. When the stun ends, only
        // a stun clip is returned to "stand".
        if(Data_主属性.状态_晕厥 > 0)
        {
            if(Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }else
        {
            if (Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "stand";
            }
        }

        //成长：
        if (成长_间隔 < 成长_间隔上限)
        {
            // Growth time is scaled by the global, attack and growth-speed multipliers and the
            // game speed, so any zero multiplier freezes growth. Once full, it stays full until a
            // growth-end event resets it.
            成长_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Data_主属性.状态_成长速度 * 全局游戏速度;
        }

        // The skill timer only fills at full growth (stage 2).
        if (状态_成长阶段 == 2)
        {
            if(技能_间隔 < 技能_间隔上限)
            {
                技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 全局游戏速度;
            }
        }

        // Rechecking the current target drops it once it dies, leaves range or changes row. The
        // closer-than-current test inside 判断_目标判断 is skipped here because the data is the current
        // target itself.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                // Both timers are checked only while standing. If skill and growth are both ready,
                // the growth clip wins because it is assigned last. Stage 2 has no growth branch,
                // so a full growth timer then triggers nothing.
                if (技能_间隔 >= 技能_间隔上限)
                {
                    if (Data_主属性.动画_当前动画 != "spell")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "spell";
                    }
                }

                if (成长_间隔 >= 成长_间隔上限)
                {
                    if (状态_成长阶段 == 0)
                    {
                        if (Data_主属性.动画_当前动画 != "1cz")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "1cz";
                        }
                    }
                    if (状态_成长阶段 == 1)
                    {
                        if (Data_主属性.动画_当前动画 != "2cz")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "2cz";
                        }
                    }
                }
                break;
            case "attack":
                if (Data_主属性.状态_无法攻击)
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

        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);

        // A new clip is faded in only when the wanted clip differs from the playing one. Clip
        // names are the state name plus a numeric suffix.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 多动画_随机数 = 0;

            switch (Data_主属性.动画_播放动画)
            {

                case "death":
                    // The integer overload of Random.Range excludes its maximum, so Range(0, 1)
                    // returns 0 and the clip requested is "death0".
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 多动画_随机数, -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }

        // Playback speed is recomputed every frame with a fresh ±20% random jitter. Idle, stun,
        // hit and death clips use the movement multiplier, while attack, spell and growth clips
        // use the attack multiplier.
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
            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "1cz":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "2cz":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Units lower on screen draw in front. For example, y = 1.5 gives a sorting order of -150
        // and y = -2 gives 200.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Runs on the InvokeRepeating schedule, not every frame, and only for a unit with a
        // nonzero row. It takes the first candidate that passes 判断_目标判断.
        if (Data_主属性.判断_行 != 0 && Data_主属性.判断_当前目标集.Count > 0)
        {
            for (int i = 0; i < Data_主属性.判断_当前目标集.Count; i++)
            {
                if (Data_主属性.判断_当前目标集[i] != null && 判断_目标判断(Data_主属性.判断_当前目标集[i]))
                {
                    Data_主属性.判断_当前目标 = Data_主属性.判断_当前目标集[i];
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A candidate qualifies only if it is alive, on another faction, detectable, a ground, low-air
    /// or low unit, in the facing direction and in the same row. It must also be within range and
    /// nearer than any existing target.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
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

        // Range is measured to the target's edge. For example, with self at x = 0, a target at x =
        // 3 with radius 0.5 and size 1 has an edge distance of 2.5. An attack range of 2 at size 1
        // allows 2, so the target is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > (Data_主属性.攻击_范围 * Data_主属性.属性_尺寸))
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        // A different candidate replaces the current target only when its edge distance is
        // strictly smaller. A tie keeps the current target.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            {
                return false;
            }
        }

        return true;
    }

    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        // Event names come from frame events authored in the DragonBones animation data. Each
        // *_END event clears the playing clip so that "stand" restarts cleanly.
        switch (obj.name)
        {
            case "DEATH":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "1CZ_END":
                // Finishing a growth clip advances the stage and empties the growth timer, so the
                // next stage needs a full interval again.
                状态_成长阶段 = 1;
                成长_间隔 = 0;
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "2CZ_END":
                状态_成长阶段 = 2;
                成长_间隔 = 0;
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "CZ":
                if (音效_成长.Count > 0)
                {
                    输出.输出_音效(音效_成长[UnityEngine.Random.Range(0, 音效_成长.Count)]);
                }
                break;

            case "SPELL_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "SPELL":
                // The spell frame resets the skill timer and launches a pickup worth 25. It starts
                // 0.8 above the unit with an upward speed of 6 and a random sideways speed between
                // -3 and 3, lands at the unit's own height, and is scaled by the unit's size.
                技能_间隔 = 0;

                if(音效_技能.Count > 0)
                {
                    输出.输出_音效(音效_技能[UnityEngine.Random.Range(0, 音效_技能.Count)]);
                }

                GameObject 叶绿素 = Instantiate(物体_叶绿素, transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
                
                Data_叶绿素 叶绿素_data = 叶绿素.GetComponent<Data_叶绿素>();

                叶绿素_data.属性_叶绿素值 = 25;
                叶绿素_data.速度_Y速度 = 6;
                叶绿素_data.速度_X速度 = Random.Range(-3f, 3f);
                叶绿素_data.位置_Y落点 = transform.position.y;

                叶绿素.transform.localScale = new Vector3(Data_主属性.属性_尺寸 * 1f, Data_主属性.属性_尺寸 * 1f, Data_主属性.属性_尺寸 * 1f);
                break;
        }
    }


    /// <summary>
    /// Reads the payload by fixed indices 1 to 7 with direct casts, so every slot must hold the
    /// listed type. This handler only chooses a hit reaction.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 攻击者 = (GameObject)A[1];

        float 值_伤害值 = (float)A[2];
        float 值_力度 = (float)A[3];

        float 值_击退 = (float)A[4];
        float 值_方向 = (float)A[5];

        伤害_属性类型 值_属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 值_弹药类型 = (伤害_弹药类型)A[7];

        // Growth clips cannot be interrupted by hits.
        if (Data_主属性.动画_当前动画 != "1cz" && Data_主属性.动画_当前动画 != "2cz")
        {
            if (Data_主属性.抗性_防具_生命值 > 0)
            {
                // Armor, while it still has health, absorbs part of the impact force.
                值_力度 -= Data_主属性.抗性_防具_力度;
            }

            // Force above resistance triggers "hit", and force above twice resistance triggers
            // "bhit", which overrides it. With resistance 10, a force of 15 gives "hit" and a
            // force of 25 gives "bhit". A unit already in "bhit" is not downgraded to "hit".
            if (值_力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
            }

            if (值_力度 > Data_主属性.抗性_力度 * 2)
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "bhit";
            }
        }
    }
}
