/*
 * Runs a zombie unit whose state lives in a shared Data_单位主属性. Every frame, Update applies
 * health-driven visuals and status, advances a small animation state machine, plays the matching
 * DragonBones animation and sets the render order. Targeting runs on a repeating timer started in
 * Start and again on each ATTACK frame event. The timer is offset through the game manager's
 * shared 检测单位_时间点 so that different units scan at different moments. Frame events drive hits, the
 * return to standing and removal. Once the newspaper armor reaches zero, the unit turns angry: it
 * switches to the _fn animations, attacks with no wait and hits harder.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class AI_读报僵尸 : MonoBehaviour
{
    //函数
    #region //组件
    #endregion
    #region //变量
    #endregion
    #region //计数
    #endregion
    #region //列表
    #endregion
    #region //判断
    #endregion
    #region //复制体
    #endregion
    #region //物体
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_眼镜;
    public GameObject 物体_报纸;
    #endregion
    #region //特效
    #endregion
    #region //启动
    #endregion
    #region //组件
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    #endregion

    #region //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_报纸 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_愤怒 = new List<AudioClip>();
    #endregion
    #region //状态
    [Header("状态")]
    public bool 状态_愤怒;
    #endregion

    void Start()
    {
        //开启更新
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan waits for the manager's current 检测单位_时间点, and later scans repeat
            // every 检测单位_时间间隔.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            // Each spawned unit moves the shared offset forward by one frame, and it wraps to 0
            // once past the limit. With deltaTime 0.02 and a limit of 0.1, units start at about 0,
            // 0.02 … 0.1, and the next one starts at 0 again.
            游戏管理器.检测单位_时间点 = 游戏管理器.检测单位_时间点 + Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        //初始化
        Data_主属性.动画_当前动画 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one Update while 状态_初始化 is still false. A unit that spawns already damaged gets the
        // right slots hidden, but no arm, head, glasses or paper objects are spawned. The arm and
        // paper sounds are also skipped.
        Update();
        Data_主属性.状态_初始化 = true;
    }
    #region //更新
    private void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    public void 更新_生命值更新()
    {
        #region //防具的生命变化
        // Stage 1 starts at the midpoint between 上限 and 尸体. For example, 上限 270 and 尸体 90 give 180
        // × 0.5 + 90 = 180. Moving 抗性_生命值_状态 from 0 to 1 lets this run once.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= ((Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体))
        {
            Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("报纸右手").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 1;
            if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 - 1f);
                断肢属性.Y落点 = transform.position.y;
            }
        }
        #endregion
        #region //头部的生命变化
        // The factor 0 reduces the threshold to 抗性_生命值_尸体 itself. This block has no state check,
        // so it sets the head slots again on every frame while health is at or below that value.
        if (Data_主属性.抗性_生命值 <= ((Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体))
        {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头窝").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("眼镜").displayIndex = -1;
        }
        // Requires stage 1, so the head falls only after the arm has fallen. The head sound plays
        // even during the first Update from Start.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= ((Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0 + Data_主属性.抗性_生命值_尸体))
        {
            Data_主属性.抗性_生命值_状态 = 2;
            // Zeroing armor health means that, when 抗性_防具 is set, the newspaper block below treats
            // the paper as destroyed in the same frame, so losing the head also triggers the angry
            // state.
            Data_主属性.抗性_防具_生命值 = 0;
            输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.状态_初始化)
            {
                Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                断肢属性.Y落点 = transform.position.y;
                Data_断肢主属性 断肢属性2 = Instantiate(物体_断肢_眼镜, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢属性2.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                断肢属性2.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 + 0.2f);
                断肢属性2.Y落点 = transform.position.y;
            }
        }
        #endregion
        #region //尸体状态
        // Health at or below 尸体 drains by 尸体 × 0.25 per second at game speed 1, so falling from 尸体
        // to 0 takes about four seconds.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // The death state has no exit in 更新_状态更新. The object is removed only by the armature's
            // DEATH event.
            Data_主属性.动画_当前动画 = "death";
        }
        #endregion
        #region //防具的生命变化
        if (Data_主属性.抗性_防具 != null)
        {
            //防具形态
            if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f)
            {
                Data_主属性.Data_Arm.armature.GetSlot("报纸").displayIndex = 0;
                Data_主属性.抗性_防具_生命值状态 = 1;
                Data_主属性.状态_防具损坏修正 = 1f;
            }
            if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
            {
                Data_主属性.Data_Arm.armature.GetSlot("报纸").displayIndex = 1;
                Data_主属性.抗性_防具_生命值状态 = 2;
                Data_主属性.状态_防具损坏修正 = 0.5f;
            }
            if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0)
            {
                Data_主属性.Data_Arm.armature.GetSlot("报纸").displayIndex = 2;
                Data_主属性.抗性_防具_生命值状态 = 3;
                Data_主属性.状态_防具损坏修正 = 0.25f;
            }
            if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
            {
                Data_主属性.Data_Arm.armature.GetSlot("报纸").displayIndex = -1;
                Data_主属性.抗性_防具_生命值状态 = 4;
                状态_愤怒 = true;
                //状态修改
                Data_主属性.动画_当前动画 = "fn";
                // With the wait limit at 0, the check 攻击_间隔 >= 上限 in the state machine passes as
                // soon as the interval is not negative.
                Data_主属性.攻击_间隔上限 = 0;
                // These multipliers stack onto the current stats. They run once, because the
                // stage-4 check blocks this branch afterwards.
                Data_主属性.攻击_伤害 = Data_主属性.攻击_伤害 * 1.25f;
                Data_主属性.攻击_力度 = Data_主属性.攻击_力度 * 6f;
                Data_主属性.攻击_击退 = Data_主属性.攻击_击退 * 3;
                //状态为真执行
                if (Data_主属性.状态_初始化)
                {
                    输出.输出_音效(音效_报纸[Random.Range(0, 音效_报纸.Count)]);
                    // The flying paper spawns a quarter unit ahead in the facing direction, at
                    // 移动_高度, and is mirrored to match.
                    Instantiate(物体_报纸, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.25f, Data_主属性.移动_高度, 0), Quaternion.identity).transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
                }
            }
        }
        #endregion
    }

    public void 更新_状态更新()
    {
        //方向状态
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        //攻击状态
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The wait grows with frame time scaled by the global and attack animation factors and
            // by game speed. It stops once it reaches 攻击_间隔上限.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        //目标状态
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
        {
            Data_主属性.判断_当前目标 = null;
        }
        // Speed is reset each frame and set again only by the walk states.
        Data_主属性.移动_当前速度 = 0;
        //动画状态
        switch (Data_主属性.动画_当前动画)
        {
            // stand goes to attack when there is a target and the wait is over, and to walk when
            // there is no target. Clearing 动画_播放动画 makes 更新_动画更新 start the new animation.
            case "stand":
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.动画_播放动画 = null;
                        Data_主属性.动画_当前动画 = "attack";
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;
            case "stand_fn":
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.动画_播放动画 = null;
                        Data_主属性.动画_当前动画 = "attack_fn";
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "walk_fn";
                }
                break;
            // Walking moves the unit straight along x each frame and stops as soon as there is a
            // target.
            case "walk":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "stand";
                }
                else
                {
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }
                break;
            case "walk_fn":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "stand_fn";
                }
                else
                {
                    // Angry walking uses ten times the base 移动_移动速度.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * 10 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }
                break;
            case "attack":
                // An attack in progress falls back to standing while 状态_无法攻击 is set.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "attack_fn":
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = null;
                    Data_主属性.动画_当前动画 = "stand_fn";
                }
                break;
            case "death":

                break;
        }
    }
    public void 更新_动画更新()
    {
        // Size and facing are applied together. A negative 移动_当前方向 mirrors x, while y and z keep
        // 属性_尺寸.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);
        //动画播放
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 随机数 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    随机数 = Random.Range(0, 1);
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 随机数, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                // Playback speed is drawn again each frame within ±20% of the scaled rate, and the
                // angry attack uses 1.9–2×. Only attack and attack_fn use 状态_攻击动画.
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "stand_fn":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk_fn":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "fn":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack_fn":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.9f, 2f);
                break;
        }
    }
    public void 更新_层更新()
    {
        // Sorting order falls as y rises. For example, y 1.5 gives -150 and y -1 gives 100, so
        // units lower on screen draw in front.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    #endregion
    #region //目标
    public void 更新_目标集判断()
    {
        //先判断自身是否有参战行
        if (Data_主属性.判断_行 != 0)
        {
            //在使用集合方法
            List<Data_单位主属性> 集合 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // The loop does not stop at the first match. Because of the nearest check in 判断_目标判断,
            // a later unit replaces the target only if it is strictly closer, so the scan ends on
            // the nearest valid unit.
            for (int i = 0; i < 集合.Count; i++)
            {
                if (集合[i] != null && 判断_目标判断(集合[i]))
                {
                    Data_主属性.判断_当前目标 = 集合[i];
                }
            }
        }
    }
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
        // Only ground, low-air and low collision types can be hit.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        // Only units at or ahead of this one in its facing direction count. A unit at the exact
        // same x passes.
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
        // The range uses the gap to the target's scaled edge. For example, a gap of 2, 碰撞范围 0.5
        // and 尺寸 1 give 1.5, which is in reach when 攻击_范围 × 尺寸 is at least 1.5.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        //最近判断
        if (Data_主属性.判断_当前目标 != null)
        {
            // The current target always passes this check itself. Any other unit must have a
            // strictly smaller edge gap, so on a tie the earlier choice is kept.
            if (data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region //事件
    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "FN":
                输出.输出_音效(音效_愤怒[Random.Range(0, 音效_愤怒.Count)]);
                break;
            case "FN_END":
                // The angry transition animation ends in the angry idle state, from which the _fn
                // cases of the state machine take over.
                Data_主属性.动画_当前动画 = "stand_fn";
                break;
            case "ATTACK_END":
                if (状态_愤怒)
                {
                    Data_主属性.动画_当前动画 = "stand_fn";
                }
                else
                {
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "ATTACK":
                // A unit at or below the corpse threshold plays out its attack without dealing
                // damage.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // Restarts the wait near zero with up to 0.1 of jitter, so the next attack
                    // waits roughly 攻击_间隔上限 seconds, or starts at once when angry.
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // A single random factor from 0.5 to 2 scales both force and knockback for
                        // this hit.
                        float 随机修正 = Random.Range(0.5f, 2f);
                        // Damage is (base + bonus) × modifier, and armor break is computed the
                        // same way. Direction is the current facing, typed as physical melee.
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机修正, Data_主属性.攻击_击退 * 随机修正, Data_主属性.移动_当前方向
                        , 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例
                        , Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
    #endregion
    #region //伤害
    public void 事件响应_伤害(object[] A)//0=gameObject攻击者,1=GameObject执行者,2=float攻击伤害,3=力度,4=击退,5=float方向,6=伤害属性类型,7=伤害攻击类型
    {
        GameObject 攻击者 = (GameObject)A[1];
        // Each element is unboxed, so A[2] to A[5] must hold boxed floats and A[6] and A[7] the
        // matching enum types, or the cast throws InvalidCastException.
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 类型 = (伤害_弹药类型)A[7];
    }
    #endregion
}
