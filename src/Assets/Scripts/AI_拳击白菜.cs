/*
 * Drives a melee unit that punches the nearest valid enemy in its row and takes a buff from how
 * many enemies are in reach. A repeating scan fills 判断_当前目标 and 状态_Buff_拳击白菜. Each frame Update
 * advances the attack cooldown, starts an attack facing the target once it is full, and plays
 * animations through the shared Data_单位主属性 fields, fading in only when the requested name differs
 * from the playing one. The armature's ATTACK frame event deals the damage and finishes a target
 * left at its corpse threshold with an uppercut; the *_END events return to stand.
 */
using UnityEngine;
using System.Collections.Generic;
public class AI_拳击白菜 : MonoBehaviour
{
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();          // 音效
    public List<AudioClip> 音效_上勾拳 = new List<AudioClip>();          // 音效
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    #region 自带方法
    void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if(游戏管理器 != null){
            // The first scan waits for the manager's shared 检测单位_时间点, which each new unit then
            // advances by one frame time and wraps to 0 past 检测单位_时间上限, so units spawned together
            // scan on staggered frames.
            InvokeRepeating("更新_目标集判断",游戏管理器.检测单位_时间点,游戏管理器.检测单位_时间间隔);//更新_目标集判断
            游戏管理器.检测单位_时间点+=Time.deltaTime;
            if(游戏管理器.检测单位_时间点>游戏管理器.检测单位_时间上限){
              游戏管理器.检测单位_时间点=0;
            }
        }
        if(Data_主属性.状态_初始化==false && !Manager_UI管理器.GetManager.沙盒_沙盒模式){
          Data_主属性.动画_当前动画 = "redy";
        }else{
          Data_主属性.动画_当前动画 = "stand";
        }
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, delegate(string type, DragonBones.EventObject obj){响应_事件响应(type,obj);});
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
    #endregion

    #region 更新_生命值更新
    public void 更新_生命值更新(){
        if(Data_主属性.抗性_生命值<=0f){
          Data_主属性.动画_当前动画 = "death";
        }
    }
    #endregion

    #region 更新_状态更新
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // During attack and spell the facing turned toward the target is kept; otherwise the unit
        // faces its forward direction.
        if(Data_主属性.动画_当前动画 != "attack" && Data_主属性.动画_当前动画 != "spell"){
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        // 攻击和一般动作
        if(Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限){
            // The cooldown fills with global and attack animation speed and game speed. Example:
            // limit 1.5 with all factors 1 fills after 1.5 seconds, at game speed 2 after 0.75.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度;
        }
        // 锁定目标丢失
        if(Data_主属性.判断_当前目标!=null && 判断_目标判断(Data_主属性.判断_当前目标)==false){
            Data_主属性.判断_当前目标 = null;
        }
        switch(Data_主属性.动画_当前动画)
        {
        case "stand":
            if(Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
            {
              Data_主属性.动画_播放动画="";
              Data_主属性.动画_当前动画="attack";
              // Facing comes from the target's x when the attack starts; a target at the same x
              // gives -1.
              if(Data_主属性.判断_当前目标.transform.position.x > transform.position.x){
                Data_主属性.transform.localScale = new Vector3(1*Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
                Data_主属性.移动_当前方向 = 1;
              }
              else{
                Data_主属性.transform.localScale = new Vector3(-1*Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
                Data_主属性.移动_当前方向 = -1;
              }
            }
            break;
        case "attack":
            // Checked every frame, so an attack can be cut back to stand before its ATTACK event
            // fires.
            if(Data_主属性.状态_无法攻击)
            {
              Data_主属性.动画_播放动画="";
              Data_主属性.动画_当前动画="stand";
            }
            break;
        }
    }
    #endregion

    #region 更新_动画更新
    public void 更新_动画更新()
    {
        // Here stun is mapped to yj inside the animation step, just before the change check, so
        // the switch plays in the same frame.
        if(Data_主属性.动画_当前动画 != "attack" && Data_主属性.动画_当前动画 != "spell"){
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
            Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向*Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
        }
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f,Data_主属性.移动_高度);
        if(Data_主属性.状态_晕厥>0f){
            if(Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit"){
                Data_主属性.动画_当前动画 = "yj";
            }
        }else{
            if(Data_主属性.动画_当前动画 == "yj"){
                Data_主属性.动画_当前动画 = "stand";
            }
        }
        if(Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
          Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
          int 随机数 = 0;
          switch(Data_主属性.动画_播放动画)
          {
            case "death":
              随机数 = Random.Range(0,1);
              break;
          }
          Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画+(随机数).ToString(),-1f,-1,0,null,DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }
        switch(Data_主属性.动画_播放动画)
        {
          case "stand":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "redy":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "bhit":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "hit":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "yj":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "death":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f,1.2f);
            break;
          case "attack":
            // Attack and spell scale by the attack animation factor with a narrower 0.95 to 1.05
            // jitter.
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.95f,1.05f);
            break;
          case "spell":
            Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.95f,1.05f);
            break;
        }
    }
    #endregion

    #region 更新_层更新
    public void 更新_层更新()
    {
      Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder=(int)(transform.position.y*-100);
    }
    #endregion

    #region 更新_目标集判断
    public void 更新_目标集判断()
    {
        if(Data_主属性.判断_行!=0){
            // Row 0 skips the scan, leaving target and buff unchanged.
            List<Data_单位主属性> 目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            int 范围内 = 0;
            for(int i = 0; i < 目标集.Count; i ++){
                if(目标集[i]!=null){
                    // 单位集内有该对象则行动判断
                    if(判断_目标判断(目标集[i])){
                        Data_主属性.判断_当前目标 = 目标集[i];
                    }
                    if(判断_目标判断_范围内(目标集[i]) && 范围内 < 6)
                    {
                      范围内 ++;
                    }
                }
            }
            // The count is capped at 6 and then reduced by one, so the buff ranges 0 to 5: one
            // enemy gives 0, three give 2, eight give 5.
            if(范围内 > 0)
            {
              范围内 --;
            }
            Data_主属性.状态_Buff_拳击白菜 = 范围内;
        }
    }
    #endregion

    #region 子函数区
    /// <summary>
    /// Edge distance is the x gap minus the target's collision radius times its size. Example: gap
    /// 3, radius 0.5, size 1 gives 2.5, which fails against attack range 2 at size 1. A unit counts
    /// as dead here at or below its own corpse threshold.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
      /* 检查目标属性  生命值 判断_碰撞类型 无法检测类型*/
      if(data.抗性_生命值 <= data.抗性_生命值_尸体)
      {
        return false;
      }
      if(Data_主属性.判断_阵营 == data.判断_阵营){
        return false;
      }
      else if(data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_近战 == true){
        return false;
      }
      else if(data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 ){
        return false;
      }
      else if(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围*data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
      {
        return false;
      }
      else if(data.判断_行 != Data_主属性.判断_行 ){
        return false;
      }
      else if(Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标){
        /* 与目标集内的单位匹配 */
        if(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围*data.属性_尺寸  >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围*Data_主属性.判断_当前目标.属性_尺寸 )
        {
          return false;
        }
      }
      return true;
    }
    /// <summary>
    /// Uses the same filters as 判断_目标判断 without the nearest-target comparison, and requires health
    /// above 0 rather than above the corpse threshold, so it counts every enemy in reach.
    /// </summary>
    private bool 判断_目标判断_范围内(Data_单位主属性 data)
    {
      /* 检查目标属性  生命值 判断_碰撞类型 无法检测类型*/
      if(data.抗性_生命值 <= 0)
      {
        return false;
      }
      if(Data_主属性.判断_阵营 == data.判断_阵营){
        return false;
      }
      else if(data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_近战 == true){
        return false;
      }
      else if(data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 ){
        return false;
      }
      else if(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围*data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
      {
        return false;
      }
      else if(data.判断_行 != Data_主属性.判断_行 ){
        return false;
      }
      return true;
    }
    #endregion

    #region 响应_事件响应
    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch(obj.name)
        {
        case "DEATH":
            Destroy(gameObject);
            break;
        case "REDY_END":
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
            break;
        case "HIT_END":
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
            break;
        case "ATTACK_END":
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
            break;
        case "SPELL_END":
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
            break;
        case "ATTACK":
            // Resetting the cooldown and rescanning at impact makes the blow land on whoever is
            // nearest now, not on the target chosen when the swing began.
            Data_主属性.攻击_间隔 = 0;
            更新_目标集判断();
            if(Data_主属性.判断_当前目标!=null){
                float 击退倍率 = 1.0f;
                // Targets within 2 units on x get triple knockback; one random factor from 0.75 to
                // 1.25 scales force and knockback but not damage.
                if(Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) < 2.0f){ 击退倍率 = 3.0f; }
                float 随机比例 = Random.Range(0.75f,1.25f);
                输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害)*Data_主属性.状态_修正_攻击伤害,Data_主属性.攻击_力度*随机比例, Data_主属性.攻击_击退*随机比例*击退倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战,(Data_主属性.攻击_破甲比例+Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例,Data_主属性.攻击_防具穿透*Data_主属性.状态_修正_防具穿透);
                // If the target's health now sits at or below its corpse threshold, a zero-damage
                // follow-up knocks it back by ten times its own knockback resistance, its health
                // is set to 0, and the uppercut animation and sound play.
                if(Data_主属性.判断_当前目标.抗性_生命值<=Data_主属性.判断_当前目标.抗性_生命值_尸体)
                {
                    输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, 0, Data_主属性.攻击_力度*随机比例, Data_主属性.判断_当前目标.抗性_击退*10, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战,(Data_主属性.攻击_破甲比例+Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例,Data_主属性.攻击_防具穿透*Data_主属性.状态_修正_防具穿透);
                    Data_主属性.判断_当前目标.抗性_生命值 = 0;
                    // 动画_播放动画 still holds attack, so the next animation step fades spell in.
                    Data_主属性.动画_当前动画 = "spell";
                    if(音效_上勾拳.Count > 0){
                      输出.输出_音效(音效_上勾拳[Random.Range(0,音效_上勾拳.Count)]);
                    }
                }else{
                    if(音效_攻击.Count > 0){
                      输出.输出_音效(音效_攻击[Random.Range(0,音效_攻击.Count)]);
                    }
                }
            }
            break;
        }
    }
    #endregion
    #region 组件_事件系统
    public void 事件响应_伤害(object[] A)
    {
        GameObject 攻击者 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        if(Data_主属性.抗性_防具_生命值>0f){
            力度 = 力度 - Data_主属性.抗性_防具_力度;
        }
        // The death checks keep a dying unit in its death animation; clearing 动画_播放动画 lets a new
        // hit restart while one is already playing.
        if(力度 > Data_主属性.抗性_力度&&Data_主属性.动画_当前动画 != "bhit"&&Data_主属性.动画_当前动画 != "death"){
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if(力度 > Data_主属性.抗性_力度 * 2&&Data_主属性.动画_当前动画 != "death"){
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
    #endregion
}
