/*
 * Tracks the units whose colliders are inside this map column's trigger and, every second, checks
 * for the 绿化带 passive. The check starts after one second and does nothing while game speed is 0 or
 * the UI manager's 被动技能_绿化带 flag is off. When six or more 绿叶-tagged units with the same name are
 * found, each gets a 3-second 绿化带 status, and a 绿化带 effect object is spawned on any unit not
 * already buffed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_地图列主属性 : MonoBehaviour
{
    public List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();

    void Start()
    {
        // InvokeRepeating finds the method by its string name, so renaming 更新_目标集判断 would stop the
        // check without any compile error.
        InvokeRepeating("更新_目标集判断", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void 更新_目标集判断()
    {
        if(Manager_游戏管理器.GetManager.游戏属性_游戏速度 > 0)
        {
            Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;

            if (UI管理器 !=null)
            {
                if(UI管理器.被动技能_绿化带 == true)
                {
                    if(单位集.Count > 0)
                    {
                        // The scan follows entry order. The first 绿叶 unit sets the name, and later
                        // 绿叶 units with that name are counted; the first 绿叶 unit with another name
                        // ends the scan, while nulls and non-绿叶 units are skipped. For example, A,
                        // A, B counts 2.
                        string 单位名字 = "";
                        float 单位计数 = 0;
                        List<Data_单位主属性> 判断_植物集 = new List<Data_单位主属性>();
                        for (int i = 0; i < 单位集.Count; i++)
                        {
                            if (单位集[i] != null)
                            {
                                if(单位集[i].标签_绿叶 == true)
                                {
                                    if (单位名字 == "")
                                    {
                                        判断_植物集.Add(单位集[i]);
                                        单位名字 = 单位集[i].属性_名字;
                                        单位计数 += 1;
                                    }
                                    else
                                    {
                                        if (单位集[i].属性_名字 == 单位名字)
                                        {
                                            判断_植物集.Add(单位集[i]);
                                            单位计数 += 1;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (单位计数 >= 6)
                        {
                            for (int i = 0; i < 判断_植物集.Count; i++)
                            {
                                if (判断_植物集[i] != null)
                                {
                                    if (判断_植物集[i].标签_绿叶 == true)
                                    {
                                        // The effect object is spawned only when the unit's buff
                                        // timer has run out, so already buffed units get no
                                        // duplicate; the status itself is refreshed every second.
                                        if (判断_植物集[i].状态_Buff_绿化带 <= 0)
                                        {
                                            Instantiate(Resources.Load<GameObject>("Buff_绿化带效果"),
                                                判断_植物集[i].transform.position, Quaternion.identity).GetComponent<Buff_绿化带效果>().Data_主属性 = 判断_植物集[i];
                                        }
                                        输出.输出_状态(判断_植物集[i], "绿化带", 3f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
        if (单位 != null)
            单位集.Add(单位);
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
        // List.Remove drops only the first matching entry.
        if (单位 != null)
            单位集.Remove(单位);
    }
}
