/*
 * Wave-based enemy spawner run entirely from Update. The 1-based wave index 波数 selects one entry
 * from the ten parallel count lists 数量N and interval lists 刷怪时间_敌人N. When the gap timer 波数_时间 runs
 * out, the next wave starts, loads per-type countdowns and sets 状态_刷怪状态. While spawning, each type
 * whose countdown has expired is spawned at a point drawn without replacement from 位置_刷怪点, which
 * refills from 位置_刷怪点配置 when empty. Once every count is used up, the flag clears and the next gap
 * is loaded. All timers scale with the game manager's speed factor.
 */
using System.Collections.Generic;
using UnityEngine;

//脚本:战场刷怪组件

public class Data_刷怪器 : MonoBehaviour
{
    //—————————— 物体配置 ——————————
    [Header("物体")]
    public GameObject 物体_敌人1;
    public GameObject 物体_敌人2;
    public GameObject 物体_敌人3;
    public GameObject 物体_敌人4;
    public GameObject 物体_敌人5;
    public GameObject 物体_敌人6;
    public GameObject 物体_敌人7;
    public GameObject 物体_敌人8;
    public GameObject 物体_敌人9;
    public GameObject 物体_敌人10;

    /// <summary>
    /// Per-type countdowns for the current wave. Each is loaded from 刷怪时间_敌人N when a wave starts
    /// and reloaded after each spawn of that type.
    /// </summary>
    private float 刷怪时间1;
    private float 刷怪时间2;
    private float 刷怪时间3;
    private float 刷怪时间4;
    private float 刷怪时间5;
    private float 刷怪时间6;
    private float 刷怪时间7;
    private float 刷怪时间8;
    private float 刷怪时间9;
    private float 刷怪时间10;

    //—————————— 位置配置 ——————————
    [Header("位置")]
    public List<Transform> 位置_刷怪点配置 = new List<Transform>();
    /// <summary>
    /// Working pool of spawn points. Used entries are removed, so consecutive spawns pick different
    /// points until the pool empties and is refilled.
    /// </summary>
    public List<Transform> 位置_刷怪点 = new List<Transform>();

    //—————————— 波数控制 ——————————
    [Header("波数")]
    public int 波数;//0为开始游戏前的倒计时
    public int 波数_上限;//波数_上限为0时不刷怪，波数默认不累加

    //—————————— 数量配置 ——————————
    [Header("数量")]
    public List<int> 数量1 = new List<int>();//数量1要等于波数的数量并参与下面的判断
    public List<int> 数量2 = new List<int>();//判断对应进去物体则检测列表，不对应物体则不需要且不检测
    public List<int> 数量3 = new List<int>();
    public List<int> 数量4 = new List<int>();
    public List<int> 数量5 = new List<int>();
    public List<int> 数量6 = new List<int>();
    public List<int> 数量7 = new List<int>();
    public List<int> 数量8 = new List<int>();
    public List<int> 数量9 = new List<int>();
    public List<int> 数量10 = new List<int>();

    //—————————— 刷怪时间 ——————————
    [Header("刷怪时间")]
    public List<float> 刷怪时间_敌人1 = new List<float>();
    public List<float> 刷怪时间_敌人2 = new List<float>();
    public List<float> 刷怪时间_敌人3 = new List<float>();
    public List<float> 刷怪时间_敌人4 = new List<float>();
    public List<float> 刷怪时间_敌人5 = new List<float>();
    public List<float> 刷怪时间_敌人6 = new List<float>();
    public List<float> 刷怪时间_敌人7 = new List<float>();
    public List<float> 刷怪时间_敌人8 = new List<float>();
    public List<float> 刷怪时间_敌人9 = new List<float>();
    public List<float> 刷怪时间_敌人10 = new List<float>();

    //—————————— 状态控制 ——————————
    [Header("状态")]
    public bool 状态_刷怪状态;//本波是否正在刷怪
    public float 状态_初始刷怪时间;

    //—————————— 时间点控制 ——————————
    [Header("时间点")]
    public List<bool> 时间点_一大波攻势 = new List<bool>();
    public List<bool> 时间点_最后一波 = new List<bool>();

