/*
 * Drives one melee ground unit frame by frame, with health and armor values kept on a shared
 * Data_单位主属性 and the visuals on a DragonBones armature. Each Update runs four steps in a fixed
 * order: health thresholds and armor damage stages, then the movement and attack state machine,
 * then the animation, then the draw order. Target scanning runs on an InvokeRepeating timer that
 * Manager_游戏管理器 staggers, and it runs again on each attack hit. Armature frame events end the hit
 * and attack animations, apply damage and destroy the object. Incoming hits arrive through
 * 事件响应_伤害, which can interrupt the current animation.
 */
using UnityEngine;
using DragonBones;
using System.Collections.Generic;

public class AI_普通僵尸 : MonoBehaviour {

    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_防具;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_防具 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    void Start() {
        // Each new unit's first scan is delayed by the manager's shared 检测单位_时间点. That value then
        // grows by one frame's deltaTime and wraps to 0 past 检测单位_时间上限, so units spawned on
        // different frames scan at different offsets.
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null) {
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限) {
                游戏管理器.检测单位_时间点 = 0f;
            }
        }
        // The first Update call below runs while 状态_初始化 is still false. A unit that starts already
        // damaged gets its damaged slots at once, but no severed pieces are spawned.
        Data_主属性.动画_当前动画 = "stand";
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Update();
        Data_主属性.状态_初始化 = true;
    }

    /// <summary>
    /// The order matters. The health step can set "death" before the state machine reads the state,
    /// and the animation step then plays whatever state was chosen on the same frame.
    /// </summary>
    void Update() {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    public void 更新_生命值更新() {
        // The arm falls off at the midpoint between 抗性_生命值_上限 and 抗性_生命值_尸体. For example, with 上限
        // 270 and 尸体 70 the threshold is (270-70)*0.5+70 = 170.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体) {
            Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 1;
            if (Data_主属性.状态_初始化) {
                // Indexing with Random.Range(0, Count) needs at least one clip in the list.
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 - 1);
                // Y落点 stores the unit's own ground height for the spawned piece.
                断肢属性.Y落点 = transform.position.y;
            }
        }
        // The 0f factor makes this threshold equal to 抗性_生命值_尸体 itself, which is 70 in the example
        // above. State 2 is only reachable after state 1.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体) {
            Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头窝").displayIndex = -1;
            Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            Data_主属性.抗性_生命值_状态 = 2;
            // Zeroing the armor health here lets the armor switch below reach stage 4 in this same
            // call, so the armor piece drops together with the head.
            Data_主属性.抗性_防具_生命值 = 0;
            输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
            if (Data_主属性.状态_初始化) {
                Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高);
                断肢属性.Y落点 = transform.position.y;
            }
        }
        // Below the corpse threshold, health drains by a quarter of 尸体 per second at game speed 1.
        // With 尸体 70 it loses 17.5 per second, so the drain from 70 to 0 takes four seconds.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体) {
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        if (Data_主属性.抗性_生命值 <= 0) {
            Data_主属性.动画_当前动画 = "death";
        }
        if (Data_主属性.抗性_防具 != null) {
            switch (Data_主属性.抗性_防具) {
                case "路障":
                    // The armor stages are set by fractions of the armor's maximum health: above
                    // 0.66, between 0.33 and 0.66, above 0 up to 0.33, then at or below 0. With 上限
                    // 370 the cut points are 244.2 and 122.1. The != checks make each stage's slot
                    // change run only on entry, and stage 4 leaves 状态_防具损坏修正 at its last value.
                    if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 0;
                        Data_主属性.抗性_防具_生命值状态 = 1;
                        Data_主属性.状态_防具损坏修正 = 1;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 1;
                        Data_主属性.抗性_防具_生命值状态 = 2;
                        Data_主属性.状态_防具损坏修正 = 0.50f;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 2;
                        Data_主属性.抗性_防具_生命值状态 = 3;
                        Data_主属性.状态_防具损坏修正 = 0.25f;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = -1;
                        Data_主属性.抗性_防具_生命值状态 = 4;
                        if (Data_主属性.状态_初始化) {
                            输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                            Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_防具, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                            断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                            断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 + 0.5f);
                            断肢属性.Y落点 = transform.position.y;
                        }
                    }
                    break;
                case "铁桶":
                    if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f) {
                        // 铁桶 uses display indices 3 to 5 of the same "防具" slot, where 路障 uses 0 to
                        // 2.
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 3;
                        Data_主属性.抗性_防具_生命值状态 = 1;
                        Data_主属性.状态_防具损坏修正 = 1;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 4;
                        Data_主属性.抗性_防具_生命值状态 = 2;
                        Data_主属性.状态_防具损坏修正 = 0.50f;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = 5;
                        Data_主属性.抗性_防具_生命值状态 = 3;
                        Data_主属性.状态_防具损坏修正 = 0.25f;
                    }
                    if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0) {
                        Data_主属性.Data_Arm.armature.GetSlot("防具").displayIndex = -1;
                        Data_主属性.抗性_防具_生命值状态 = 4;
                        if (Data_主属性.状态_初始化) {
                            输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                            Data_断肢主属性 断肢属性 = Instantiate(物体_断肢_防具, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                            断肢属性.图像.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                            断肢属性.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 + 0.5f);
                            断肢属性.Y落点 = transform.position.y;
                        }
                    }
                    break;
            }
        }
    }

    public void 更新_状态更新() {
        // The facing direction is copied from the forward direction every frame, so any other
        // write to 移动_当前方向 lasts only until the next frame.
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        // The attack cooldown fills only while the unit is not stunned. It scales with the global
        // and attack animation speeds and the game speed.
        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // A target that no longer passes the checks, for example because it died or moved out of
        // range, is dropped before the state machine runs.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) {
            Data_主属性.判断_当前目标 = null;
        }
        if (Data_主属性.状态_晕厥 > 0) {
            // The stun state never overrides death or either hit reaction. It is also left only
            // from "yj", back to "stand".
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit") {
                Data_主属性.动画_当前动画 = "yj";
            }
        } else {
            if (Data_主属性.动画_当前动画 == "yj") {
                Data_主属性.动画_当前动画 = "stand";
            }
        }
        // Speed is reset each frame and is set again only in "walk".
        Data_主属性.移动_当前速度 = 0f;
        switch (Data_主属性.动画_当前动画) {
            case "stand":
                if (Data_主属性.判断_当前目标 != null) {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限) {
                        // Clearing 动画_播放动画 makes the animation step treat the state as new and
                        // restart its clip.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                    }
                } else {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;
            case "walk":
                if (Data_主属性.判断_当前目标 != null) {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                } else {
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                    // Movement is along x only, signed by 移动_前进方向.
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度);
                }
                break;
            case "attack":
                if (Data_主属性.状态_无法攻击) {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    public void 更新_动画更新() {
        // A negative direction mirrors the whole unit horizontally, and 属性_尺寸 scales it uniformly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.移动_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画) {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // The clip name is the state plus a random index: walk0 to walk4, attack0 to attack3,
            // and hit, bhit and death from 0 to 2. Stand and yj always use index 0.
            int 动画序号 = 0;
            switch (Data_主属性.动画_播放动画) {
                case "walk":
                    动画序号 = Random.Range(0, 5); break;
                case "attack":
                    动画序号 = Random.Range(0, 4); break;
                case "death":
                    动画序号 = Random.Range(0, 3); break;
                case "bhit":
                    动画序号 = Random.Range(0, 3); break;
                case "hit":
                    动画序号 = Random.Range(0, 3); break;
                default:
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 动画序号, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch (Data_主属性.动画_播放动画) {
            case "stand":
                // timeScale is set again every frame with a new random factor from 0.8 to 1.2, so
                // the playback speed jitters. Only the attack state uses 状态_攻击动画; the other states
                // use 状态_移动动画.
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

    public void 更新_层更新() {
        // Units lower on screen draw in front. For example, y = 1.23 gives order -123 and y = -2.5
        // gives order 250.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    public void 更新_目标集判断() {
        // Row 0 skips scanning entirely.
        if (Data_主属性.判断_行 != 0) {
            List<Data_单位主属性> 物体集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // Each candidate that passes is assigned, and once a target is set a later candidate
            // passes only if it is strictly nearer. So the loop ends holding the nearest valid
            // unit in range.
            for (int i = 0; i < 物体集.Count; i++) {
                if (物体集[i] != null) {
                    if (判断_目标判断(物体集[i]))
                        Data_主属性.判断_当前目标 = 物体集[i];
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data) {
        if (data.抗性_生命值 <= 0)
            return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;
        // Only the ground, low-air and low collision types can be targeted.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;
        // The target must be on the side the unit faces. A target at exactly the same x passes
        // either way.
        if (Data_主属性.移动_当前方向 > 0) {
            if (data.transform.position.x < transform.position.x)
                return false;
        } else {
            if (data.transform.position.x > transform.position.x)
                return false;
        }
        // Distance is measured to the target's edge. For example, dx 1.5 minus a collision radius
        // of 0.4 at size 1 leaves 1.1, which is within an attack range of 1.2 at size 1.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
            return false;
        if (data.判断_行 != Data_主属性.判断_行)
            return false;
        if (Data_主属性.判断_当前目标 != null) {
            if (data != Data_主属性.判断_当前目标) {
                // A tie with the current target keeps the current one.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                    return false;
            }
        }
        return true;
    }

    void 响应_事件响应(string type, EventObject obj) {
        // The names switched on here are frame event names from the armature's animation data.
        switch (obj.name) {
            case "DEATH":
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK":
                // No damage is dealt once health has reached the corpse threshold.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) {
                    // The cooldown restarts near zero with a small random offset, and the target
                    // list is rescanned before the hit is applied.
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null) {
                        // One random factor from 0.5 to 3 scales both the force and the knockback
                        // of this hit.
                        float 随机修正 = Random.Range(0.5f, 3.0f);
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机修正, Data_主属性.攻击_击退 * 随机修正, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
            case "ATTACK_T":
                // Runs only while the unit's own armor is gone. A current armor counts only while
                // its armor health is above zero, and with a combined armor of 10 or more there is
                // a 25% chance of passing 晕厥 with value 4 to 输出.输出_状态 for this unit's own data.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.抗性_防具_生命值 <= 0) {
                    float 当前防具护甲;
                    if (Data_主属性.判断_当前目标.抗性_防具_生命值 > 0) {
                        当前防具护甲 = Data_主属性.判断_当前目标.抗性_防具_护甲;
                    } else {
                        当前防具护甲 = 0;
                    }
                    if ((Data_主属性.判断_当前目标.抗性_护甲 + 当前防具护甲) >= 10 && Random.Range(0f, 100f) <= 25f) {
                        输出.输出_状态(Data_主属性, "晕厥", 4);
                    }
                }
                break;
        }
    }

    public void 事件响应_伤害(object[] A) {
        // A[3] and A[6] are unboxed directly, so they must hold a float and a 伤害_属性类型. Any other
        // boxed type throws InvalidCastException.
        float 力度 = (float)A[3];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        if (Data_主属性.抗性_防具_生命值 > 0) {
            // Worn armor lowers the force compared here. For example, force 25 with 抗性_防具_力度 8
            // leaves 17; with 抗性_力度 10 that gives "hit" but not "bhit", since 17 is not above 20.
            力度 -= Data_主属性.抗性_防具_力度;
            if (属性类型 == 伤害_属性类型.物理) {
                输出.输出_音效(音效_防具[Random.Range(0, 音效_防具.Count)]);
            }
        }
        if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit") {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        // More than twice the resistance forces "bhit" even during a current "bhit", so a new
        // heavy hit restarts the clip.
        if (力度 > Data_主属性.抗性_力度 * 2) {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
