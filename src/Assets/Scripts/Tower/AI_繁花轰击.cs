/*
 * Spawns a number of shots that depends on nearby friendly flowers, fires them at the enemy it
 * ranks highest, then fades out and removes itself. On the first frame with a nonzero row it sets
 * the shot count from those flowers and the time between shots. Each frame then advances the
 * attack timer, fires a bullet when it is ready, and runs down a lifetime that drives the fade and
 * destruction. A repeating scan of the skill's row and both neighbouring rows keeps 判断_当前目标 on the
 * best valid enemy. All timers are scaled by the game speed from Manager_游戏管理器.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_繁花轰击 : MonoBehaviour {

    // AI_繁花轰击
	[Header("组件")]
    public Data_技能主属性 Data_主属性;
    public UnityArmatureComponent Data_Arm;

    [Header("状态")]
    public bool 状态_子弹初始化;
    public Data_单位主属性 判断_当前目标;

    [Header("属性")]
    public float 属性_生命周期 = 3;
    public int 属性_子弹 = 1;

    [Header("判断")]
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();

    [Header("物体")]
    public GameObject 物体_子弹;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start() {
        transform.position += new Vector3(0, 1, 0);
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null) {
            // The first scan is delayed by the manager's shared offset. Each new instance advances
            // that offset by one frame's time and wraps it to zero past the limit, so instances
            // created together scan on different frames.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限) {
                游戏管理器.检测单位_时间点 = 0;
            }
        }

        Data_主属性.Data_Arm.animation.FadeIn("stand", -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);

        // 移动_前进方向 sets the sign of the x scale, so a negative value mirrors the whole skill
        // horizontally.
        transform.localScale = new Vector3(Data_主属性.移动_前进方向, 1, 1);
    }

    // Update is called once per frame
    void Update() {
        更新_子弹初始化();
        更新_攻击();
        更新_生命周期();
    }

    public void 更新_子弹初始化() {
        // Runs once. While the row is still 0 it is retried every frame, and both scan methods
        // also do nothing on row 0.
        if (Data_主属性.判断_行 != 0 && !状态_子弹初始化) {
            状态_子弹初始化 = true;
            更新_目标集判断_花朵();
            // Spreads the shots over about two seconds of game time. With 1 base bullet and two
            // flowers counting 3 each, 属性_子弹 is 7 and a shot comes every 2/7 ≈ 0.29 s.
            Data_主属性.攻击_间隔上限 = 2f / 属性_子弹;
        }
    }

    public void 更新_攻击() {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) {
            Data_主属性.攻击_间隔 += Time.deltaTime * 游戏速度;
        }
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && 判断_当前目标 != null) {
            // No shot is fired once the bullets run out or while the final 0.5 s fade is running.
            if (属性_子弹 > 0 && 属性_生命周期 > 0.5f) {
                // The held target is rechecked before each shot. If it is no longer valid, the
                // nearby rows are rescanned and the bullet takes whatever target the scan leaves.
                if (!判断_目标判断(判断_当前目标)) {
                    判断_当前目标 = null;
                    更新_目标集判断();
                }

                Data_主属性.攻击_间隔 = 0;
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                GameObject 魔弹 = Instantiate(物体_子弹, transform.position, Quaternion.identity);
                Data_子弹主属性 Data_子弹 = 魔弹.GetComponent<Data_子弹主属性>();
                Data_子弹.判断_阵营 = Data_主属性.判断_阵营;
                Data_子弹.抗性_生命值 = 1;
                Data_子弹.抗性_生命值_上限 = 1;
                Data_子弹.攻击_伤害 = Data_主属性.攻击_伤害;
                // One random factor scales both knockback and force, so they vary together between
                // 0.5 and 1.5 times the skill's values.
                float 随机修正 = Random.Range(0.5f, 1.5f);
                Data_子弹.攻击_击退 = Data_主属性.攻击_击退 * 随机修正;
                Data_子弹.攻击_力度 = Data_主属性.攻击_力度 * 随机修正;
                Data_子弹.攻击_破甲比例 = Data_主属性.攻击_破甲比例;
                Data_子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透;
                Data_子弹.移动_移动速度 = 10;
                Data_子弹.判断_当前目标 = 判断_当前目标;

                属性_子弹--;
                // Firing the last bullet cuts the lifetime to 0.5. That starts the fade and blocks
                // any further shots.
                if (属性_子弹 <= 0) {
                    属性_生命周期 = 0.5f;
                }
            }
        }
    }

    public void 更新_生命周期() {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        属性_生命周期 -= Time.deltaTime * 游戏速度;

        if (属性_生命周期 <= 0.5f) {
            // Alpha falls linearly from 1 to 0 over the last 0.5 s; with 0.25 s left it is 0.5.
            float 透明 = 属性_生命周期 * 2;
            Color 颜色 = new Color(1, 1, 1, 透明);
            for (int i = 0; i < Data_Arm.transform.childCount; i++) {
                Data_Arm.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = 颜色;
            }
        }
        else {
            Color 颜色 = new Color(1, 1, 1, 1);
            for (int i = 0; i < Data_Arm.transform.childCount; i++) {
                Data_Arm.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = 颜色;
            }
        }

        if (属性_生命周期 <= 0) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each call compares a candidate against the target chosen so far, so the loop ends on the
    /// best candidate. A current target that is still valid is kept unless something outranks it.
    /// </summary>
    public void 更新_目标集判断() {
        if (Data_主属性.判断_行 != 0) {
            Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
            if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
            }

            for (int i = 0; i < 单位集.Count; i++) {
                if (单位集[i] != null && 判断_目标判断(单位集[i])) {
                    判断_当前目标 = 单位集[i];
                }
            }
        }
    }

    /// <summary>
    /// Each qualifying flower adds its 标签_计数 to the bullet count, capped at 10, and the loop stops
    /// once 10 is reached.
    /// </summary>
    public void 更新_目标集判断_花朵() {
        if (Data_主属性.判断_行 != 0) {
            Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
            if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null) {
                单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
            }

            for (int i = 0; i < 单位集.Count; i++) {
                if (单位集[i] != null && 判断_目标判断_花朵(单位集[i])) {
                    if (属性_子弹 >= 10) {
                        break;
                    }
                    属性_子弹 += 单位集[i].标签_计数;
                    if (属性_子弹 > 10) {
                        属性_子弹 = 10;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The edge gap is |dx| minus collision range times size, and it must be at most 4.5 within one
    /// row. For example, dx 5 with range 0.5 and size 1 gives a gap of 4.5, which is accepted.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data) {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体) {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营) {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程) {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 4.5f || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1) {
            return false;
        }
        // Against a held target, the higher total of max health plus max armour wins. On a tie,
        // the candidate must be strictly nearer by edge gap, so an equal gap keeps the current
        // target.
        if (判断_当前目标 != null && data != 判断_当前目标) {
            if (data.抗性_生命值_上限 + data.抗性_防具_生命值上限 > 判断_当前目标.抗性_生命值_上限 + 判断_当前目标.抗性_防具_生命值上限) {
                return true;
            }
            else if (data.抗性_生命值_上限 + data.抗性_防具_生命值上限 < 判断_当前目标.抗性_生命值_上限 + 判断_当前目标.抗性_防具_生命值上限) {
                return false;
            }
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - 判断_当前目标.transform.position.x) - 判断_当前目标.判断_碰撞范围 * 判断_当前目标.属性_尺寸) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Requires the same camp, health above zero, the flower tag and a tighter 2.5 edge gap. The
    /// remote-detection flag is not checked here.
    /// </summary>
    private bool 判断_目标判断_花朵(Data_单位主属性 data) {
        if (data.抗性_生命值 <= 0) {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营) {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形) {
            return false;
        }
        if (data.标签_花朵 == false) {
            return false;
        }
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2.5f || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1) {
            return false;
        }
        return true;
    }
}
