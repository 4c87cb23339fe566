/*
 * Static helpers used by other scripts. Faction setters write 判断_阵营 together with a matching
 * physics layer (units 6/10, bullets 12/13, melee colliders 15/16). Damage and heal pack their
 * arguments into an object array sent by SendMessage. Status timers are only ever raised to the
 * larger value. Sounds play on throwaway AudioSource objects, with at most 8 copies of one clip at
 * a time.
 */
using UnityEngine;

public class 输出
{
    // 输出_阵营
    public static void 输出_阵营_单位(Data_单位主属性 目标, int 阵营)
    {
        if (目标 != null)
        {
            switch (阵营)
            {
                // Faction values other than 1 and 2 leave the target unchanged.
                case 1:
                    目标.判断_阵营 = 1;
                    目标.gameObject.layer = 6;
                    break;
                case 2:
                    目标.判断_阵营 = 2;
                    目标.gameObject.layer = 10;
                    break;
            }
        }
    }
    public static void 输出_阵营_子弹(Data_子弹主属性 目标, int 阵营)
    {
        if (目标 != null)
        {
            switch (阵营)
            {
                case 1:
                    目标.判断_阵营 = 1;
                    目标.gameObject.layer = 12;
                    break;
                case 2:
                    目标.判断_阵营 = 2;
                    目标.gameObject.layer = 13;
                    break;
            }
        }
    }
    public static void 输出_阵营_近战碰撞(Transform 目标, int 阵营)
    {
        if (目标 != null)
        {
            switch (阵营)
            {
                case 1:
                    目标.gameObject.layer = 15;
                    break;
                case 2:
                    目标.gameObject.layer = 16;
                    break;
            }
        }
    }

    // 输出_伤害
    public static void 输出_伤害(GameObject 攻击目标, GameObject 攻击者, float 伤害值, float 力度, float 击退, float 方向, 伤害_属性类型 伤害类型_属性类型, 伤害_弹药类型 伤害类型_弹药类型, float 破甲比例, float 防具穿透)
    {
        // The receiver reads the payload by index, so this order must match 事件响应_伤害 on the target.
        object[] 信息 = new object[10];
        信息[0] = 攻击目标;
        信息[1] = 攻击者;
        信息[2] = 伤害值;
        信息[3] = 力度;
        信息[4] = 击退;
        信息[5] = 方向;
        信息[6] = 伤害类型_属性类型;
        信息[7] = 伤害类型_弹药类型;
        信息[8] = 破甲比例;
        信息[9] = 防具穿透;

        // Unity's default SendMessage option logs an error if no component on the target has this
        // method.
        攻击目标.SendMessage("事件响应_伤害", 信息);
    }

    // 输出_治疗
    public static void 输出_治疗(GameObject 治疗目标, GameObject 治疗者, float 治疗值)
    {
        // Only indices 0 to 2 are filled; the rest stay null.
        object[] 信息 = new object[10];
        信息[0] = 治疗目标;
        信息[1] = 治疗者;
        信息[2] = 治疗值;

        治疗目标.SendMessage("事件响应_治疗", 信息);
    }

    // 输出_状态
    public static void 输出_状态(Data_单位主属性 目标, string 状态, float 状态时间)
    {
        if (目标 != null)
        {
            switch (状态)
            {
                case "受伤":
                    // A timer is only extended, never shortened: with 2 left and a new 1, it stays
                    // 2.
                    if (目标.状态_受伤 < 状态时间)
                    {
                        目标.状态_受伤 = 状态时间;
                    }
                    break;
                case "晕厥":
                    if (目标.状态_晕厥 < 状态时间)
                    {
                        目标.状态_晕厥 = 状态时间;
                    }
                    break;
                case "中毒_除草剂":
                    // Units immune to poison ignore this status entirely.
                    if(目标.属性_免疫中毒 == false)
                    {
                        if (目标.状态_中毒_除草剂 < 状态时间)
                        {
                            目标.状态_中毒_除草剂 = 状态时间;
                        }
                    }
                    break;
                case "水壶":
                    if (目标.状态_水壶 < 状态时间)
                    {
                        目标.状态_水壶 = 状态时间;
                    }
                    break;
                case "绿化带":
                    if (目标.状态_Buff_绿化带 < 状态时间)
                    {
                        目标.状态_Buff_绿化带 = 状态时间;
                    }
                    break;
                case "旗帜":
                    if(目标.状态_旗帜 < 状态时间)
                    {
                        目标.状态_旗帜 = 状态时间;
                    }
                    break;
            }
        }
    }

    // 输出_音效
    public static void 输出_音效(AudioClip 声音)
    {
        if (声音 != null)
        {
            // The existing sound objects are gathered before the new one is created, so the new
            // one does not count itself.
            GameObject[] 音效物体集 = GameObject.FindGameObjectsWithTag("音效");

            GameObject 音效物体 = new GameObject();
            音效物体.tag = "音效";
            
            AudioSource newSource = 音效物体.AddComponent<AudioSource>();
            // Half of the stored sound setting, which defaults to 1, so the default volume is 0.5.
            newSource.volume = 0.5f * PlayerPrefs.GetFloat("设置_音效", 1);
            newSource.clip = 声音;
            newSource.Play();

            int 数目 = 0;

            for (int i = 0; i < 音效物体集.Length; i++)
            {
                if (音效物体集[i].GetComponent<AudioSource>().clip == 声音)
                {
                    数目 += 1;
                    if (数目 >= 8)
                    {
                        break;
                    }
                }
            }

            // If 8 or more objects already play this clip, the new one is destroyed at once;
            // otherwise it is removed when the clip ends.
            if(数目 >= 8)
            {
                Object.Destroy(音效物体);
            }
            else
            {
                Object.Destroy(音效物体, newSource.clip.length);
            }
        }
    }
}
