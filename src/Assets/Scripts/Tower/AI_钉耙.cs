/*
 * Applies a melee rake strike on each ATTACK frame event of its armature animation. Trigger enter
 * and exit events keep 判断_当前目标集 in step with the overlapping units. On ATTACK, that list is
 * filtered for the best enemy, which takes physical melee damage, an attack sound and a 晕厥 status
 * of 4, while a DEATH event destroys the object. Each frame the animation speed is set to the game
 * speed.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_钉耙 : MonoBehaviour {

    // AI_钉耙
	[Header("组件")]
    public Data_技能主属性 Data_主属性;

    public Data_单位主属性 判断_当前目标;
    public int 判断_行 = 0;
    [Header("判断")]
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start() {
        输出.输出_阵营_近战碰撞(transform, Data_主属性.判断_阵营);
        // All attacks and the object's removal are driven by these frame events through 响应_事件响应.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Data_主属性.Data_Arm.animation.FadeIn("attack", -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        transform.localScale = new Vector3(Data_主属性.移动_前进方向, 1, 1);
    }

    void Update() {
        Data_主属性.Data_Arm.animation.timeScale = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
    }

    public void 更新_目标集判断() {
        // Entries destroyed after entering compare equal to null in Unity and are skipped. A held
        // target that stays valid is kept unless a candidate outranks it.
        if (判断_当前目标集.Count > 0) {
            for (int i = 0; i < 判断_当前目标集.Count; i++) {
                if (判断_当前目标集[i] != null && 判断_目标判断(判断_当前目标集[i])) {
                    判断_当前目标 = 判断_当前目标集[i];
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data) {
        if (data.抗性_生命值 <= 0) {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营) {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战) {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) {
            return false;
        }
        // The edge gap limit is 2, so reach grows with the target's collision range times its
        // size.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2) {
            return false;
        }
        if (判断_当前目标 != null && data != 判断_当前目标) {
            // A larger 体型 beats the held target. On an equal 体型, the candidate must be strictly
            // nearer to replace it.
            if (data.判断_体型 > 判断_当前目标.判断_体型) {
                return true;
            }
            else if (data.判断_体型 < 判断_当前目标.判断_体型) {
                return false;
            }
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - 判断_当前目标.transform.position.x) - 判断_当前目标.判断_碰撞范围 * 判断_当前目标.属性_尺寸) {
                return false;
            }
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj) {
        switch (obj.name) {
            case "DEATH":
                Destroy(gameObject);
                break;
            case "ATTACK":
                更新_目标集判断();
                // With no target, the ATTACK event deals no damage and plays no sound.
                if (判断_当前目标 != null) {
                    输出.输出_伤害(判断_当前目标.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    输出.输出_状态(判断_当前目标, "晕厥", 4);
                }
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null) {
            判断_当前目标集.Add(data);
        }
    }

    void OnTriggerExit2D(Collider2D collision) {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null) {
            判断_当前目标集.Remove(data);
        }
    }
}
