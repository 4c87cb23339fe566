/*
 * When a faction-2 unit enters this trigger, the UI manager's failure flag is set and its failure
 * screen is shown.
 */
using UnityEngine;
using DragonBones;

public class Data_失败边界 : MonoBehaviour
{
    // 检测碰撞
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();
        if (单位 != null)
        {
            if(单位.判断_阵营 == 2)
            {
                Manager_UI管理器.GetManager.状态_失败 = true;
                Manager_UI管理器.GetManager.UI_失败界面.gameObject.SetActive(true);
            }
        }
    }
}
