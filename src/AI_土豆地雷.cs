/*
 * Drives a buried mine unit that arms over time, surfaces, and explodes on contact or when its
 * health runs out, with all shared state kept on Data_主属性. While the mine is underground (状态_出土状态
 * false), the attack timer fills and then "ct" plays; the CT_END frame event marks the unit as
 * surfaced. Once surfaced, it shows "stand_attack" while holding a valid target and switches to
 * "attack" when that target is within half its size; the ATTACK frame event then calls 爆炸. 爆炸
 * damages units across three rows within two radii, spawns 物体_爆炸 and destroys the mine.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_土豆地雷 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("状态")]
    public bool 状态_出土状态=false;
    [Header("物体")]
    public GameObject 物体_爆炸;
    [Header("音效")]
    public List<AudioClip> 音效_攻击=new List<AudioClip>();
    public List<AudioClip> 音效_出土=new List<AudioClip>();


    void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器!=null)
        {
            // The first scan is staggered: the manager's shared start point advances by one frame
            // for each new unit and wraps to 0 past its limit.
            InvokeRepeating("更新_目标集判断",游戏管理器.检测单位_时间点,游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点+=Time.deltaTime;
            if (游戏管理器.检测单位_时间点>游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点=0;
            }
        }



        // Outside sandbox mode, an uninitialised mine plays "redy", and REDY_END then moves it to
        // "stand_redy". Otherwise it starts directly in "stand_redy".
        if(!Data_主属性.状态_初始化&&Manager_UI管理器.GetManager.沙盒_沙盒模式!=true)
        {
            Data_主属性.动画_当前动画="redy";
        }
        else
        {
            Data_主属性.动画_当前动画="stand_redy";
        }

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Update();



        Data_主属性.状态_初始化=true;
    }
    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    #region  更新类
    public void 更新_生命值更新()
    {
        // Once health reaches 0, the mine explodes at once instead of playing a death animation.
        if(Data_主属性.抗性_生命值<=0)
        {
            爆炸();
        }
    }
    public void 更新_状态更新()
    {
        float 应用_游戏速度=Manager_游戏管理器.GetManager.游戏属性_游戏速度;


        Data_主属性.移动_当前方向=Data_主属性.移动_前进方向;

        if (!状态_出土状态)
        {
            // Underground, the attack timer serves as the arming time, scaled by the animation
            // factors and game speed. At the cap, "ct" is assigned every frame, but it fades in
            // only once because the name stays the same.
            if(Data_主属性.攻击_间隔<Data_主属性.攻击_间隔上限)
            {
                Data_主属性.攻击_间隔+=Time.deltaTime*Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*应用_游戏速度;
            }
            if(Data_主属性.攻击_间隔>=Data_主属性.攻击_间隔上限)
            {
                Data_主属性.动画_当前动画="ct";
            }
        }


        // A target that fails 判断_目标判断 is cleared. A surfaced mine then shows "stand_attack" with a
        // target or "stand" without one, and never interrupts "attack".
        if(Data_主属性.判断_当前目标!=null)
        {
            if(判断_目标判断(Data_主属性.判断_当前目标)==false)
            {
                Data_主属性.判断_当前目标=null;
            }
            else if(状态_出土状态)
            {
                if(Data_主属性.动画_当前动画!="attack")
                {
                    Data_主属性.动画_当前动画="stand_attack";
                }
            }
        }
        else if(状态_出土状态)
        {
            if(Data_主属性.动画_当前动画!="attack")
            {
                Data_主属性.动画_当前动画="stand";
            }
        }


        switch(Data_主属性.动画_当前动画)
        {
            case ("stand_attack"):

            // The contact test uses the 2D distance minus the target's scaled collision radius. At
            // size 1, a target 0.8 away with radius 0.4 gives 0.4, which is below 0.5, so "attack"
            // starts.
            if(Data_主属性.判断_当前目标!=null&&Vector2.Distance(transform.position,Data_主属性.判断_当前目标.transform.position)-Data_主属性.判断_当前目标.判断_碰撞范围*Data_主属性.判断_当前目标.属性_尺寸<0.5f*Data_主属性.属性_尺寸&&(bool)Data_主属性.判断_当前目标&&Data_主属性.动画_当前动画!="attack")
            {
                Data_主属性.动画_播放动画="";
                Data_主属性.动画_当前动画="attack";
            }
            
            break;
            case ("stand"):


            break;
            case ("attack"):

            break;
            case ("death"):

            break;
        }
    }
    public void 更新_动画更新()
    {
        transform.localScale = new Vector3(Data_主属性.移动_当前方向* Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.移动_高度);

        // A new state name fades in as the name plus "0". Integer Random.Range(0,1) only yields 0,
        // so death also plays "death0".
        if (Data_主属性.动画_当前动画!=Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画=Data_主属性.动画_当前动画;
            int 应用_变体=0;
            switch(Data_主属性.动画_播放动画)
            {
                case ("death"):
                应用_变体=Random.Range(0,1);
                break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画+应用_变体.ToString(), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
            //播放
        }
        // Attack uses the attack animation factor and all other states use the movement factor.
        // Each state gets a fresh random factor from 0.8 to 1.2 every frame.
        switch(Data_主属性.动画_播放动画)
        {
            case ("stand"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("redy"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("attack"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("stand_redy"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("stand_attack"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("ct"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
        }
    }
    public void 更新_层更新()
    {
        // Lower units draw in front: y = 1.5 gives a sorting order of -150.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder=(int)(transform.position.y*-100);
    }
    #endregion

    #region 判断类
    /// <summary>
    /// Skipped when 判断_行 is 0. It keeps the nearest qualifying unit in the row, because only closer
    /// candidates replace the current target.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.判断_行!=0)
        {
            List<Data_单位主属性> 应用_单位集=Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 应用_单位集.Count; i++)
            {
                if (应用_单位集[i]!=null)
                {
                    if (判断_目标判断(应用_单位集[i]))
                    {
                        Data_主属性.判断_当前目标=应用_单位集[i];
                    }
                }
            }
        }
    }
    bool 判断_目标判断(Data_单位主属性 data)
    {
        // Unlike the other checks, this one counts a unit as alive only above its own 抗性_生命值_尸体
        // threshold rather than above 0.
        if(data.抗性_生命值>data.抗性_生命值_尸体)
        {
            if(Data_主属性.判断_阵营!=data.判断_阵营)
            {
                if(data.无法检测_真实==false&&data.无法检测_隐形==false&&data.无法检测_近战==false)
                {
                    if(data.判断_碰撞类型==单位_碰撞类型.地面||data.判断_碰撞类型==单位_碰撞类型.低空||data.判断_碰撞类型==单位_碰撞类型.低矮)
                    {
                        // The facing test allows 1 unit of slack behind the mine: facing right at
                        // x 5, a target at 4.2 passes and one at 3.9 fails.
                        if(Data_主属性.移动_当前方向>0)
                        {
                            if(data.transform.position.x>=transform.position.x-1f)
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if(data.transform.position.x<=transform.position.x+1f)
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        if(Mathf.Abs(transform.position.x-data.transform.position.x)-data.判断_碰撞范围*data.属性_尺寸<=Data_主属性.攻击_范围*Data_主属性.属性_尺寸&&data.判断_行==Data_主属性.判断_行)
                        {
                            if(Data_主属性.判断_当前目标!=null&&data!=Data_主属性.判断_当前目标&&Mathf.Abs(transform.position.x-data.transform.position.x)-data.判断_碰撞范围*data.属性_尺寸>=Mathf.Abs(transform.position.x-Data_主属性.判断_当前目标.transform.position.x)-Data_主属性.判断_当前目标.判断_碰撞范围*Data_主属性.判断_当前目标.属性_尺寸)
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Inner blast zone: there is no facing test, only the same row counts, and the edge distance
    /// must be within 1.5 times the mine's size.
    /// </summary>
    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        if(data.抗性_生命值>0)
        {
            if(Data_主属性.判断_阵营!=data.判断_阵营)
            {
                if(data.无法检测_真实==false&&data.无法检测_隐形==false&&data.无法检测_近战==false)
                {
                    if(data.判断_碰撞类型==单位_碰撞类型.地面||data.判断_碰撞类型==单位_碰撞类型.低空||data.判断_碰撞类型==单位_碰撞类型.低矮)
                    {
                        if(Mathf.Abs(transform.position.x-data.transform.position.x)-data.判断_碰撞范围*data.属性_尺寸<=1.5f*Data_主属性.属性_尺寸&&data.判断_行==Data_主属性.判断_行)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
     /// <summary>
     /// Outer blast zone: the edge distance must be within 2 times the size and the row difference
     /// at most 1, so this zone includes every unit of the inner zone.
     /// </summary>
     bool 判断_目标判断_大范围(Data_单位主属性 data)
    {
        if(data.抗性_生命值>0)
        {
            if(Data_主属性.判断_阵营!=data.判断_阵营)
            {
                if(data.无法检测_真实==false&&data.无法检测_隐形==false&&data.无法检测_近战==false)
                {
                    if(data.判断_碰撞类型==单位_碰撞类型.地面||data.判断_碰撞类型==单位_碰撞类型.低空||data.判断_碰撞类型==单位_碰撞类型.低矮)
                    {
                        if(Mathf.Abs(transform.position.x-data.transform.position.x)-data.判断_碰撞范围*data.属性_尺寸<=2f*Data_主属性.属性_尺寸&&Mathf.Abs(data.判断_行-Data_主属性.判断_行)<=1)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion 
    #region  功能类
    void 爆炸()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        更新_目标集判断();
        if (音效_攻击.Count>0)
        {
            输出.输出_音效(音效_攻击[Random.Range(0,音效_攻击.Count)]);
        }
        // Units are gathered from the mine's row and the rows above and below it; any row whose
        // set is null is skipped.
        List<Data_单位主属性> 应用_单位集=new List<Data_单位主属性>();
        if(游戏管理器.单位集_获取(Data_主属性.判断_行)!=null)
        {应用_单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));}
        if(游戏管理器.单位集_获取(Data_主属性.判断_行+1)!=null)
        {应用_单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行+1));}
        if(游戏管理器.单位集_获取(Data_主属性.判断_行-1)!=null)
        {应用_单位集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行-1));}
        for(int i=0;i<应用_单位集.Count;i++)
        {
            if(应用_单位集[i]!=null)
            {
                // A unit in the inner zone gets two hits: the full blast with armour break and
                // penetration, then the outer 15% hit. With damage 100 and no bonus or modifier
                // change, that is 100 plus 15, each with its own force roll.
                if(判断_目标判断_范围(应用_单位集[i]))
                {
                    float 应用_倍率=Random.Range(0.5f,3f);
                    输出.输出_伤害(应用_单位集[i].gameObject,gameObject,(Data_主属性.攻击_伤害+Data_主属性.状态_附加_攻击伤害)*Data_主属性.状态_修正_攻击伤害 ,Data_主属性.攻击_力度*应用_倍率 , Data_主属性.攻击_击退*应用_倍率, Data_主属性.移动_当前方向 , 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例+Data_主属性.状态_附加_破甲比例)*Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透*Data_主属性.状态_修正_防具穿透);
                }
                if(判断_目标判断_大范围(应用_单位集[i]))
                {
                    float 应用_倍率=Random.Range(0.5f,3f);
                    // The outer hit passes 0 for armour break and penetration, and 输出.输出_状态 is
                    // called with "晕厥" and 4 for every unit in the outer zone.
                    输出.输出_伤害(应用_单位集[i].gameObject,gameObject,(Data_主属性.攻击_伤害+Data_主属性.状态_附加_攻击伤害)*Data_主属性.状态_修正_攻击伤害*0.15f ,Data_主属性.攻击_力度*应用_倍率 , Data_主属性.攻击_击退*应用_倍率, Data_主属性.移动_当前方向 , 伤害_属性类型.物理, 伤害_弹药类型.爆炸, 0, 0);
                    输出.输出_状态(应用_单位集[i],"晕厥", 4f);
                }
            }
        }
        // The explosion object is spawned at the mine's position before the mine destroys itself.
        GameObject 应用_爆炸=Instantiate(物体_爆炸,transform.position,Quaternion.identity);
        Destroy(gameObject);
    }
    #endregion 
    #region  事件响应
    void 响应_事件响应(string type, EventObject obj)
    {
        switch(obj.name)
        {
            case ("REDY_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand_redy";
            break;
            // CT_END ends the surfacing clip: the mine becomes surfaced and starts in "stand".
            case ("CT_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand";
            状态_出土状态=true;
            break;
            case ("ATTACK"):
            爆炸();
            break;

        }
    }
    #endregion 
}
