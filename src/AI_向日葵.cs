/*
 * Drives a stationary unit that alternates between a timed skill and a melee attack, with all
 * shared state kept on the Data_主属性 component. Each frame, Update runs the health, state,
 * animation and sorting steps in that order, so the 动画_当前动画 chosen by the state step is played in
 * the same frame. Targets come from 更新_目标集判断, which is scheduled by InvokeRepeating and also
 * called on each ATTACK frame event. DragonBones frame events then apply damage, spawn a 物体_阳光
 * instance, reset the timers and return the unit to "stand". 事件响应_伤害 only chooses a hit reaction
 * from the incoming force.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_向日葵 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("技能")]
    public float 技能_间隔上限;
    public float 技能_间隔;
    [Header("物体")]
    public GameObject 物体_阳光;
    [Header("音效")]
    public List<AudioClip> 音效_攻击=new List<AudioClip>();
    public List<AudioClip> 音效_技能=new List<AudioClip>();

    void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器!=null)
        {
            // The first scan is delayed by the manager's shared 检测单位_时间点. Each new unit advances
            // that value by one frame's deltaTime, and it wraps to 0 past 检测单位_时间上限, so units
            // started in successive frames scan at staggered moments rather than all together.
            InvokeRepeating("更新_目标集判断",游戏管理器.检测单位_时间点,游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点+=Time.deltaTime;
            if (游戏管理器.检测单位_时间点>游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点=0;
            }
        }



        // The "redy" entrance plays only for an uninitialised unit outside sandbox mode; otherwise
        // the unit goes straight to "stand".
        if(!Data_主属性.状态_初始化&&Manager_UI管理器.GetManager.沙盒_沙盒模式!=true)
        {
            Data_主属性.动画_当前动画="redy";
        }
        else
        {
            Data_主属性.动画_当前动画="stand";
        }

        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        // Running Update once here fades in the opening animation at once rather than on the next
        // frame.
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
        // The switch to "death" is repeated every frame while health is at or below 0; a DEATH
        // frame event destroys the object.
        if(Data_主属性.抗性_生命值<=0)
        {
            Data_主属性.动画_当前动画="death";
        }
    }
    public void 更新_状态更新()
    {
        float 应用_游戏速度=Manager_游戏管理器.GetManager.游戏属性_游戏速度;


        Data_主属性.移动_当前方向=Data_主属性.移动_前进方向;


        // Both timers grow by deltaTime scaled by the global and attack animation factors and by
        // game speed, and stop once they reach their caps. For example, with factors of 1, a speed
        // of 2 and a cap of 3, the cap is reached after about 1.5 seconds.
        if(Data_主属性.攻击_间隔<Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔+=Time.deltaTime*Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*应用_游戏速度;
        }
        if(技能_间隔<技能_间隔上限)
        {
            技能_间隔+=Time.deltaTime*Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*应用_游戏速度;
        }
        // A held target is dropped as soon as it fails 判断_目标判断, for example when it has died, left
        // range or moved behind the unit.
        if(Data_主属性.判断_当前目标!=null&&判断_目标判断(Data_主属性.判断_当前目标)==false)
        {
            Data_主属性.判断_当前目标=null;
        }


        switch(Data_主属性.动画_当前动画)
        {
            case ("stand"):
            // If the skill and the attack are ready at the same time, the spell is set first and
            // then overwritten by attack, because 当前动画 is no longer "attack" at the second check.
            // The skill timer stays full, so the spell follows on the next return to "stand".
            if(技能_间隔>=技能_间隔上限&&Data_主属性.动画_当前动画!="spell")
            {
                // Clearing 动画_播放动画 forces 更新_动画更新 to fade the clip in again, even if its name
                // matches the one played last.
                Data_主属性.动画_播放动画="";
                Data_主属性.动画_当前动画="spell";
            }
            if(Data_主属性.判断_当前目标!=null&&Data_主属性.攻击_间隔>=Data_主属性.攻击_间隔上限&&Data_主属性.动画_当前动画!="attack")
            {
                Data_主属性.动画_播放动画="";
                Data_主属性.动画_当前动画="attack";
            }
            break;
            case ("attack"):
            if(Data_主属性.状态_无法攻击==true)
            {
                Data_主属性.动画_播放动画="";
                Data_主属性.动画_当前动画="stand";
            }
            break;
            case ("death"):

            break;
        }
    }
    public void 更新_动画更新()
    {
        // The x scale takes the sign of 移动_当前方向, which mirrors the whole unit to face its
        // direction.
        transform.localScale = new Vector3(Data_主属性.移动_当前方向* Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0,Data_主属性.移动_高度);

        // While 状态_晕厥 is positive, the unit shows "yj" unless it is dying or in a hit reaction.
        // When the stun ends, only "yj" is reset to "stand".
        if(Data_主属性.状态_晕厥>0)
        {
            if (Data_主属性.动画_当前动画!="death"&&Data_主属性.动画_当前动画!="hit"&&Data_主属性.动画_当前动画!="bhit")
            {
                Data_主属性.动画_当前动画="yj";
            }
        }
        else
        {
            if (Data_主属性.动画_当前动画=="yj")
            {
                Data_主属性.动画_当前动画="stand";
            }
        }
        
        if (Data_主属性.动画_当前动画!=Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画=Data_主属性.动画_当前动画;
            // The clip name is the state plus a variant index. Integer Random.Range excludes its
            // upper bound, so death and bhit always use variant 0 ("death0"), hit picks from
            // "hit0" to "hit2", and every other state plays its 0 variant, such as "stand0".
            int 应用_变体=0;
            switch(Data_主属性.动画_播放动画)
            {
                case ("death"):
                应用_变体=Random.Range(0,1);
                break;
                case ("bhit"):
                应用_变体=Random.Range(0,1);
                break;
                case ("hit"):
                应用_变体=Random.Range(0,3);
                break;
            }
            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画+应用_变体.ToString(), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
            //播放
        }
        // Playback speed is recomputed every frame with a fresh random factor from 0.8 to 1.2.
        // Attack and spell scale with the attack animation factor, and the other states scale with
        // the movement factor.
        switch(Data_主属性.动画_播放动画)
        {
            case ("stand"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("redy"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("bhit"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("hit"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("yj"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("death"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_移动动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("attack"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
            case ("spell"):
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画*Data_主属性.状态_攻击动画*Manager_游戏管理器.GetManager.游戏属性_游戏速度*UnityEngine.Random.Range(0.8f,1.2f);
            break;
        }
    }
    public void 更新_层更新()
    {
        // The sorting order is the y position times -100, truncated, so lower units draw in front:
        // y = 2.5 gives -250, and y = -1 gives 100.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder=(int)(transform.position.y*-100);
    }
    #endregion


    #region  判断类
    /// <summary>
    /// Does nothing when 判断_行 is 0. Because 判断_目标判断 rejects any candidate that is not strictly
    /// closer than the current target, the scan ends on the nearest valid unit in the row, keeping
    /// the earlier one on ties.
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
    /// <summary>
    /// A unit qualifies when it is alive, of another faction, detectable, of a ground, low-air or
    /// low collision type, in the same row, in front of this unit, and within range by edge
    /// distance.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if(data.抗性_生命值>0)
        {
            if(Data_主属性.判断_阵营!=data.判断_阵营)
            {
                if(data.无法检测_真实==false&&data.无法检测_隐形==false&&data.无法检测_近战==false)
                {
                    if(data.判断_碰撞类型==单位_碰撞类型.地面||data.判断_碰撞类型==单位_碰撞类型.低空||data.判断_碰撞类型==单位_碰撞类型.低矮)
                    {
                        if(Data_主属性.移动_当前方向>0)
                        {
                            if(data.transform.position.x>=transform.position.x)
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if(data.transform.position.x<=transform.position.x)
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        // Edge distance subtracts the target's scaled collision radius. At x 0
                        // facing right, a target at x 3 with radius 0.5 and size 1 gives 2.5,
                        // which passes against an 攻击_范围 of 2.5 at size 1.
                        if(Mathf.Abs(transform.position.x-data.transform.position.x)-data.判断_碰撞范围*data.属性_尺寸<=Data_主属性.攻击_范围*Data_主属性.属性_尺寸&&data.判断_行==Data_主属性.判断_行)
                        {
                            // A unit other than the current target is refused unless its edge
                            // distance is strictly smaller than the current target's.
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
    void 响应_事件响应(string type, EventObject obj)
    {
        switch(obj.name)
        {
            case ("ATTACK"):
            // Restarting the attack timer at a small random offset between -0.1 and 0.1 spreads
            // out later attacks. The rescan just before the hit picks the nearest target at that
            // moment.
            Data_主属性.攻击_间隔=Random.Range(-0.1f,0.1f);
            更新_目标集判断();
            if(Data_主属性.判断_当前目标!=null)
            {
                // One roll from 0.5 to 3 scales both force and knockback. Damage is (攻击_伤害 + 附加) ×
                // 修正, and armour break follows the same form.
                float 应用_倍率=Random.Range(0.5f,3f);
                输出.输出_伤害(Data_主属性.判断_当前目标.gameObject,gameObject,(Data_主属性.攻击_伤害+Data_主属性.状态_附加_攻击伤害)*Data_主属性.状态_修正_攻击伤害 ,Data_主属性.攻击_力度*应用_倍率 , Data_主属性.攻击_击退*应用_倍率, Data_主属性.移动_当前方向 , 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例+Data_主属性.状态_附加_破甲比例)*Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透*Data_主属性.状态_修正_防具穿透);
                if (音效_攻击.Count>0)
                {
                    输出.输出_音效(音效_攻击[Random.Range(0,音效_攻击.Count)]);
                }
            }
            break;
            case ("ATTACK_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand";
            break;
            case ("DEATH"):
            Destroy(gameObject);
            break;
            case ("HIT_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand";
            break;
            case ("REDY_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand";
            break;
            case ("SPELL"):
            技能_间隔=0;
            if (音效_技能.Count>0)
            {
                输出.输出_音效(音效_技能[Random.Range(0,音效_技能.Count)]);
            }
            // The sun spawns 0.8 above the unit, scaled to its size and worth 25. It is launched
            // upward at speed 6 with a random sideways speed from -3 to 3, and it takes this
            // unit's y as its landing height.
            GameObject 应用_阳光=Instantiate(物体_阳光,transform.position+new Vector3(0,0.8f,0),Quaternion.identity);
            Data_阳光 应用_阳光Data=应用_阳光.GetComponent<Data_阳光>();
            应用_阳光Data.属性_阳光值=25;
            应用_阳光Data.速度_Y速度=6;
            应用_阳光Data.速度_X速度=Random.Range(-3f,3f);
            应用_阳光Data.位置_Y落点=transform.position.y;
            应用_阳光.transform.localScale=new Vector3(Data_主属性.属性_尺寸*1,Data_主属性.属性_尺寸*1,Data_主属性.属性_尺寸*1);
            break;
            case ("SPELL_END"):
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="stand";
            break;

        }
    }
    #endregion
    #region  事件类
    /// <summary>
    /// Picks a hit reaction from the force in A[3]. That force is reduced by the armour's force
    /// resistance while armour health remains.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 伤害者  =(GameObject)A[1]; 
        float 伤害        =(float)A[2]; 
        float 力度        =(float)A[3];
        float 击退        =(float)A[4];
        float 方向        =(float)A[5];
        伤害_属性类型 属性 =(伤害_属性类型)A[6];
        伤害_弹药类型 弹药 =(伤害_弹药类型)A[7];
        if(Data_主属性.抗性_防具_生命值>0)
        {
            力度-=Data_主属性.抗性_防具_力度;
        }

        // Force above 抗性_力度 plays "hit" unless the unit is already in "bhit"; force above twice
        // that value plays "bhit". With 抗性_力度 at 10, a force of 15 gives "hit" and 25 gives
        // "bhit", but with an armour resistance of 5 that 25 drops to 20 and gives only "hit".
        if (力度>Data_主属性.抗性_力度)
        {
            if (Data_主属性.动画_当前动画!="bhit")
            {
                Data_主属性.动画_播放动画="";
                Data_主属性.动画_当前动画="hit";     
            }
        }
        
        if(力度>Data_主属性.抗性_力度*2)
        {
            Data_主属性.动画_播放动画="";
            Data_主属性.动画_当前动画="bhit";
        }
    }
    #endregion
    
}
