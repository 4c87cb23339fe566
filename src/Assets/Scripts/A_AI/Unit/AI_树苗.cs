using System.Collections.Generic;
using UnityEngine;

public class AI_树苗 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("状态")]
    public int 状态_成长阶段;

    [Header("技能")]
    public float 技能_间隔上限;
    public float 技能_间隔;

    [Header("成长")]
    public float 成长_间隔上限;
    public float 成长_间隔;

    [Header("物体")]
    public GameObject 物体_叶绿素;

    [Header("音效")]
    public List<AudioClip> 音效_成长 = new List<AudioClip>();
    public List<AudioClip> 音效_技能 = new List<AudioClip>();


    void Start()
    {
        var manager = Manager_游戏管理器.GetManager;
        if (manager != null)
        {
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);
            manager.检测单位_时间点 += Time.deltaTime;
            if (manager.检测单位_时间点 > manager.检测单位_时间上限)
            {
                manager.检测单位_时间点 = 0;
            }
        }

        if (!this.Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            this.Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            this.Data_主属性.动画_当前动画 = "stand";
        }

        this.Data_主属性.Data_Arm.AddEventListener(DragonBones.EventObject.FRAME_EVENT, this.响应_事件响应);

        this.Update();

        this.Data_主属性.状态_初始化 = true;
    }


    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    public void 更新_生命值更新()
    {
        if (this.状态_成长阶段 == 1)
        {
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝2").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝3").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝4").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝5").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝6").displayIndex = 0;
        }
        if (this.状态_成长阶段 == 2)
        {
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝2").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝3").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝4").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝5").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树枝6").displayIndex = 0;
            this.Data_主属性.Data_Arm.armature.GetSlot("树冠").displayIndex = 0;
        }

        if (this.Data_主属性.抗性_生命值 <= 0)
        {
            this.Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        float 全局游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        this.Data_主属性.移动_当前方向 = this.Data_主属性.移动_前进方向;

        if(this.Data_主属性.状态_晕厥 > 0)
        {
            if(this.Data_主属性.动画_当前动画 != "death" && this.Data_主属性.动画_当前动画 != "hit" && this.Data_主属性.动画_当前动画 != "bhit")
            {
                this.Data_主属性.动画_当前动画 = "yj";
            }
        }else
        {
            if (this.Data_主属性.动画_当前动画 == "yj")
            {
                this.Data_主属性.动画_当前动画 = "stand";
            }
        }

        //成长：
        if (this.成长_间隔 < this.成长_间隔上限)
        {
            this.成长_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Data_主属性.状态_成长速度 * 全局游戏速度;
        }

        if (this.状态_成长阶段 == 2)
        {
            if(this.技能_间隔 < this.技能_间隔上限)
            {
                this.技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 全局游戏速度;
            }
        }

        if (this.Data_主属性.判断_当前目标 != null && !this.判断_目标判断(this.Data_主属性.判断_当前目标))
        {
            this.Data_主属性.判断_当前目标 = null;
        }

        switch (this.Data_主属性.动画_当前动画)
        {
            case "stand":
                if (this.技能_间隔 >= this.技能_间隔上限)
                {
                    if (this.Data_主属性.动画_当前动画 != "spell")
                    {
                        this.Data_主属性.动画_播放动画 = "";
                        this.Data_主属性.动画_当前动画 = "spell";
                    }
                }

                if (this.成长_间隔 >= this.成长_间隔上限)
                {
                    if (this.状态_成长阶段 == 0)
                    {
                        if (this.Data_主属性.动画_当前动画 != "1cz")
                        {
                            this.Data_主属性.动画_播放动画 = "";
                            this.Data_主属性.动画_当前动画 = "1cz";
                        }
                    }
                    if (this.状态_成长阶段 == 1)
                    {
                        if (this.Data_主属性.动画_当前动画 != "2cz")
                        {
                            this.Data_主属性.动画_播放动画 = "";
                            this.Data_主属性.动画_当前动画 = "2cz";
                        }
                    }
                }
                break;
            case "attack":
                if (this.Data_主属性.状态_无法攻击)
                {
                    this.Data_主属性.动画_播放动画 = "";
                    this.Data_主属性.动画_当前动画 = "stand";
                }
                break;
            case "death":
                break;
        }
    }

    public void 更新_动画更新()
    {

        this.Data_主属性.transform.localScale = new Vector3(this.Data_主属性.移动_当前方向 * this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);

        this.Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, this.Data_主属性.移动_高度);

        if (this.Data_主属性.动画_当前动画 != this.Data_主属性.动画_播放动画)
        {
            this.Data_主属性.动画_播放动画 = this.Data_主属性.动画_当前动画;

            int 多动画_随机数 = 0;

            switch (this.Data_主属性.动画_播放动画)
            {

                case "death":
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    多动画_随机数 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            this.Data_主属性.Data_Arm.animation.FadeIn(this.Data_主属性.动画_播放动画 + 多动画_随机数, -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }

        switch (this.Data_主属性.动画_播放动画)
        {
            case "stand":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "spell":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "1cz":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "2cz":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        this.Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(this.transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        if (this.Data_主属性.判断_行 != 0 && this.Data_主属性.判断_当前目标集.Count > 0)
        {
            for (int i = 0; i < this.Data_主属性.判断_当前目标集.Count; i++)
            {
                if (this.Data_主属性.判断_当前目标集[i] != null && 判断_目标判断(this.Data_主属性.判断_当前目标集[i]))
                {
                    this.Data_主属性.判断_当前目标 = this.Data_主属性.判断_当前目标集[i];
                    return;
                }
            }
        }
    }

    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }

        if (this.Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        if (this.Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < this.transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > this.transform.position.x)
            {
                return false;
            }
        }

        if (Mathf.Abs(this.transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > (Data_主属性.攻击_范围 * Data_主属性.属性_尺寸))
        {
            return false;
        }

        if (data.判断_行 != this.Data_主属性.判断_行)
        {
            return false;
        }

        if (this.Data_主属性.判断_当前目标 != null && data != this.Data_主属性.判断_当前目标)
        {
            if (Mathf.Abs(this.transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(this.transform.position.x - this.Data_主属性.判断_当前目标.transform.position.x) - (this.Data_主属性.判断_当前目标.判断_碰撞范围 * this.Data_主属性.判断_当前目标.属性_尺寸))
            {
                return false;
            }
        }

        return true;
    }

    void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            case "DEATH":
                Destroy(this.gameObject);
                break;
            case "REDY_END":
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;
            case "HIT_END":
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;
            case "ATTACK_END":
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;
            case "1CZ_END":
                this.状态_成长阶段 = 1;
                this.成长_间隔 = 0;
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;
            case "2CZ_END":
                this.状态_成长阶段 = 2;
                this.成长_间隔 = 0;
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;
            case "CZ":
                if (this.音效_成长.Count > 0)
                {
                    输出.输出_音效(this.音效_成长[UnityEngine.Random.Range(0, this.音效_成长.Count)]);
                }
                break;

            case "SPELL_END":
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                break;

            case "SPELL":
                this.技能_间隔 = 0;

                if(this.音效_技能.Count > 0)
                {
                    输出.输出_音效(this.音效_技能[UnityEngine.Random.Range(0, this.音效_技能.Count)]);
                }

                GameObject 叶绿素 = Instantiate(this.物体_叶绿素, this.transform.position + new Vector3(0, 0.8f, 0), Quaternion.identity);
                
                Data_叶绿素 叶绿素_data = 叶绿素.GetComponent<Data_叶绿素>();

                叶绿素_data.属性_叶绿素值 = 25;
                叶绿素_data.速度_Y速度 = 6;
                叶绿素_data.速度_X速度 = Random.Range(-3f, 3f);
                叶绿素_data.位置_Y落点 = this.transform.position.y;

                叶绿素.transform.localScale = new Vector3(Data_主属性.属性_尺寸 * 1f, Data_主属性.属性_尺寸 * 1f, Data_主属性.属性_尺寸 * 1f);
                break;
        }
    }


    public void 事件响应_伤害(object[] A)
    {
        GameObject 受击者 = (GameObject)A[1];

        float 值_伤害值 = (float)A[2];
        float 值_物伤值 = (float)A[3];

        float 值_穿刺值 = (float)A[4];
        float 值_击飞值 = (float)A[5];

        伤害_属性类型 值_属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 值_弹药类型 = (伤害_弹药类型)A[7];

        if (this.Data_主属性.动画_当前动画 != "1cz" && this.Data_主属性.动画_当前动画 != "2cz")
        {
            if (this.Data_主属性.抗性_防具_生命值 > 0)
            {
                值_物伤值 -= this.Data_主属性.抗性_防具_力度;
            }

            if (值_物伤值 > this.Data_主属性.抗性_力度 && this.Data_主属性.动画_当前动画 != "bhit")
            {
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "hit";
            }

            if (值_物伤值 > this.Data_主属性.抗性_力度 * 2)
            {
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "bhit";
            }
        }
    }
}
