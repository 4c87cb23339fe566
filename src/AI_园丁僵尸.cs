using System;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_园丁僵尸 : MonoBehaviour
{
    private void Start()
    {
        Manager_游戏管理器 getManager = Manager_游戏管理器.GetManager;
        if (getManager != null)
        {
            base.InvokeRepeating("更新_目标集判断", getManager.检测单位_时间点, getManager.检测单位_时间间隔);
            getManager.检测单位_时间点 += Time.deltaTime;
            if (getManager.检测单位_时间点 > getManager.检测单位_时间上限)
            {
                getManager.检测单位_时间点 = 0f;
            }
        }
        this.Data_主属性.动画_当前动画 = "stand";
        this.Data_主属性.Data_Arm.AddEventListener("frameEvent", new ListenerDelegate<global::DragonBones.EventObject>(this.响应_事件响应));
        this.Update();
        this.Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        this.更新_生命值更新();
        this.更新_状态更新();
        this.更新_动画更新();
        this.更新_层更新();
    }

    public void 更新_生命值更新()
    {
        if (this.Data_主属性.抗性_生命值_状态 == 0 && this.Data_主属性.抗性_生命值 <= (this.Data_主属性.抗性_生命值_上限 - this.Data_主属性.抗性_生命值_尸体) * 0.5f + this.Data_主属性.抗性_生命值_尸体)
        {
            this.Data_主属性.Data_Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            this.Data_主属性.Data_Arm.armature.GetSlot("右小胳膊").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("右手").displayIndex = -1;
            this.Data_主属性.抗性_生命值_状态 = 1;
            if (this.Data_主属性.状态_初始化)
            {
                输出.输出_音效(this.音效_断肢[global::UnityEngine.Random.Range(0, this.音效_断肢.Count)]);
                GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.物体_断肢_胳膊, base.transform.position, Quaternion.identity);
                Data_断肢主属性 component = gameObject.GetComponent<Data_断肢主属性>();
                component.图像.localScale = new Vector3(this.Data_主属性.移动_当前方向, 1f, 1f);
                component.图像.transform.localPosition = new Vector2(0f, this.Data_主属性.判断_高度 + this.Data_主属性.判断_身高 - 1f);
                component.Y落点 = base.transform.position.y;
            }
        }
        if (this.Data_主属性.抗性_生命值_状态 == 1 && this.Data_主属性.抗性_生命值 <= (this.Data_主属性.抗性_生命值_上限 - this.Data_主属性.抗性_生命值_尸体) * 0f + this.Data_主属性.抗性_生命值_尸体)
        {
            this.Data_主属性.Data_Arm.armature.GetSlot("头部").displayIndex = 1;
            this.Data_主属性.Data_Arm.armature.GetSlot("右眼").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("右眼珠").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("左眼").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("左眼珠").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("嘴").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("头窝").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("头发").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("胡子").displayIndex = -1;
            this.Data_主属性.Data_Arm.armature.GetSlot("帽子").displayIndex = -1;
            this.Data_主属性.抗性_生命值_状态 = 2;
            this.Data_主属性.抗性_防具_生命值 = 0f;
            输出.输出_音效(this.音效_断肢[global::UnityEngine.Random.Range(0, this.音效_断肢.Count)]);
            if (this.Data_主属性.状态_初始化)
            {
                GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.物体_断肢_头部, base.transform.position, Quaternion.identity);
                Data_断肢主属性 component2 = gameObject2.GetComponent<Data_断肢主属性>();
                component2.图像.localScale = new Vector3(this.Data_主属性.移动_当前方向, 1f, 1f);
                component2.图像.transform.localPosition = new Vector2(0f, this.Data_主属性.判断_高度 + this.Data_主属性.判断_身高);
                component2.Y落点 = base.transform.position.y;
            }
        }
        if (this.Data_主属性.抗性_生命值 <= this.Data_主属性.抗性_生命值_尸体)
        {
            this.Data_主属性.抗性_生命值 -= this.Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        if (this.Data_主属性.抗性_生命值 <= 0f)
        {
            this.Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        this.Data_主属性.移动_当前方向 = this.Data_主属性.移动_前进方向;
        if (this.Data_主属性.攻击_间隔 < this.Data_主属性.攻击_间隔上限)
        {
            this.Data_主属性.攻击_间隔 += Time.deltaTime * this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        if (this.Data_主属性.判断_当前目标 != null && !this.判断_目标判断(this.Data_主属性.判断_当前目标))
        {
            this.Data_主属性.判断_当前目标 = null;
        }
        if (this.Data_主属性.状态_晕厥 > 0f)
        {
            if (this.Data_主属性.动画_当前动画 != "death" && this.Data_主属性.动画_当前动画 != "hit" && this.Data_主属性.动画_当前动画 != "bhit")
            {
                this.Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (this.Data_主属性.动画_当前动画 == "yj")
        {
            this.Data_主属性.动画_当前动画 = "stand";
        }
        this.Data_主属性.移动_当前速度 = 0f;
        string 动画_当前动画 = this.Data_主属性.动画_当前动画;
        if (动画_当前动画 == "stand")
        {
            if (this.Data_主属性.判断_当前目标 != null)
            {
                if (this.Data_主属性.攻击_间隔 >= this.Data_主属性.攻击_间隔上限)
                {
                    this.Data_主属性.动画_播放动画 = "";
                    this.Data_主属性.动画_当前动画 = "attack";
                }
                return;
            }
            this.Data_主属性.动画_播放动画 = "";
            this.Data_主属性.动画_当前动画 = "walk";
            return;
        }
        if (动画_当前动画 == "walk")
        {
            if (this.Data_主属性.判断_当前目标 != null)
            {
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
                return;
            }
            this.Data_主属性.移动_当前速度 = this.Data_主属性.移动_移动速度 * this.Data_主属性.属性_尺寸 * this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            base.transform.Translate(new Vector3(this.Data_主属性.移动_前进方向, 0f, 0f) * this.Data_主属性.移动_当前速度, Space.Self);
            return;
        }
        if (动画_当前动画 == "attack")
        {
            if (this.Data_主属性.状态_无法攻击)
            {
                this.Data_主属性.动画_播放动画 = "";
                this.Data_主属性.动画_当前动画 = "stand";
            }
        }
    }

    public void 更新_动画更新()
    {
        this.Data_主属性.transform.localScale = new Vector3(this.Data_主属性.移动_当前方向 * this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);
        this.Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, this.Data_主属性.移动_高度);
        if (this.Data_主属性.动画_当前动画 != this.Data_主属性.动画_播放动画)
        {
            this.Data_主属性.动画_播放动画 = this.Data_主属性.动画_当前动画;
            int num = 0;
            string 动画_播放动画 = this.Data_主属性.动画_播放动画;
            if (动画_播放动画 != null)
            {
                if (!(动画_播放动画 == "walk"))
                {
                    if (!(动画_播放动画 == "attack"))
                    {
                        if (!(动画_播放动画 == "death"))
                        {
                            if (!(动画_播放动画 == "bhit"))
                            {
                                if (动画_播放动画 == "hit")
                                {
                                    num = global::UnityEngine.Random.Range(0, 2);
                                }
                            }
                            else
                            {
                                num = global::UnityEngine.Random.Range(0, 2);
                            }
                        }
                        else
                        {
                            num = global::UnityEngine.Random.Range(0, 2);
                        }
                    }
                    else
                    {
                        num = global::UnityEngine.Random.Range(0, 1);
                    }
                }
                else
                {
                    num = global::UnityEngine.Random.Range(0, 4);
                }
            }
            this.Data_主属性.Data_Arm.animation.FadeIn(this.Data_主属性.动画_播放动画 + num.ToString(), -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
        string 动画_播放动画2 = this.Data_主属性.动画_播放动画;
        switch (动画_播放动画2)
        {
            case "stand":
            case "walk":
            case "bhit":
            case "hit":
            case "yj":
            case "death":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * global::UnityEngine.Random.Range(0.8f, 1.2f);
                return;
            case "attack":
                this.Data_主属性.Data_Arm.animation.timeScale = this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * global::UnityEngine.Random.Range(0.8f, 1.2f);
                return;
        }
    }

    public void 更新_层更新()
    {
        this.Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(base.transform.position.y * -100f);
    }

    public void 更新_目标集判断()
    {
        if (this.Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> list = Manager_游戏管理器.GetManager.单位集_获取(this.Data_主属性.判断_行);
            for (int i = 0; i < list.Count; i++)
            {
                if (!(list[i] == null) && this.判断_目标判断_检测(list[i]))
                {
                    this.Data_主属性.判断_当前目标 = list[i];
                    return;
                }
            }
        }
    }

    private bool 判断_目标判断_检测(Data_单位主属性 data)
    {
        return data.抗性_生命值 > 0f && this.Data_主属性.判断_阵营 != data.判断_阵营 && !data.无法检测_真实 && !data.无法检测_隐形 && !data.无法检测_近战 && (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮) && ((this.Data_主属性.移动_当前方向 > 0f && data.transform.position.x >= base.transform.position.x) || (this.Data_主属性.移动_当前方向 <= 0f && data.transform.position.x <= base.transform.position.x)) && Mathf.Abs(base.transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= this.Data_主属性.攻击_范围 * 0.5f * this.Data_主属性.属性_尺寸 && data.判断_行 == this.Data_主属性.判断_行;
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        return data.抗性_生命值 > 0f && this.Data_主属性.判断_阵营 != data.判断_阵营 && !data.无法检测_真实 && !data.无法检测_隐形 && !data.无法检测_近战 && (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮) && ((this.Data_主属性.移动_当前方向 > 0f && data.transform.position.x >= base.transform.position.x) || (this.Data_主属性.移动_当前方向 <= 0f && data.transform.position.x <= base.transform.position.x)) && Mathf.Abs(base.transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 <= this.Data_主属性.攻击_范围 * this.Data_主属性.属性_尺寸 && data.判断_行 == this.Data_主属性.判断_行;
    }

    private void 响应_事件响应(string type, global::DragonBones.EventObject obj)
    {
        string name = obj.name;
        if (name != null)
        {
            if (!(name == "DEATH"))
            {
                if (!(name == "DEATH_SOUND"))
                {
                    if (name == "HIT_END")
                    {
                        this.Data_主属性.动画_当前动画 = "stand";
                        return;
                    }
                    if (name == "ATTACK_END")
                    {
                        this.Data_主属性.动画_当前动画 = "stand";
                        return;
                    }
                    if (name == "ATTACK")
                    {
                        if (this.Data_主属性.抗性_生命值 > this.Data_主属性.抗性_生命值_尸体)
                        {
                            输出.输出_音效(this.音效_攻击[global::UnityEngine.Random.Range(0, this.音效_攻击.Count)]);
                            this.Data_主属性.攻击_间隔 = global::UnityEngine.Random.Range(-0.1f, 0.1f);
                            this.更新_目标集判断();
                            List<Data_单位主属性> list = Manager_游戏管理器.GetManager.单位集_获取(this.Data_主属性.判断_行);
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (!(list[i] == null) && this.判断_目标判断(list[i]))
                                {
                                    输出.输出_状态(list[i], "中毒_除草剂", 5f);
                                }
                            }
                        }
                    }
                }
                else
                {
                    输出.输出_音效(this.音效_倒地[global::UnityEngine.Random.Range(0, this.音效_倒地.Count)]);
                }
            }
            else
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
    }

    public void 事件响应_伤害(object[] A)
    {
        GameObject gameObject = (GameObject)A[1];
        float num = (float)A[2];
        float num2 = (float)A[3];
        float num3 = (float)A[4];
        float num4 = (float)A[5];
        伤害_属性类型 伤害_属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害_弹药类型 = (伤害_弹药类型)A[7];
        if (num2 > this.Data_主属性.抗性_力度 && this.Data_主属性.动画_当前动画 != "bhit")
        {
            this.Data_主属性.动画_播放动画 = "";
            this.Data_主属性.动画_当前动画 = "hit";
        }
        if (num2 > this.Data_主属性.抗性_力度 * 2f)
        {
            this.Data_主属性.动画_播放动画 = "";
            this.Data_主属性.动画_当前动画 = "bhit";
        }
    }

    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public List<AudioClip> 音效_断肢 = new List<AudioClip>();

    public List<AudioClip> 音效_倒地 = new List<AudioClip>();

    [Header("物体")]
    public GameObject 物体_断肢_胳膊;

    public GameObject 物体_断肢_头部;
}