    //—————————— 波数时间 ——————————
    public float 波数_时间 = 40;
    /// <summary>
    /// Indexed by the wave just finished to set the gap before the next one, so it needs at least
    /// 波数_上限 - 1 entries.
    /// </summary>
    public List<float> 波数_每波时间 = new List<float>();

    //—————————— 生命周期 ——————————
    void Start()
    {
        // Fills the working pool before any wave so the pool is usable from the first frame.
        事件_重置刷怪点();//Start里面初始化下刷怪点
    }

    void Update()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // With no configured spawn points there is nowhere to spawn, and the else branch destroys
        // the spawner.
        if (位置_刷怪点配置.Count > 0)
        {
            //刷怪点存在：波数上限>0&&波数<=波数上限:刷怪器激活
            if (波数_上限 > 0 && 波数 <= 波数_上限)
            {
                //波数=0时，用来计算开始的波数时间。
                if (状态_刷怪状态 == false)//只有本波刷怪完成状态下，波数时间才会减少
                {
                    // The gap timer only runs while idle, so the time spent spawning a wave is not
                    // taken out of the following gap.
                    波数_时间 -= Time.deltaTime * 游戏速度;
                }

                //—————————— 第一波情况 ——————————
                //波数=0时不进入这个if判断
                if (波数 > 0)
                {
                    //本波刷怪完了且存活敌人不超过（波数/10）只，直接缩短到1秒进下一波
                    if (判断_刷怪状态判断() == false && 判断_敌人存活判断() == false)
                    {
                        // The survivor threshold is 波数 / 10 with integer division: waves 1–9 need
                        // no survivors, and wave 12 tolerates one. The wait is only ever
                        // shortened; a timer already under one second is left alone.
                        if (波数_时间 > 1f)
                        {
                            波数_时间 = 1f;
                        }
                    }
                }

                //波数时间结束->进入下一波更新数值状态
                if (波数_时间 <= 0)
                {
                    // A new wave can only begin from idle. Once the flag is set, the gap timer
                    // stays at or below zero because it is frozen, so each following frame enters
                    // the spawning branch below.
                    if (状态_刷怪状态 == false)
                    {
                        if (波数 < 波数_上限)//波数=波数上限的场合波数时间为0不再累加
                        {
                            波数 += 1;

                            if (波数 > 波数_上限)
                            {
                                return;
                            }
                            else
                            {
                                //新的一波位置表
                                位置_刷怪点 = new List<Transform>();
                                事件_重置刷怪点();

                                // An empty interval list leaves that type's countdown at its
                                // previous value. A non-empty one must have an entry for this
                                // wave.
                                if (刷怪时间_敌人1.Count > 0)
                                {
                                    // Because the countdown starts at the full interval, the first
                                    // spawn of a type comes one interval after the wave starts.
                                    // With an interval of 2 s, spawns come at 2 s, 4 s and so on.
                                    刷怪时间1 = 刷怪时间_敌人1[波数 - 1];
                                }
                                if (刷怪时间_敌人2.Count > 0)
                                {
                                    刷怪时间2 = 刷怪时间_敌人2[波数 - 1];
                                }
                                if (刷怪时间_敌人3.Count > 0)
                                {
                                    刷怪时间3 = 刷怪时间_敌人3[波数 - 1];
                                }
                                if (刷怪时间_敌人4.Count > 0)
                                {
                                    刷怪时间4 = 刷怪时间_敌人4[波数 - 1];
                                }
                                if (刷怪时间_敌人5.Count > 0)
                                {
                                    刷怪时间5 = 刷怪时间_敌人5[波数 - 1];
                                }
                                if (刷怪时间_敌人6.Count > 0)
                                {
                                    刷怪时间6 = 刷怪时间_敌人6[波数 - 1];
                                }
                                if (刷怪时间_敌人7.Count > 0)
                                {
                                    刷怪时间7 = 刷怪时间_敌人7[波数 - 1];
                                }
                                if (刷怪时间_敌人8.Count > 0)
                                {
                                    刷怪时间8 = 刷怪时间_敌人8[波数 - 1];
                                }
                                if (刷怪时间_敌人9.Count > 0)
                                {
                                    刷怪时间9 = 刷怪时间_敌人9[波数 - 1];
                                }
                                if (刷怪时间_敌人10.Count > 0)
                                {
                                    刷怪时间10 = 刷怪时间_敌人10[波数 - 1];
                                }

                                // Setting the flag freezes the gap timer and routes the following
                                // frames to spawning.
                                状态_刷怪状态 = true;
                            }
                        }
                    }
                    else
                    {
                        // Spawning continues until every non-empty count list reaches zero for
                        // this wave.
                        if (判断_刷怪状态判断())
                        {
                            //用这本波设置的刷怪时间减少
                            if (刷怪时间1 > 0) 刷怪时间1 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间2 > 0) 刷怪时间2 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间3 > 0) 刷怪时间3 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间4 > 0) 刷怪时间4 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间5 > 0) 刷怪时间5 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间6 > 0) 刷怪时间6 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间7 > 0) 刷怪时间7 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间8 > 0) 刷怪时间8 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间9 > 0) 刷怪时间9 -= Time.deltaTime * 游戏速度;
                            if (刷怪时间10 > 0) 刷怪时间10 -= Time.deltaTime * 游戏速度;

                            更新_刷怪();
                        }
                        else
                        {
                            // All counts are exhausted, so the spawner returns to idle. After the
                            // final wave no gap is loaded, the timer stays at or below zero, and
                            // the spawner stays idle.
                            状态_刷怪状态 = false;

                            if (波数 < 波数_上限)//波数=波数上限的场合波数时间为0不再累加
                            {
                                波数_时间 = 波数_每波时间[波数 - 1];
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// True while any non-empty count list still has enemies left for the current wave. It needs 波数
    /// ≥ 1 because it indexes 波数 - 1, which is why Update calls it only from a started wave.
    /// </summary>
    private bool 判断_刷怪状态判断()
    {
        if (数量1.Count > 0 && 数量1[波数 - 1] > 0) return true;
        if (数量2.Count > 0 && 数量2[波数 - 1] > 0) return true;
        if (数量3.Count > 0 && 数量3[波数 - 1] > 0) return true;
        if (数量4.Count > 0 && 数量4[波数 - 1] > 0) return true;
        if (数量5.Count > 0 && 数量5[波数 - 1] > 0) return true;
        if (数量6.Count > 0 && 数量6[波数 - 1] > 0) return true;
        if (数量7.Count > 0 && 数量7[波数 - 1] > 0) return true;
        if (数量8.Count > 0 && 数量8[波数 - 1] > 0) return true;
        if (数量9.Count > 0 && 数量9[波数 - 1] > 0) return true;
        if (数量10.Count > 0 && 数量10[波数 - 1] > 0) return true;

        return false;
    }

    /// <summary>
    /// Spawns at most one enemy of each type per call. For each assigned prefab with a positive
    /// count and an expired countdown, it picks a random point from the pool and adds an x offset
    /// of 0 or 1 (the integer Random.Range excludes its maximum) and a y offset of -0.3. It then
    /// decrements the count, takes the point out of the pool and restarts that type's countdown.
    /// </summary>
    private void 更新_刷怪()
    {
        if (物体_敌人1 != null)
        {
            if (数量1[波数 - 1] > 0 && 刷怪时间1 <= 0)
            {
                //随机位置
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                // The assigned prefab's count list is indexed without an emptiness check, so that
                // list must cover the current wave.
                Instantiate(物体_敌人1, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量1[波数 - 1] -= 1;

                // With three configured points, spawns one to three use distinct points and the
                // fourth draws from a refilled full pool. Removal happens before the refill so the
                // pool is never left empty for the next type in this same call.
                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                // The reload makes the spacing between same-type spawns equal to that wave's
                // interval.
                刷怪时间1 = 刷怪时间_敌人1[波数 - 1];
            }
        }
        if (物体_敌人2 != null)
        {
            if (数量2[波数 - 1] > 0 && 刷怪时间2 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人2, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量2[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间2 = 刷怪时间_敌人2[波数 - 1];
            }
        }
        if (物体_敌人3 != null)
        {
            if (数量3[波数 - 1] > 0 && 刷怪时间3 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人3, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量3[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间3 = 刷怪时间_敌人3[波数 - 1];
            }
        }
        if (物体_敌人4 != null)
        {
            if (数量4[波数 - 1] > 0 && 刷怪时间4 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人4, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量4[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间4 = 刷怪时间_敌人4[波数 - 1];
            }
        }
        if (物体_敌人5 != null)
        {
            if (数量5[波数 - 1] > 0 && 刷怪时间5 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人5, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量5[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间5 = 刷怪时间_敌人5[波数 - 1];
            }
        }
        if (物体_敌人6 != null)
        {
            if (数量6[波数 - 1] > 0 && 刷怪时间6 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人6, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量6[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间6 = 刷怪时间_敌人6[波数 - 1];
            }
        }
        if (物体_敌人7 != null)
        {
            if (数量7[波数 - 1] > 0 && 刷怪时间7 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人7, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量7[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间7 = 刷怪时间_敌人7[波数 - 1];
            }
        }
        if (物体_敌人8 != null)
        {
            if (数量8[波数 - 1] > 0 && 刷怪时间8 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人8, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量8[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间8 = 刷怪时间_敌人8[波数 - 1];
            }
        }
        if (物体_敌人9 != null)
        {
            if (数量9[波数 - 1] > 0 && 刷怪时间9 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人9, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量9[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间9 = 刷怪时间_敌人9[波数 - 1];
            }
        }
        if (物体_敌人10 != null)
        {
            if (数量10[波数 - 1] > 0 && 刷怪时间10 <= 0)
            {
                Transform 刷怪点 = 位置_刷怪点[Random.Range(0, 位置_刷怪点.Count)];
                Instantiate(物体_敌人10, 刷怪点.position + new Vector3(Random.Range(0, 2), -0.3f, 0), Quaternion.identity);
                数量10[波数 - 1] -= 1;

                位置_刷怪点.Remove(刷怪点);
                事件_重置刷怪点();

                刷怪时间10 = 刷怪时间_敌人10[波数 - 1];
            }
        }
    }

    /// <summary>
    /// Refills only when empty, so a partly used pool keeps its exclusions. The same configured
    /// point can be picked again right after a refill.
    /// </summary>
    private void 事件_重置刷怪点()//刷怪点删除过的数组重新增加
    {
        if (位置_刷怪点.Count <= 0)
        {
            位置_刷怪点.AddRange(位置_刷怪点配置);
        }
    }

    private bool 判断_敌人存活判断()//如果【刷怪完了】，但敌人数量存活小于X只，则认定进入下一波
    {
        int 存活的敌军数量 = 0;
        //存活数量大于（波数/10）时，认为本波敌人仍存活
        int 存活的敌军数量_判断值 = 0;

        // With integer division, wave 25 gives 2, so a third qualifying enemy keeps the wave
        // counted as alive.
        存活的敌军数量_判断值 = 波数 / 10;

        // Counts non-null units whose 判断_阵营 is 2 and whose 状态_无法攻击 is false. It returns as soon as
        // the count exceeds the threshold.
        List<Data_单位主属性> 游戏单位集 = Manager_游戏管理器.GetManager.Obj总单位集;

        for (int i = 0; i < 游戏单位集.Count; i++)
        {
            if (游戏单位集[i] != null && 游戏单位集[i].判断_阵营 == 2 && 游戏单位集[i].状态_无法攻击 == false)
            {
                存活的敌军数量 += 1;

                if (存活的敌军数量 > 存活的敌军数量_判断值)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True if any non-null unit has 判断_阵营 2, whether or not it can attack.
    /// </summary>
    private bool 判断_敌人存活判断_胜利()//用来胜利的，只要总单位里带敌人就认为胜利未结束
    {
        List<Data_单位主属性> 游戏单位集 = Manager_游戏管理器.GetManager.Obj总单位集;

        for (int i = 0; i < 游戏单位集.Count; i++)
        {
            if (游戏单位集[i] != null && 游戏单位集[i].判断_阵营 == 2)
            {
                return true;
            }
        }

        return false;
    }

}
