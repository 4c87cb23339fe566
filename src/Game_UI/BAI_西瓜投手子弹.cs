/*
 * Flies a lobbed projectile in an arc, hits one unit whose height band it overlaps, and may stun
 * that unit. When its hit count reaches zero, it splashes damage onto nearby units in its own row
 * and the rows on either side. FixedUpdate integrates the arc, manages landing and retargeting,
 * and runs the splash once. OnTriggerEnter2D records the direct target in 判断_击中目标 so the splash
 * pass in 判断_目标判断_范围 skips it. The DEATH frame event of the death animation destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BAI_西瓜投手子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("判断")]
    public bool 判断_落地;
    public Data_单位主属性 判断_击中目标;

    // Start is called before the first frame update
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");
        // Runs one physics step at once so height, draw order and collider are set before the
        // first frame.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, 响应_事件响应);
    }

    void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        if (Data_主属性.抗性_生命值 > 0)
        {
            // Spins the sprite at 600 degrees per second, clockwise when moving toward +x, scaled
            // by game speed.
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -600 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            // Height rises by the current Y speed, and the Y speed then falls by 50 per second:
            // starting at 10 with both multipliers at 1, it peaks after 0.2 seconds.
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            Data_主属性.移动_Y速度 -= 50 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;

            // Once 判断_落地 is already set, dropping below zero ends the projectile. A step that
            // first falls from above 1 to below 0 only clamps it, so a landed projectile stays
            // alive for at least one more step.
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;

                if (判断_落地)
                {
                    Data_主属性.抗性_生命值 = 0;
                }
            }
            if (!判断_落地)
            {
                if (Data_主属性.判断_高度 <= 1f)
                {
                    判断_落地 = true;
                    // Switching the collider off and on makes overlaps report again as new trigger
                    // entries, so low units already inside get checked at the new height.
                    transform.GetComponent<Collider2D>().enabled = false;
                    transform.GetComponent<Collider2D>().enabled = true;
                }
            }
        }

        // Sweeps the box over the x distance moved since the last step, as in straight shots: a
        // move of 0.4 with thickness 0.2 gives width 0.6 and offset -0.2.
        float 距离 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(距离 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2((-距离 / 2), Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        if (Data_主属性.判断_当前目标 != null)
        {
            // If the last hit unit is no longer valid, for example dead or in another row, the
            // projectile forgets it and re-scans the overlaps.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
                transform.GetComponent<Collider2D>().enabled = false;
                transform.GetComponent<Collider2D>().enabled = true;
            }
        }

        // Runs once per projectile, guarded by 状态_命中, whether hit points ran out through a hit or
        // through landing.
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death");
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));

            Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 目标集 = new List<Data_单位主属性>();
            // Rows are gathered as the current row, then the row above and below, so the damage
            // tiers favour units in the current row.
            if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null) { 目标集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行)); }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null) { 目标集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1)); }
            if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null) { 目标集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1)); }
            int 计数 = 0;
            for (int a = 0; a < 目标集.Count; a++)
            {
                if (目标集[a] != null)
                {
                    if (判断_目标判断_范围(目标集[a]))
                    {
                        计数++;
                        float 随机比例 = Random.Range(0.75f, 1.25f);

                        // The first five valid units take 0.4 of the damage, the sixth to eleventh
                        // 0.2, and the rest 0.1: with 攻击_伤害 100, that is 40, 20 and 10.
                        if (计数 >= 6)
                        {
                            if (计数 >= 12)
                            {
                                输出.输出_伤害(目标集[a].gameObject, gameObject,
                                    Data_主属性.攻击_伤害 * 0.1f,
                                    Data_主属性.攻击_力度 * 随机比例 * 0.5f,
                                    Data_主属性.攻击_击退 * 随机比例 * 0.5f,
                                    Data_主属性.移动_移动方向.x,
                                    伤害_属性类型.物理,
                                    伤害_弹药类型.投掷,
                                    Data_主属性.攻击_破甲比例 * 0.5f,
                                    Data_主属性.攻击_防具穿透);
                            }
                            else
                            {
                                输出.输出_伤害(目标集[a].gameObject, gameObject,
                                    Data_主属性.攻击_伤害 * 0.2f,
                                    Data_主属性.攻击_力度 * 随机比例 * 0.5f,
                                    Data_主属性.攻击_击退 * 随机比例 * 0.5f,
                                    Data_主属性.移动_移动方向.x,
                                    伤害_属性类型.物理,
                                    伤害_弹药类型.投掷,
                                    Data_主属性.攻击_破甲比例 * 0.5f,
                                    Data_主属性.攻击_防具穿透);
                            }
                        }
                        else
                        {
                            输出.输出_伤害(目标集[a].gameObject, gameObject,
                                Data_主属性.攻击_伤害 * 0.4f,
                                Data_主属性.攻击_力度 * 随机比例 * 0.5f,
                                Data_主属性.攻击_击退 * 随机比例 * 0.5f,
                                Data_主属性.移动_移动方向.x,
                                伤害_属性类型.物理,
                                伤害_弹药类型.投掷,
                                Data_主属性.攻击_破甲比例 * 0.5f,
                                Data_主属性.攻击_防具穿透);
                        }

                        
                    }
                }
            }
        }

        return;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
            if (data != null)
            {
                // The projectile must be within 0.5 of the unit's band from 判断_高度 to 判断_身高: at
                // height 2 against a band from 0 to 1.8, 1.5 ≤ 1.8 hits, but at height 3, 2.5 >
                // 1.8 misses.
                if (Data_主属性.判断_高度 + 0.5f >= data.判断_高度 && Data_主属性.判断_高度 - 0.5f <= data.判断_身高 && 判断_目标判断(data))
                {
                    Data_主属性.判断_当前目标 = data;
                    判断_击中目标 = data;
                    Data_主属性.抗性_生命值--;

                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0) { 方向 = -1; }
                    输出.输出_伤害(data.gameObject, gameObject,
                        Data_主属性.攻击_伤害,
                        Data_主属性.攻击_力度,
                        Data_主属性.攻击_击退,
                        方向,
                        伤害_属性类型.物理,
                        伤害_弹药类型.投掷,
                        Data_主属性.攻击_破甲比例,
                        Data_主属性.攻击_防具穿透);

                    if (data.判断_体型 <= 2)
                    {
                        if (!data.抗性_防具_头部保护 || data.抗性_防具_生命值 <= 0)
                        {
                            // Only units with 体型 up to 2 that have no head protection or broken
                            // armour can be stunned. The chance is 50 / 体型 percent: size 1 gives
                            // 50, and size 2 gives 25.
                            if (Random.Range(0f, 100f) <= 50 / data.判断_体型)
                            {
                                输出.输出_状态(data, "晕厥", 4f);
                            }
                        }
                    }
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹) { return false; }
        // Unlike the splash check, this test requires the same row; the 低矮 type is also accepted.
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮)) { return false; }
        if (data.判断_行 != Data_主属性.判断_行) { return false; }

        return true;
    }

    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }
        if (Data_主属性.判断_阵营 == data.判断_阵营 || data == 判断_击中目标) { return false; }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程 || data.无法检测_子弹) { return false; }
        if (!(data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮)) { return false; }
        // Horizontal reach is 2 beyond the unit's scaled collision range: dx 2.5 with range 0.5
        // and size 1 gives 2.0, which still passes.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2) { return false; }
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1) { return false; }

        return true;
    }

    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        if(obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
