/*
 * Runs a stationary lane shooter that finds enemy targets ahead of it and fires a projectile each
 * time its attack animation raises an ATTACK frame event. Target search runs on a repeating Invoke
 * with a staggered start time taken from the game manager. Update then runs health, level, state,
 * animation and sorting in that order. Behaviour is driven by the string 动画_当前动画: the state step
 * changes it, and the animation step starts a DragonBones animation whenever it differs from
 * 动画_播放动画. Armature frame events return the unit to stand, spawn bullets or destroy it, while
 * experience thresholds raise its level up to 4.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_豌豆战士 : MonoBehaviour {
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    /// <summary>
    /// Level badge renderer; it is hidden at level 0 and shows one of the four sprites below
    /// otherwise.
    /// </summary>
    public SpriteRenderer Data_等级;

    [Header("图像")]
    public Sprite 图像_1级;
    public Sprite 图像_2级;
    public Sprite 图像_3级;
    public Sprite 图像_4级;

    [Header("物体")]
    public GameObject 物体_子弹;
    public GameObject 物体_大子弹;
    public GameObject 物体_升级;

    /// <summary>
    /// Clips are picked with Random.Range(0, Count), whose upper bound is exclusive, so every index
    /// is reachable; neither list may be empty, or the index lookup fails.
    /// </summary>
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_升级 = new List<AudioClip>();

    void Start() {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null) {
            // The first scan waits for the manager's shared 检测单位_时间点. Advancing that shared value
            // by one frame and wrapping it to 0 past 检测单位_时间上限 gives later units a different
            // offset, for example 0.20, then 0.216, and so on. If the manager is null, no scan is
            // ever scheduled.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限) {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        Data_主属性.动画_当前动画 = "stand";

        // Frame events from the armature drive shooting, returning to stand and self-destruction
        // through 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Runs one full Update immediately, so the scale, the armature height and the stand
        // animation are applied before 状态_初始化 becomes true.
        Update();

        Data_主属性.状态_初始化 = true;
    }

    void Update () {

        // Health runs first so that a "death" state is already set before the state step, which
        // leaves "death" untouched.
        更新_生命值更新();
        更新_等级更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    /// <summary>
    /// The checks are sequential and each one tests the level just set, so a level 0 unit with 1000
    /// experience climbs 0→1→2→3 in a single call, playing three sounds and spawning three effects.
    /// Thresholds are 300, 600, 1000 and 1500.
    /// </summary>
    private void 更新_等级更新() {
        if(Data_主属性.经验_等级 == 0 && Data_主属性.经验_经验值 >= 300) {
            Data_主属性.经验_等级 = 1;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
            Instantiate(物体_升级, transform.position + new Vector3(0, -0.25f), Quaternion.identity);
        }
        if (Data_主属性.经验_等级 == 1 && Data_主属性.经验_经验值 >= 600) {
            Data_主属性.经验_等级 = 2;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
            Instantiate(物体_升级, transform.position + new Vector3(0, -0.25f), Quaternion.identity);
        }
        if (Data_主属性.经验_等级 == 2 && Data_主属性.经验_经验值 >= 1000) {
            Data_主属性.经验_等级 = 3;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
            Instantiate(物体_升级, transform.position + new Vector3(0, -0.25f), Quaternion.identity);
        }
        if (Data_主属性.经验_等级 == 3 && Data_主属性.经验_经验值 >= 1500) {
            Data_主属性.经验_等级 = 4;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
            Instantiate(物体_升级, transform.position + new Vector3(0, -0.25f), Quaternion.identity);
        }

        // The badge shows only when the level is above 0; its sprite matches levels 1 to 4.
        if (Data_主属性.经验_等级 == 0) {
            Data_等级.gameObject.SetActive(false);
        } else {
            Data_等级.gameObject.SetActive(true);
        }
        if (Data_主属性.经验_等级 == 1) {
            Data_等级.sprite = 图像_1级;
        }
        if (Data_主属性.经验_等级 == 2) {
            Data_等级.sprite = 图像_2级;
        }
        if (Data_主属性.经验_等级 == 3) {
            Data_等级.sprite = 图像_3级;
        }
        if (Data_主属性.经验_等级 == 4) {
            Data_等级.sprite = 图像_4级;
        }
    }

    /// <summary>
    /// Forces "death" every frame while health is at or below 0, overriding any other state until
    /// the DEATH frame event destroys the object.
    /// </summary>
    private void 更新_生命值更新() {
        if(Data_主属性.抗性_生命值 <= 0) {
            Data_主属性.动画_当前动画 = "death";
        }
    }

	public void 更新_状态更新() {
		// Facing is reset to the forward direction every frame, so no other code can keep the unit
		// turned around.
		Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
		
        // The cooldown fills by deltaTime scaled by the two animation multipliers and the game
        // speed; for example 0.02 × 1 × 1 × 2 adds 0.04 per frame. It can overshoot the cap by one
        // step.
        if(Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // Drops a target that has died, left range, moved behind or otherwise stopped qualifying,
        // so the unit cannot attack a stale target.
        if(Data_主属性.判断_当前目标 != null) {
            if(判断_目标判断(Data_主属性.判断_当前目标) == false) {
                Data_主属性.判断_当前目标 = null;
            }
        }
        // While stunned, the unit shows "yj" unless it is dying or playing a hit reaction. Once
        // the stun runs out, "yj" returns to stand.
        if(Data_主属性.状态_晕厥 > 0) {
            if (Data_主属性.动画_当前动画 != "death"
                && Data_主属性.动画_当前动画 != "hit"
                && Data_主属性.动画_当前动画 != "bhit") {
                Data_主属性.动画_当前动画 = "yj";
            }
        } else {
            if(Data_主属性.动画_当前动画 == "yj") {
                Data_主属性.动画_当前动画 = "stand";
            }
        }

        switch(Data_主属性.动画_当前动画) {
            case "stand":
                // Clearing 动画_播放动画 makes 更新_动画更新 always start the new animation fresh.
                if(Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack") {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                }
                break;
            case "attack":
                // 状态_无法攻击 cancels an attack in progress and returns the unit to stand.
                if(Data_主属性.状态_无法攻击) {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "death":
                break;
            default:
                break;
        }
    }

    public void 更新_动画更新() {
        // A negative 移动_当前方向 mirrors the unit on X; the armature is raised by 移动_高度.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.移动_高度);

        // The animation restarts only on a state change. The variant number is appended to the
        // name, so "attack" with variant 2 plays "attack2", and states without variants play names
        // such as "stand0".
        if(Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画) {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 变体 = 0;
            switch (Data_主属性.动画_播放动画) {
                case "attack":
                    变体 = UnityEngine.Random.Range(0, 4);
                    break;
                case "death":
                    变体 = UnityEngine.Random.Range(0, 4);
                    break;
                case "hit":
                    变体 = UnityEngine.Random.Range(0, 3);
                    break;
                case "bhit":
                    变体 = UnityEngine.Random.Range(0, 3);
                    break;
                default:
                    break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 变体, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        
        // The speed is re-rolled between 0.8 and 1.2 every frame. Attack uses the attack
        // multiplier; every other state uses the move multiplier.
        switch (Data_主属性.动画_播放动画) {
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "death":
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
            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            default:
                break;
		}
	}

	public void 更新_层更新() {
		// Lower units get a higher order and draw in front; for example, y = 1.5 gives -150.
		Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
	}

    public void 更新_目标集判断() {
        // Scans only when the cooldown is full and a row is assigned. It takes the first
        // qualifying unit in the manager's row list, so list order decides priority. If nothing
        // qualifies, any existing target is kept.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0) {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++) {
                if(单位集[i] != null) {
                    if (判断_目标判断(单位集[i])) {
                        Data_主属性.判断_当前目标 = 单位集[i];
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rejects units that are dead, on the same camp, flagged undetectable, or not of ground or
    /// low-air collision type. It also rejects units that are behind the facing, out of range or in
    /// a different row.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data) {
        if(data.抗性_生命值 <= 0) {
            return false;
        }
        if(Data_主属性.判断_阵营 == data.判断_阵营) {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程) {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) {
            return false;
        }
        // When facing right, a target left of this unit is behind it; a target at exactly the same
        // x passes either way.
        if(Data_主属性.移动_当前方向 > 0) {
            if (data.transform.position.x < transform.position.x) {
                return false;
            }
        } else {
            if (data.transform.position.x > transform.position.x) {
                return false;
            }
        }
        // The target's radius, scaled by its size, is subtracted from the center distance. For
        // example, a gap of 5 minus 0.5×1 gives 4.5, which fails against a range of 4×1.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) {
            return false;
        }
        if(data.判断_行 != Data_主属性.判断_行) {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj) {
        switch (obj.name) {
            // The death animation's DEATH event is the only point where this unit destroys itself.
            case "DEATH":
                Destroy(gameObject);
                break;
            // The end-of-animation events all return the unit to stand, so the state step can
            // start the next attack or resume "yj".
            case "REDY_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK":
                // Resetting the cooldown to a small random value near zero jitters the timing of
                // the next shot.
                Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                GameObject 子弹物体 = null;
                float 强化倍率 = 1;
                // Level 4 fires the large bullet and sets 强化倍率 to 2, which doubles knockback,
                // force and the base armor-break ratio.
                if (Data_主属性.经验_等级 == 4) {
                    子弹物体 = Instantiate(物体_大子弹, transform.position + new Vector3(0.75f * Data_主属性.移动_当前方向, 0, 0), Quaternion.identity);
                    强化倍率 = 2;
                } else {
                    // The bullet spawns 0.75 units ahead in the facing direction.
                    子弹物体 = Instantiate(物体_子弹, transform.position + new Vector3(0.75f * Data_主属性.移动_当前方向, 0, 0), Quaternion.identity);
                }
                Data_子弹主属性 子弹 = 子弹物体.GetComponent<Data_子弹主属性>();
                子弹.判断_阵营 = Data_主属性.判断_阵营;
                子弹.判断_主人 = Data_主属性;
                输出.输出_阵营_子弹(子弹, 子弹.判断_阵营);
                // For example, (20 + 5) × 1.5 gives 37.5 damage.
                子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                // One random roll between 0.5 and 3 scales both knockback and force, so the two
                // vary together.
                float 击退倍率 = UnityEngine.Random.Range(0.5f, 3);
                子弹.攻击_击退 = Data_主属性.攻击_击退 * 击退倍率 * 强化倍率;
                子弹.攻击_力度 = Data_主属性.攻击_力度 * 击退倍率 * 强化倍率;
                子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 * 强化倍率 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                子弹.判断_行 = Data_主属性.判断_行;
                子弹.抗性_生命值 = 1;
                子弹.抗性_生命值_上限 = 1;
                子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                if (Data_主属性.经验_等级 == 4) {
                    子弹.移动_移动速度 = 18;
                } else {
                    子弹.移动_移动速度 = 12;
                }
                子弹.判断_高度 = 0.75f;
                // Seeds the bullet's last-x field with its spawn position; the scale flips the
                // bullet to face the direction of travel.
                子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
                子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Arguments are unboxed by position, so A[2] to A[5] must be boxed floats and A[6] and A[7]
    /// the enum types. This handler only chooses a hit reaction and does not change 抗性_生命值.
    /// </summary>
    public void 事件响应_伤害(object[] A) {
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        // Intact armor subtracts its own force rating from the incoming force before the
        // thresholds below.
        if(Data_主属性.抗性_防具_生命值 > 0) {
            力度 -= Data_主属性.抗性_防具_力度;
        }

        // With a resistance of 10, a force of 15 gives "hit". A force of 25 also passes the check
        // below, so "bhit" replaces "hit".
        if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit") {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if (力度 > Data_主属性.抗性_力度 * 2) {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
}
