/*
 * Moves a bullet in a straight line and damages opposing units it overlaps in its own row, one
 * point of its health per hit. Start plays the stand animation, runs FixedUpdate once so position
 * and box are set before the first step, and listens for frame events. Each FixedUpdate moves the
 * bullet while it has health, widens its box over the distance travelled, drops a locked target
 * that no longer qualifies, and starts the death animation once; the DEATH event destroys the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BAI_竹笋炮手子弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    #region 素材

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    #endregion

    #region Unity原生
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand");//设定待机动画
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, (type, obj) =>
        {
            响应_事件响应(type, obj);
        });
    }
    void FixedUpdate()
    {
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower on screen draws in front: at y = 2 the order is -100, at y = -3 it is 400.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }
        float 距离;
        // The box spans the x distance travelled this step plus its thickness: moving 0.4 with
        // thickness 0.3 gives width 0.7 centred 0.2 left of the bullet, so units passed between
        // steps can still overlap it.
        距离 = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(距离 + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-距离 / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;
        if (Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
                // Switching the collider off and on lets overlaps already in progress report again
                // now that no target is locked.
                transform.GetComponent<Collider2D>().enabled = false;
                transform.GetComponent<Collider2D>().enabled = true;
            }
        }
        if (Data_主属性.抗性_生命值 <= 0)
        {
            if (Data_主属性.状态_命中 == false)
            {
                Data_主属性.状态_命中 = true;
                Data_主属性.Data_Arm.animation.Play("zd_death");
                Data_主属性.Data_Arm.animation.timeScale = 1;
                Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * UnityEngine.Random.Range(0f, 360f));
            }
        }
    }
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data_主属性.抗性_生命值 > 0)
        {
            Data_单位主属性 data;
            data=collision.GetComponent<Data_单位主属性>();
            if (data!=null)
            {
                // While a target is locked, any other unit is ignored.
                if (Data_主属性.判断_当前目标 != null) 
                {
                    if (data != Data_主属性.判断_当前目标)
                    {
                        return;
                    }
                }
                if (判断_目标判断(data))
                {
                    // Each hit costs one health point, so health counts how many units the bullet
                    // can strike.
                    Data_主属性.抗性_生命值--;
                    float 方向 = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        方向 = -1;
                    }
                    输出.输出_伤害(data.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 方向,伤害_属性类型.物理,伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    输出.输出_音效(音效_攻击[Random.Range(0,音效_攻击.Count)]);
                }
            }

        }  
    }
    /// <summary>
    /// A unit qualifies when alive, on another side, not hidden by any of the four flags, on the
    /// ground or in low air, and in the bullet's row.
    /// </summary>
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <=0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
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
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 响应
    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
    #endregion
}
