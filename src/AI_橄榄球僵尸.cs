/*
 * Drives a melee unit on a DragonBones armature through a per-frame loop of health, state,
 * animation and draw-order updates, all reading and writing the shared Data_单位主属性 component. A
 * repeating target scan, scheduled in Start, picks the nearest valid enemy in the same row and
 * facing direction. The state switch then moves between standing, walking, a charge run and
 * attacks, based on that target and two timers. Damage and returns to stand are triggered by
 * armature frame events handled in 响应_事件响应. Health and armor thresholds swap slot display indices
 * and spawn detached pieces, and 事件响应_伤害 turns incoming force into hit or bhit reactions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using DragonBones;

public class AI_橄榄球僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("攻击")]
    public float 攻击_特殊间隔上限;
    /// <summary>
    /// Grows only while walking and not stunned. When it reaches 攻击_特殊间隔上限, the walk state switches
    /// to run_redy and resets it to 0.
    /// </summary>
    public float 攻击_特殊间隔;
    [Header("音效")]
    public List<AudioClip> 音效_防具攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_防具 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_防具;

    void Start()
    {
        Manager_游戏管理器 Manager;
        Manager = Manager_游戏管理器.GetManager;
        if (Manager != null)
        {
            // The first scan delay comes from a shared manager offset. Each unit's Start then
            // advances that offset by one frame's deltaTime and wraps it to 0 past 检测单位_时间上限, so
            // units spawned at different times scan on staggered frames.
            InvokeRepeating("更新_目标集判断", Manager.检测单位_时间点, Manager.检测单位_时间间隔);
            Manager.检测单位_时间点 += Time.deltaTime;
            if (Manager.检测单位_时间点 > Manager.检测单位_时间上限)
            {
                Manager.检测单位_时间点 = 0;
            }
        }
        Data_主属性.动画_当前动画 = "stand";
        // Frame events in the armature's animations drive damage, state resets and destruction
        // through 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one update pass while 状态_初始化 is still false. A unit that starts below a health or
        // armor threshold gets its slots set without spawned pieces, and without sounds except in
        // the head branch. The flag is set only afterwards.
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
        // First stage. With 生命值_上限 100 and 尸体 20, the threshold is (100 − 20) × 0.5 + 20 = 60, so
        // the arm falls at 60 or less. 抗性_生命值_状态 moves 0→1→2, so each stage fires once, and both
        // can fire in the same call if health drops past both.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 1;
            if (Data_主属性.状态_初始化 == true)
            {
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 - 1);
                断肢.Y落点 = transform.position.y;
            }
        }
        // Second stage. The factor of 0 makes the threshold 抗性_生命值_尸体 itself. Zeroing armor health
        // here drives the armor branch below to state 4 in this same call.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头窝").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.抗性_防具_生命值 = 0;
            输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.状态_初始化 == true)
            {
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                断肢.Y落点 = transform.position.y;
            }
        }
        // Below the corpse value, health drains each frame by a quarter of 尸体 per second of game
        // time. For example, 20 × 0.25 = 5 per second at speed 1, until the death branch takes
        // over.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // Death is requested every frame once health is 0 or less; a DEATH frame event then
            // destroys the object.
            Data_主属性.动画_当前动画 = "death";
        }
        // Armor display uses four bands of 抗性_防具_生命值上限: above 0.66, down to 0.33, above 0, and 0
        // or less. The state check makes each band apply only on entry, setting the helmet slot
        // index and a correction of 1, 0.5 or 0.25. With a maximum of 300, armor at 150 lands in
        // band 2, since 198 ≥ 150 > 99.
        if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f)
        {
            Data_主属性.Data_Arm.armature.GetSlot("橄榄球头盔").displayIndex = 0;
            Data_主属性.抗性_防具_生命值状态 = 1;
            Data_主属性.状态_防具损坏修正 = 1f;
        }
        if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
        {
            Data_主属性.Data_Arm.armature.GetSlot("橄榄球头盔").displayIndex = 1;
            Data_主属性.抗性_防具_生命值状态 = 2;
            Data_主属性.状态_防具损坏修正 = 0.5f;
        }
        if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0)
        {
            Data_主属性.Data_Arm.armature.GetSlot("橄榄球头盔").displayIndex = 2;
            Data_主属性.抗性_防具_生命值状态 = 3;
            Data_主属性.状态_防具损坏修正 = 0.25f;
        }
        if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
        {
            Data_主属性.Data_Arm.armature.GetSlot("橄榄球头盔").displayIndex = -1;
            Data_主属性.抗性_防具_生命值状态 = 4;
            // As in the arm branch, the dropped piece and its sound appear only after
            // initialization.
            if (Data_主属性.状态_初始化 == true)
            {
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 断肢 = Instantiate(物体_断肢_防具, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 + 0.5f);
                断肢.Y落点 = transform.position.y;
            }
        }
    }
    public void 更新_状态更新()
    {
        // Facing is reset from the forward direction every frame. It drives rendering, target
        // checks and the direction of dealt damage.
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        // Both timers advance only while not stunned, scaled by the global and attack animation
        // factors and the game speed.
        if (Data_主属性.状态_晕厥 <= 0)
        {
            if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
            {
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
            if (Data_主属性.动画_当前动画 == "walk" && 攻击_特殊间隔 < 攻击_特殊间隔上限)
            {
                攻击_特殊间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
        }
        // A target kept from an earlier scan is dropped once it fails the same checks used to pick
        // it, for example after dying or leaving reach.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        // A stun forces yj unless death or a hit reaction is playing. When the stun ends, yj falls
        // back to stand.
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
        // Speed is zeroed each frame and only walk and run set it, so every other state stands
        // still.
        Data_主属性.移动_当前速度 = 0;
        // Clearing 动画_播放动画 before setting 动画_当前动画 makes 更新_动画更新 fade the clip in again, even when
        // the new state has the same name as the one playing.
        switch (Data_主属性.动画_当前动画)
        {
            // Standing attacks only once 攻击_间隔 has filled. With no target, it goes back to
            // walking.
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
                // This charge check runs before the target check. If both hold in one frame, the
                // state ends as stand, with the charge timer already reset to 0.
                if (攻击_特殊间隔 >= 攻击_特殊间隔上限)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "run_redy";
                    攻击_特殊间隔 = 0;
                }
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                else
                {
                    // Walk speed scales with size and the movement factor. For example, speed 0.5
                    // at size 1 moves 0.5 units per second along x at game speed 1.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }
                break;
            // The run is entered through the RUN or RUN_REDY_END frame events. On contact,
            // run_attack is chosen against a target with smaller 判断_体型 and run_hit otherwise.
            // Without a target, the unit moves at ten times walking speed.
            case "run":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    if (Data_主属性.判断_当前目标.判断_体型 < Data_主属性.判断_体型)
                    {
                        Data_主属性.动画_当前动画 = "run_attack";
                    }
                    else
                    {
                        Data_主属性.动画_当前动画 = "run_hit";
                    }
                }
                else
                {
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 10;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }
                break;
            // Attack states last until a frame event returns them to stand, or end at once when
            // 状态_无法攻击 is set.
            case "attack":
                if (Data_主属性.状态_无法攻击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "run_attack":
                if (Data_主属性.状态_无法攻击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "run_hit":
                if (Data_主属性.状态_无法攻击 == true)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
        }
    }
    public void 更新_动画更新()
    {
        // A negative 移动_当前方向 mirrors the whole unit on x through its scale.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        // A clip is faded in only when the requested state differs from the one recorded as
        // playing.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动画序号;
            动画序号 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    // The integer overload of Random.Range excludes its maximum, so 动画序号 is 0
                    // here. Clip names therefore take the form walk0 or attack0, and states
                    // without a case, such as run, also use index 0.
                    动画序号 = UnityEngine.Random.Range(0, 1);
                    break;
                case "attack":
                    动画序号 = UnityEngine.Random.Range(0, 1);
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
            // FadeIn with -1 for fade time and play times leaves both to the armature data's own
            // settings.
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动画序号, -1f, -1);
        }
        // Playback speed is recomputed every frame with a fresh random factor: 0.8–1.2 in most
        // states and 0.95–1.05 for run. Only attack uses the attack factor instead of the movement
        // factor.
        switch (Data_主属性.动画_播放动画)
        {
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
            case "run":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.95f, 1.05f);
                break;
            case "run_redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "run_hit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "run_attack":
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
        }
    }
    public void 更新_层更新()
    {
        // Higher y gives a lower order, so units further down draw in front. For example, y = 1.5
        // gives −150 and y = −2 gives 200. The armature object needs a SortingGroup.
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// Keeps the last unit that passes 判断_目标判断. Once a target is set, that check rejects anything
    /// not strictly closer, so the loop ends on the nearest valid unit. Row 0 skips the scan.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    if (判断_目标判断(单位集[i]) == true)
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }
                }
            }
        }
    }
    /// <summary>
    /// Rejection order: dead, same side, any undetectable flag, other collision types, behind the
    /// facing, out of reach, a different row, then not closer than the current target. Ties with
    /// the current target are rejected.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (data.判断_阵营 == Data_主属性.判断_阵营)
        {
            return false;
        }
        else
        {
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
            // Reach is measured to the target's edge. At a distance of 3 with 碰撞范围 0.5 and size 1,
            // the gap is 2.5, which passes only if 攻击_范围 × own size is at least 2.5.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
            {
                return false;
            }
            if (data.判断_行 != Data_主属性.判断_行)
            {
                return false;
            }
            if (Data_主属性.判断_当前目标 != null)
            {
                if (data != Data_主属性.判断_当前目标)
                {
                    if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "ATTACK":
                // Damage lands only while health is above the corpse value.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // Restarts the cooldown from a random value between −0.1 and 0.1.
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                    // Rescans just before dealing damage, so the hit goes to the nearest target at
                    // this frame rather than the one from the last repeating scan.
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        float 力度倍率;
                        力度倍率 = UnityEngine.Random.Range(0.75f, 1.25f);
                        // With armor left, damage, force, knockback and armor-break ratio are all
                        // doubled; penetration is not. A target with 体型 ≤ 2 and no working head
                        // armor is stunned for 4 with a chance of 50/体型 percent: 50% at 体型 1, 25%
                        // at 体型 2.
                        if (Data_主属性.抗性_防具_生命值 > 0)
                        {
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * 2 * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 力度倍率 * 2, Data_主属性.攻击_击退 * 力度倍率 * 2, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例 * 2, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_防具攻击[UnityEngine.Random.Range(0, 音效_防具攻击.Count)]);
                            if (Data_主属性.判断_当前目标.判断_体型 <= 2)
                            {
                                if (Data_主属性.判断_当前目标.抗性_防具_头部保护 == false || Data_主属性.判断_当前目标.抗性_防具_生命值 <= 0)
                                {
                                    if (UnityEngine.Random.Range(0f, 100f) <= 50f / Data_主属性.判断_当前目标.判断_体型)
                                    {
                                        输出.输出_状态(Data_主属性.判断_当前目标, "晕厥", 4);
                                    }
                                }
                            }
                        }
                        else
                        {
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 力度倍率, Data_主属性.攻击_击退 * 力度倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                        }
                    }
                }
                break;
            // End events for attacks and hit reactions return the unit to stand, where the target
            // and cooldown decide what comes next.
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "DEATH":
                // Destroying the object also stops the repeating scan started in Start.
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[UnityEngine.Random.Range(0, 音效_倒地.Count)]);
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "RUN":
                Data_主属性.动画_当前动画 = "run";
                break;
            case "RUN_REDY_END":
                Data_主属性.动画_当前动画 = "run";
                break;
            case "RUN_ATTACK":
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // The charge uses a ×4 damage base, doubled again while armor holds. In
                    // run_hit, 冲撞倍率 halves damage and force, and 攻击_间隔 starts at −1. For example,
                    // 攻击_伤害 10 with no bonuses and modifier 1, in run_hit with armor, gives 10 × 4
                    // × 2 × 0.5 = 40.
                    var 冲撞倍率 = 1f;
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                    if (Data_主属性.动画_当前动画 == "run_hit")
                    {
                        Data_主属性.攻击_间隔 = -1;
                        冲撞倍率 = 0.5f;
                    }
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        float 力度倍率;
                        力度倍率 = UnityEngine.Random.Range(0.75f, 1.25f);
                        if (Data_主属性.抗性_防具_生命值 > 0)
                        {
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * 4 * 2 * Data_主属性.状态_修正_攻击伤害 * 冲撞倍率, Data_主属性.攻击_力度 * 力度倍率 * 2 * 2 * 冲撞倍率, Data_主属性.攻击_击退 * 力度倍率 * 2, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例 * 2, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_防具攻击[UnityEngine.Random.Range(0, 音效_防具攻击.Count)]);
                            // Unlike the normal attack, the charge stuns a qualifying small target
                            // every time, with no roll.
                            if (Data_主属性.判断_当前目标.判断_体型 <= 2)
                            {
                                if (Data_主属性.判断_当前目标.抗性_防具_头部保护 == false || Data_主属性.判断_当前目标.抗性_防具_生命值 <= 0)
                                {
                                    输出.输出_状态(Data_主属性.判断_当前目标, "晕厥", 4);
                                }
                            }
                        }
                        else
                        {
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * 4 * Data_主属性.状态_修正_攻击伤害 * 冲撞倍率, Data_主属性.攻击_力度 * 力度倍率 * 2 * 冲撞倍率, Data_主属性.攻击_击退 * 力度倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                        }
                    }
                }
                break;
            case "RUN_ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
        }
    }
    /// <summary>
    /// Reads a packed array: index 1 is the attacker, 2 damage, 3 force, 4 knockback, 5 direction,
    /// 6 damage kind and 7 delivery kind. Index 0 is not read. The reaction here depends only on
    /// force and armor.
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
        // Intact armor subtracts 抗性_防具_力度 from the force and plays an armor sound for physical
        // hits.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            力度 -= Data_主属性.抗性_防具_力度;
            if (属性类型 == 伤害_属性类型.物理)
            {
                输出.输出_音效(音效_防具[UnityEngine.Random.Range(0, 音效_防具.Count)]);
            }
        }
        // Force above 抗性_力度 starts hit unless bhit is playing, and force above twice that always
        // restarts bhit. With 抗性_力度 10, force 15 gives hit and 25 gives bhit. Both override any
        // attack in progress.
        if (力度 > Data_主属性.抗性_力度)
        {
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
            }
        }
        if (力度 > Data_主属性.抗性_力度 * 2)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
