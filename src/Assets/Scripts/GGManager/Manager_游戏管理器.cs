/*
 * Keeps one scene-wide register of units, reached through the static GetManager that each Awake
 * overwrites, so the last instance to wake wins. Units are filed by row number in lists made on
 * first use, and null or repeated units are skipped. A lookup hands back that live list, or null
 * for a row no call has named.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_游戏管理器 : MonoBehaviour
{
    [Header("初始化单例")]
    public static Manager_游戏管理器 GetManager;

    [Header("游戏属性")]
    public float 游戏属性_游戏速度 = 1;

    [Header("检测单位")]
    public float 检测单位_时间点;
    public float 检测单位_时间间隔 = 0.1f;
    public float 检测单位_时间上限 = 0.1f;

    [Header("单位集")]
    public List<Data_单位主属性> Obj总单位集 = new List<Data_单位主属性>();
    public Dictionary<int, List<Data_单位主属性>> 单位集_行 = new Dictionary<int, List<Data_单位主属性>>();

    private void Awake()
    {
        GetManager = this;
    }

    public void 单位集_添加(int 行, Data_单位主属性 单位)
    {
        if (单位集_行.ContainsKey(行) == false)
        {
            单位集_行[行] = new List<Data_单位主属性>();
        }
        if (单位 != null && 单位集_行[行].Contains(单位) == false)
        {
            单位集_行[行].Add(单位);
        }
    }

    public List<Data_单位主属性> 单位集_获取(int 行)
    {
        if (单位集_行.ContainsKey(行))
        {
            return 单位集_行[行];
        }
        return null;
    }
}
