/*
 * Drives a summoned bullet that circles a point above its guard target until an enemy is chosen,
 * then flies at that enemy and damages units on contact. Start staggers a repeating target scan
 * through the game manager, so many bullets do not all scan on the same tick. The scan sets
 * 判断_当前目标, and FixedUpdate reads it each step to switch between 环绕 and 追踪, move, stretch the
 * collider and start the death animation. 抗性_生命值 counts remaining hits. The DEATH frame event of
 * that animation destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BAI_繁花守卫子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    public Transform Data_目标;
    public Vector3 Data_移动目标;
    public enum 繁花守卫子弹状态
    {
        环绕,
        追踪,
    }
    [Header("状态")]
    public 繁花守卫子弹状态 状态_子弹状态;
    #region 素材

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    #endregion

    #region Unity原生
    void Start()
    {
        if (Manager_游戏管理器.GetManager != null)
        {
            // The first scan waits for the manager's shared 检测单位_时间点, which each new bullet then
            // pushes forward by one frame and wraps to 0 past 检测单位_时间上限, spreading scans out.
            InvokeRepeating("更新_目标集判断", Manager_游戏管理器.GetManager.检测单位_时间点, Manager_游戏管理器.GetManager.检测单位_时间间隔);
            Manager_游戏管理器.GetManager.检测单位_时间点 += Time.deltaTime;
            if (Manager_游戏管理器.GetManager.检测单位_时间点 > Manager_游戏管理器.GetManager.检测单位_时间上限)
            {
                Manager_游戏管理器.GetManager.检测单位_时间点 = 0;
            }
        }
        Data_主属性.Data_Arm.animation.Play("zd_stand");//设定待机动画
        // Run once here so the height, sorting order and collider are set before the first physics
        // step.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, (type, obj) =>
        {
            响应_事件响应(type, obj);
        });
    }
    void FixedUpdate()
    {
        float 方向=1;
        // Losing the owner sets hits to zero, which starts the death branch at the end of this
        // same call.
        if (Data_主属性.判断_主人 == null)
        {
            //主人已亡故
            Data_主属性.抗性_生命值 = 0;
        }
        else
        {
            方向 = Data_主属性.判断_主人.移动_前进方向;
        }

        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower units draw in front, e.g. y = 2 gives -200 + 100 = -100.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        // Spins at 200 degrees per second times game speed, with the sign following the owner's
        // facing.
        Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * 方向 * -200 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

        if (Data_主属性.抗性_生命值 > 0)
        {
            if (Data_主属性.判断_当前目标 != null)
            {
                状态_子弹状态 = 繁花守卫子弹状态.追踪;
                Data_移动目标 = Data_主属性.判断_当前目标.transform.position;
                Data_主属性.移动_移动方向 = ((Vector2)(Data_移动目标 - transform.position)).normalized;
            }
            else
            {
                状态_子弹状态 = 繁花守卫子弹状态.环绕;
                if (Data_目标 != null)
                {
                    Data_移动目标 = Data_目标.transform.position + (Data_目标.transform.up * 1.75f);
                    Data_主属性.移动_移动方向 = ((Vector2)(Data_移动目标 - transform.position)).normalized;
                }
            }
        }
        // Snapping when the gap is smaller than one step stops the bullet overshooting and
        // jittering around the point. When hits are zero, Data_移动目标 is no longer updated, so it
        // keeps moving to the last point.
        if (Vector3.Distance(transform.position, Data_移动目标) < Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度*Data_主属性.移动_移动速度)
        {
            transform.position = Data_移动目标;
        }
        else
        {
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        // The box is widened by the horizontal distance moved since the last step, so a fast move
        // does not skip over a unit. E.g. moving 0.4 with thickness 0.2 gives width 0.6 and offset
        // -0.2.
        float 移动距离 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(移动距离 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-移动距离 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // 状态_命中 makes the death animation start only once even though this branch runs every
            // step.
            if (Data_主属性.状态_命中 == false)
            {
                Data_主属性.状态_命中 = true;
                Data_主属性.Data_Arm.animation.Play("zd_death");
                Data_主属性.Data_Arm.animation.timeScale = 1;
                Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));
            }
        }
    }
    void Update()
    {
    }
    /// <summary>
    /// Clears the target first, so a scan that accepts no unit sends the bullet back to orbiting. A
    /// row of 0 skips the search. Each candidate is compared against the best accepted so far, so
    /// the last one accepted is the best across the three rows.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.判断_主人 != null)
        {
            if (Data_主属性.判断_主人.判断_行 != 0)
            {
                Data_主属性.判断_当前目标 = null;
                Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 附近单位 = new List<Data_单位主属性>();
                if (游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行)!=null)
                    附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行));
                if (游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行 +1) != null)
                    附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行 + 1));
                if (游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行 - 1) != null)
                    附近单位.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_主人.判断_行 - 1));
                for (int i = 0; i < 附近单位.Count; i++)
                {
                    if (附近单位[i] != null)
                    {
                        if (判断_目标判断(附近单位[i]))
                        {
                            Data_主属性.判断_当前目标 = 附近单位[i];
                        }
                    }
                }
            }

        }
    }
    /// <summary>
    /// A contact only deals damage when 判断_目标判断 accepts the unit, so a unit that loses to the
    /// current target is passed through.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            if (data != null)
            {
                if (判断_目标判断(data))
                {
                    if (Data_主属性.判断_主人 != null)
                    {
                        // Damage values are recomputed from the owner on each hit, so owner buffs
                        // apply at the moment of contact.
                        Data_主属性.攻击_伤害 = 
                            Data_主属性.判断_主人.攻击_伤害 * Data_主属性.判断_主人.状态_修正_攻击伤害;
                        // One random factor from 0.5 to 1.5 scales both knockback and force, so
                        // they rise and fall together.
                        float 击退倍率=Random.Range(0.5f, 1.5f);
                        Data_主属性.攻击_击退 = Data_主属性.判断_主人.攻击_击退 * 击退倍率;
                        Data_主属性.攻击_力度 = Data_主属性.判断_主人.攻击_力度 * 击退倍率;
                        Data_主属性.攻击_破甲比例 = 
                            Data_主属性.判断_主人.攻击_破甲比例 * Data_主属性.判断_主人.状态_修正_破甲比例;
                        Data_主属性.攻击_防具穿透 = 
                            Data_主属性.判断_主人.攻击_防具穿透 * Data_主属性.判断_主人.状态_修正_防具穿透;
                        Data_主属性.抗性_生命值--;
                        // Knockback direction follows the sign of the bullet's horizontal
                        // movement.
                        float 方向 = 1;
                        if (Data_主属性.移动_移动方向.x < 0)
                        {
                            方向 = -1;
                        }
                        输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向, 伤害_属性类型.魔法, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                        // The int overload of Random.Range excludes its upper bound, so any clip
                        // index is valid, but the list must not be empty.
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Accepts a living enemy that is not flagged undetectable and is ground or low air, within 4.5
    /// of the owner and one row. Against a current target, a larger total of max health plus armor
    /// health wins, and on a tie the strictly nearer one wins. E.g. current 100+50 against
    /// candidate 120+0 gives 120 &lt; 150, so the candidate is rejected.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 > data.抗性_生命值_尸体)
        {
            if(Data_主属性.判断_阵营 != data.判断_阵营)
            {
                if (data.无法检测_真实
            || data.无法检测_隐形
            || data.无法检测_远程
            || data.无法检测_子弹)
                {
                    return false;
                }
                if (data.判断_碰撞类型 != 单位_碰撞类型.地面
                    && data.判断_碰撞类型 != 单位_碰撞类型.低空)
                {
                    return false;
                }
                // Distance is measured to the unit's edge. E.g. owner x 0, unit x 5, range 0.5,
                // size 1 gives 4.5, which passes.
                if (Mathf.Abs(Data_主属性.判断_主人.transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= 4.5f
                    && Mathf.Abs(data.判断_行 - Data_主属性.判断_主人.判断_行) <= 1)
                {
                    if (Data_主属性.判断_当前目标 != null) 
                    {
                        if (data != Data_主属性.判断_当前目标)
                        {
                            if (data.抗性_生命值_上限+data.抗性_防具_生命值上限 >Data_主属性.判断_当前目标.抗性_生命值_上限 + Data_主属性.判断_当前目标.抗性_防具_生命值上限)
                            {
                                return true;
                            }
                            else if (data.抗性_生命值_上限 + data.抗性_防具_生命值上限 < Data_主属性.判断_当前目标.抗性_生命值_上限 + Data_主属性.判断_当前目标.抗性_防具_生命值上限)
                            {
                                return false;
                            }
                            else if(Mathf.Abs(Data_主属性.判断_主人.transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸
                                >= Mathf.Abs(Data_主属性.判断_主人.transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                            {
                                return false;
                            }
                        }
                        
                    }
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 响应
    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        // Only the DEATH event named in the death animation removes the object. Other frame events
        // are ignored.
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
