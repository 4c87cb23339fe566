/*
 * Drives one giant zombie unit from a shared `Data_单位主属性` record. Each frame it maps health to
 * face damage and death, runs a state machine over animation names, plays the chosen DragonBones
 * animation and sets draw order by height. A repeating timer searches the unit's row for the
 * nearest enemy in range. DragonBones frame events then apply the effects: damage, splash, the
 * roar skill, footstep pacing and removal on death. `事件响应_伤害` switches to a hit or big-hit
 * animation when an incoming attack is strong enough.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_巨人僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("技能")]
    public bool 技能_使用技能;

    [Header("速度")]
    public float 速度_速度倍率;

    [Header("物体")]
    public GameObject 物体_断肢_头部;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_吼叫 = new List<AudioClip>();
    public List<AudioClip> 音效_脚步 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // Each new unit starts its search at the manager's current offset, which then moves on
            // by one frame's deltaTime and wraps to 0 past the limit, so different units run their
            // searches at different moments.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        Data_主属性.动画_当前动画 = "stand";
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, 响应_事件响应);
        // One manual update runs before `状态_初始化` is set, so a unit that starts with health at or
        // below 0 goes to death without spawning the head piece.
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
        // `抗性_生命值_状态` records the health band last applied, so slot swaps run once per band
        // change. With an upper limit of 300: above 198 is band 1, 99 to 198 is band 2, above 0 up
        // to 99 is band 3, and 0 or below is band 4.
        if (Data_主属性.抗性_生命值_状态 != 1 && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.66f)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = 0;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = 0;
            Data_主属性.抗性_生命值_状态 = 1;
        }

        if (Data_主属性.抗性_生命值_状态 != 2 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.66f && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.33f)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = 1;
            Data_主属性.抗性_生命值_状态 = 2;
        }

        if (Data_主属性.抗性_生命值_状态 != 3 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.33f && Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 3;
        }

        // Runs every frame while dead, keeping "death" forced and all face slots hidden; the
        // band-4 guard limits the head spawn to one.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("眉毛").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            if (Data_主属性.抗性_生命值_状态 != 4)
            {
                Data_主属性.抗性_生命值_状态 = 4;
                if (Data_主属性.状态_初始化)
                {
                    Data_断肢主属性 物体_断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                    // The piece's image takes the unit's facing sign on x and sits at the unit's
                    // height plus body height, with its landing y set to the unit's ground y.
                    物体_断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                    物体_断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                    物体_断肢.Y落点 = transform.position.y;
                }
            }
        }
    }

    public void 更新_状态更新()
    {
        // Facing is reset to the forward direction every frame, so nothing else holds a different
        // facing past one frame.
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        // The attack cooldown only fills while not stunned and below its cap, scaled by the
        // global, attack and game speed factors.
        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // The target is dropped as soon as it stops passing the target test (dead, out of range,
        // behind, moved row). The test skips the closer-than-current check for the current target
        // itself.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }
        // Stun forces "yj" except during death or hit reactions; once the stun ends, "yj" falls
        // back to "stand".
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
        // Speed is zeroed each frame and only set again in the walk branch, so every other state
        // stands still.
        Data_主属性.移动_当前速度 = 0;
        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        // Clearing `动画_播放动画` makes `更新_动画更新` restart the animation even when the
                        // name matches the one already playing.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                // At half health or below, before the roar has fired, "spell" overrides the attack
                // or walk just chosen. The spell state has no case here, so it holds until the
                // SPELL_END event returns it to stand.
                if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.5f && !技能_使用技能)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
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
                    // Distance per frame is the product of move speed, size, global and move
                    // animation factors, the step multiplier, deltaTime and game speed, applied
                    // along x in the forward direction.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 速度_速度倍率 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度);
                }
                if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.5f && !技能_使用技能)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
                }
                break;
            case "attack":
                // Attack only ends early if attacking is blocked; otherwise it waits for the
                // ATTACK_END event.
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
        // A negative facing sign mirrors the whole unit on x while keeping uniform size.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        // A new animation only starts when the requested name differs from the playing one. The
        // clip name is the state name with a number appended, e.g. "walk" plus 0 gives "walk0".
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动画序号 = 0;
            if (Data_主属性.动画_播放动画 == "walk")
            {
                动画序号 = Random.Range(0, 1);
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动画序号, -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }
        // Playback speed is recomputed every frame with a fresh 0.8–1.2 random factor. Attack and
        // spell use the attack animation factor; every other state uses the move factor.
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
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
        }
    }

    public void 更新_层更新()
    {
        // Higher y gives a lower sorting order, so units lower on screen draw in front. For
        // example, y = 1.5 gives -150 and y = -0.5 gives 50.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Row 0 is never searched.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                Data_单位主属性 data = 单位集[i];
                if (data != null)
                {
                    // Each unit that passes overwrites the target. The test rejects any unit not
                    // strictly nearer than the current target, so after the loop the nearest valid
                    // unit is held.
                    if (判断_目标判断(data))
                    {
                        Data_主属性.判断_当前目标 = data;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the main-target test: the unit must be alive, of another camp, detectable, of a
    /// ground, low-air or low collision type, in front, within attack range and in the same row.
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
        // The gap is the centre distance minus the target's scaled collision radius, compared with
        // the scaled attack range. For example, a distance of 3 with radius 0.5 and target size 2
        // gives a gap of 2, which fails against a range of 1 at own size 1.5 (1.5).
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        // A different unit only wins if its gap is strictly smaller than the current target's, so
        // ties keep the current target.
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
    /// This is the splash test. It differs from the main test by excluding the current target, also
    /// allowing the 伏地 type and stretching the range to 1.5 times.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营 || Data_主属性.判断_当前目标 == data)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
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
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * 1.5f * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// This is the roar test. There is no facing check, a fixed reach of 5 times own size, and rows
    /// up to one away on either side.
    /// </summary>
    private bool 判断_目标判断_技能(Data_单位主属性 data)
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 5 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            return false;
        }
        return true;
    }

    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Effects apply only while health is above the corpse threshold.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // The cooldown restarts from a small random value between -0.1 and 0.1 so
                    // repeated attacks drift slightly in timing.
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    // The target is refreshed at the moment of impact, not at the start of the
                    // swing.
                    更新_目标集判断();
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    Manager_镜头管理器.GetManager.震动(0.2f);
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // One random factor from 0.75 to 1.5 scales both strength and knockback of
                        // the main hit together.
                        float 力度倍率 = Random.Range(0.75f, 1.5f);
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 力度倍率, Data_主属性.攻击_击退 * 力度倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, (Data_主属性.攻击_防具穿透) * Data_主属性.状态_修正_防具穿透);
                    }
                    Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                    if (游戏管理器 != null)
                    {
                        // The row list is copied before damage is dealt, so the loop runs over a
                        // fixed snapshot.
                        List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                        if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                        {
                            单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                        }
                        int 命中数 = 0;
                        for (int i = 0; i < 单位集.Count; i++)
                        {
                            Data_单位主属性 data = 单位集[i];
                            if (data != null)
                            {
                                // The splash does half damage, strength and knockback to other
                                // valid units, stopping after 4 hits.
                                if (判断_目标判断_范围(data))
                                {
                                    输出.输出_伤害(data.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 0.5f, Data_主属性.攻击_力度 * 0.5f, Data_主属性.攻击_击退 * 0.5f, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, (Data_主属性.攻击_防具穿透) * Data_主属性.状态_修正_防具穿透);
                                    命中数 += 1;
                                    if (命中数 >= 4)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case "SPELL":
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    输出.输出_音效(音效_吼叫[Random.Range(0, 音效_吼叫.Count)]);
                    Manager_镜头管理器.GetManager.震动(0.2f);
                    技能_使用技能 = true;
                    Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                    if (游戏管理器 != null)
                    {
                        // Units from the unit's row and the rows on each side are gathered; the
                        // roar test then limits them to a row distance of at most 1.
                        List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
                        if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                        {
                            单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                        }
                        if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null)
                        {
                            单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
                        }
                        if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null)
                        {
                            单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
                        }
                        for (int i = 0; i < 单位集.Count; i++)
                        {
                            Data_单位主属性 data = 单位集[i];
                            if (data != null)
                            {
                                if (判断_目标判断_技能(data))
                                {
                                    // The roar deals zero damage but applies half strength and
                                    // full knockback, and stuns for 5 only units whose body type
                                    // is smaller than this one's.
                                    输出.输出_伤害(data.gameObject, gameObject, 0, Data_主属性.攻击_力度 * 0.5f, Data_主属性.攻击_击退, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.技能, 0, 0);
                                    if (data.判断_体型 < Data_主属性.判断_体型)
                                    {
                                        输出.输出_状态(data, "晕厥", 5);
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                // `状态_巨人狂暴` ends at 0 after an attack and at 6 after the roar.
                Data_主属性.状态_巨人狂暴 = 0;
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "stand";
                Data_主属性.状态_巨人狂暴 = 6;
                break;
            case "WALK0":
                输出.输出_音效(音效_脚步[Random.Range(0, 音效_脚步.Count)]);
                Manager_镜头管理器.GetManager.震动(0.075f);
                // WALK0 plays a footstep with a light camera shake and halts movement until WALK1
                // restores it.
                速度_速度倍率 = 0;
                break;
            case "WALK1":
                速度_速度倍率 = 1;
                break;
            case "DEATH":
                // The object is removed by the death animation's own event, so removal waits for
                // that frame to be reached.
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                Manager_镜头管理器.GetManager.震动(0.2f);
                break;
        }
    }

    /// <summary>
    /// Reads entries 1 to 7 of A as attacker, damage, strength, knockback, direction, damage type
    /// and ammo type; entry 0 is not read here.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害值 = (float)A[2];
        float 攻击强度 = (float)A[3];
        float 击退强度 = (float)A[4];
        float 攻击方向 = (float)A[5];
        伤害_属性类型 伤害类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        // With `抗性_力度` at 10, a strength of 15 gives "hit" (unless a big hit is playing) and 25
        // gives "bhit". Anything at or below 10 changes nothing.
        if (攻击强度 > Data_主属性.抗性_力度)
        {
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
            }
        }
        if (攻击强度 > Data_主属性.抗性_力度 * 2)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
