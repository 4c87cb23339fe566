/*
 * Drives a skill object that, on each ATTACK frame event of its DragonBones armature, applies the
 * 水壶 status to the first same-camp, grounded unit in reach among the units overlapping its
 * trigger. OnTriggerEnter2D and OnTriggerExit2D keep 判断_当前目标集 in step with those overlaps.
 * Armature frame events drive the attack sound, targeting and self-destruction. Start needs
 * Data_主属性 and its armature already assigned, because it registers the event listener and starts
 * the attack animation there.
 */
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class AI_水壶 : MonoBehaviour
{
    //函数
    #region //组件
    #endregion
    #region //变量
    #endregion
    #region //计数
    #endregion
    #region //列表
    #endregion
    #region //判断
    [Header("判断")]
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();
    #endregion
    #region //复制体
    #endregion
    #region //物体
    [Header("物体")]
    public GameObject 物体_特效_水壶;
    #endregion
    #region //特效
    #endregion
    #region //启动
    #endregion
    #region //组件
    [Header("组件")]
    public Data_技能主属性 Data_主属性;
    /// <summary>
    /// Written only by 更新_目标集判断, and only when some entry passes the check, so it can still hold a
    /// unit chosen on an earlier ATTACK.
    /// </summary>
    public Data_单位主属性 判断_当前目标;
    public int 判断_行;
    #endregion

    #region //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    #endregion
    #region //状态
    #endregion

    void Start()
    {
        //初始化
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Data_主属性.Data_Arm.animation.FadeIn("attack", -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        // The x scale takes the sign and size of 移动_前进方向, so a negative value mirrors the object.
        transform.localScale = new Vector3(Data_主属性.移动_前进方向, 1f, 1f);
    }
    #region //更新
    private void Update()
    {
        // Keeps the armature animation, and with it the frame events, in step with the global game
        // speed.
        Data_主属性.Data_Arm.animation.timeScale = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
    }
    #endregion
    #region //目标
    public void 更新_目标集判断()
    {
        if (判断_当前目标集.Count > 0)
        {
            // Entries are checked in the order they entered the trigger, and the first one that
            // passes wins.
            for (int i = 0; i < 判断_当前目标集.Count; i++)
            {
                if (判断_当前目标集[i] != null && 判断_目标判断(判断_当前目标集[i]))
                {
                    判断_当前目标 = 判断_当前目标集[i];
                    return;
                }
            }
        }
    }
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        if (!data.种植_地面)
        {
            return false;
        }
        //此单位真实宽度
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2f)
        {
            return false;
        }
        return true;
    }
    #endregion
    #region //效果
    #endregion
    #region //事件
    private void 响应_事件响应(string type, EventObject obj)
    {
        switch (obj.name)
        {
            case "SOUND":
                // With int arguments Random.Range excludes the upper bound, so the index covers
                // every clip in 音效_攻击.
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                break;
            case "ATTACK":
                更新_目标集判断();
                if (判断_当前目标 != null)
                {
                    // A new 物体_特效_水壶 is spawned and bound to the target only while its 状态_水壶 is
                    // zero or less. The status call below runs on every hit.
                    if (判断_当前目标.状态_水壶 <= 0f)
                    {
                        Instantiate(物体_特效_水壶, 判断_当前目标.transform.position, Quaternion.identity).GetComponent<Buff_水壶效果>().Data_主属性 = 判断_当前目标;
                    }
                    输出.输出_状态(判断_当前目标, "水壶", 30);
                }
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            // Each enter adds one entry and each exit removes one, so a unit with two colliders is
            // listed twice until both have left.
            判断_当前目标集.Add(data);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            判断_当前目标集.Remove(data);
        }
    }
    #endregion
}
