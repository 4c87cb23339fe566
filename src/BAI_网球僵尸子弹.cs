/*
 * Moves a straight-flying, spinning projectile at constant speed and stretches its box collider
 * over the distance covered each step. On contact with a qualifying unit, it deals shot physical
 * damage, costing one health point per hit, and plays a hit sound. When health reaches 0, it plays
 * its death animation once, and the armature's DEATH frame event destroys it.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class BAI_网球僵尸子弹 : MonoBehaviour {
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    void Start() {
        Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // Running one step at once places and sorts the armature before the first physics step.
        FixedUpdate();

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    void FixedUpdate () {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        // Height never changes here, so the armature stays at whatever 判断_高度 the spawner set.
        if (Data_主属性.抗性_生命值 > 0) {
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0f, 0f, 1f) * Mathf.Sign(Data_主属性.移动_移动方向.x) * 600 * Time.deltaTime * -Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // The box is widened by the distance moved and shifted back by half of it, so it spans the
        // path since the last step.
        float distance = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(distance + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-distance / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        // No sound plays here, because each hit already plays one in OnTriggerEnter2D; 状态_命中 keeps
        // this block to a single run.
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false) {
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
        }
    }

    void Update () {
	}

    /// <summary>
    /// There is no height test, so any qualifying unit whose collider overlaps the box is hit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) { 
        if (Data_主属性.抗性_生命值 > 0) {
            Data_单位主属性 AttackObject = collision.GetComponent<Data_单位主属性>();
            if (AttackObject != null) {
                if (判断_目标判断(AttackObject)) {
                    Data_主属性.抗性_生命值--;
                    float AttackDirection = 1;
                    if (Data_主属性.移动_移动方向.x < 0) {
                        AttackDirection = -1;
                    }
                    输出.输出_伤害(AttackObject.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, AttackDirection, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the lobbed bullet's check, units of the 低矮 collision type are excluded.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data) {
        if(data.抗性_生命值 <= 0) {
            return false;
        }
        if(Data_主属性.判断_阵营 == data.判断_阵营) {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹) {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行) {
            return false;
        }
        return true;
    }

    private void 响应_事件响应(string type, EventObject obj) {
        switch (obj.name) {
            case "DEATH":
                Destroy(gameObject);
                break;
            default:
                break;
        }
    }
}
