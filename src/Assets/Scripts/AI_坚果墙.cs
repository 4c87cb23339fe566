/*
 * Drives a defensive unit that never attacks. Each frame it picks a body sprite from remaining
 * health, maps stun and death to animation names, plays them on the DragonBones armature and sorts
 * its drawing by screen height. All state lives in the shared Data_单位主属性: 动画_当前动画 is the requested
 * animation and 动画_播放动画 the one started, and FadeIn runs only when they differ. Armature frame
 * events return to stand or destroy the object, while 事件响应_伤害 switches to hit or bhit from the
 * incoming force.
 */
using UnityEngine;
public class AI_坚果墙 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    #region 自带方法
    void Start()
    {
        // 状态_初始化 is set true at the end of Start, so a unit whose data already has it true starts
        // in stand instead of the ready animation.
        if(Data_主属性.状态_初始化==false && !Manager_UI管理器.GetManager.沙盒_沙盒模式){
          Data_主属性.动画_当前动画 = "redy";
        }else{
          Data_主属性.动画_当前动画 = "stand";
        }
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, delegate(string type, DragonBones.EventObject obj){响应_事件响应(type,obj);});
        // One manual Update applies animation, scale and sorting before the first rendered frame.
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
    private void 更新_生命值更新(){
        // 抗性_生命值_状态 remembers which third of health the sprite shows, so each slot swap runs once
        // per threshold crossing rather than every frame. Example: maximum 4000 and health 2000 is
        // at most 2640 and above 1320, giving state 2 and body display 1.
        if(Data_主属性.抗性_生命值_状态!=1&&Data_主属性.抗性_生命值>(Data_主属性.抗性_生命值_上限*0.66f)){
          Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 0;
          Data_主属性.抗性_生命值_状态 = 1;
        }
        if(Data_主属性.抗性_生命值_状态!=2&&Data_主属性.抗性_生命值<=(Data_主属性.抗性_生命值_上限*0.66f)&&Data_主属性.抗性_生命值>(Data_主属性.抗性_生命值_上限*0.33f)){
          Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 1;
          Data_主属性.抗性_生命值_状态 = 2;
        }
        if(Data_主属性.抗性_生命值_状态!=3&&Data_主属性.抗性_生命值<=(Data_主属性.抗性_生命值_上限*0.33f)){
          Data_主属性.Data_Arm.armature.GetSlot("身体").displayIndex = 2;
          Data_主属性.抗性_生命值_状态 = 3;
        }
        if(Data_主属性.抗性_生命值<=0f){
          Data_主属性.动画_当前动画 = "death";
        }
        if(Data_主属性.动画_当前动画 == "stand" && Data_主属性.抗性_生命值_状态 == 3){
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = 2;
        }
        if(Data_主属性.动画_当前动画 == "yj"){
            Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = 1;
        }
    }
    #endregion

    #region 更新_状态更新
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        // 晕厥
        if(Data_主属性.状态_晕厥>0f){
            // Stun only replaces non-reaction animations; death, hit and bhit keep playing, and
            // once stun ends yj returns to stand.
            if(Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit"){
                Data_主属性.动画_当前动画 = "yj";
            }
        }else{
            if(Data_主属性.动画_当前动画 == "yj"){
                Data_主属性.动画_当前动画 = "stand";
            }
        }
    }
    #endregion

    #region 更新_动画更新
    public void 更新_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向*Data_主属性.属性_尺寸,Data_主属性.属性_尺寸,Data_主属性.属性_尺寸);
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f,Data_主属性.移动_高度);
        if(Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
          Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
          int 随机数 = 0;
          switch(Data_主属性.动画_播放动画)
          {
            case "death":
              // Integer Random.Range excludes its upper bound, so death and bhit use suffix 0 and
              // hit picks 0, 1 or 2 (clip names such as hit2); every other animation gets suffix
              // 0.
              随机数 = Random.Range(0,1);
              break;
            case "bhit":
              随机数 = Random.Range(0,1);
              break;
            case "hit":
              随机数 = Random.Range(0,3);
              break;
          }
          Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画+随机数.ToString(),-1f,-1,0,null,DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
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
        }
    }
    #endregion

    #region 更新_层更新
    public void 更新_层更新()
    {
      // Sorting order falls as y rises: y 1.5 gives -150 and y -2 gives 200, so units lower on
      // screen draw in front.
      Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder=(int)(transform.position.y*-100);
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
            // Clearing 动画_播放动画 guarantees the next animation step fades stand in.
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
            break;
        case "HIT_END":
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "stand";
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
        // Only force is reduced, and only while armor has health; the other unpacked values are
        // not used here. Example: force 30, armor force 10, resistance 8 leaves 20, above 8 for
        // hit and above 16, so bhit overrides it in the same call.
        if(Data_主属性.抗性_防具_生命值>0f){
            力度 = 力度 - Data_主属性.抗性_防具_力度;
        }
        if(力度 > Data_主属性.抗性_力度&&Data_主属性.动画_当前动画 != "bhit"){
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
        }
        if(力度 > Data_主属性.抗性_力度 * 2){
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
        }
    }
    #endregion
}
