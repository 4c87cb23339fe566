/*
 * Filter button for the card list. A click restores every filter button under 卡牌筛选_UI to white,
 * greys this one, and stores its filter type in the manager.
 */
using UnityEngine;
using UnityEngine.UI;

//卡牌筛选框属性
public class Data_UI_卡牌筛选框 : MonoBehaviour
{
    [Header("UI")]
    public Image UI_图像;

    [Header("属性")]
    public 卡牌筛选类型 属性_卡牌筛选类型;

    void Start()
    {

    }

    void Update()
    {

    }

    public void 点击()
    {
        for(int 筛选框顺序 = 0; 筛选框顺序 < Manager_UI管理器.GetManager.卡牌筛选_UI.childCount; 筛选框顺序 ++)
        {
            Data_UI_卡牌筛选框 数据_UI_卡牌筛选框 = Manager_UI管理器.GetManager.卡牌筛选_UI.GetChild(筛选框顺序).GetComponent<Data_UI_卡牌筛选框>();
            if(数据_UI_卡牌筛选框 != null)
            {
                // Siblings are reset inside the same loop that greys this button.
                数据_UI_卡牌筛选框.UI_图像.color = new Color(1f, 1f, 1f);
            }

            Manager_UI管理器.GetManager.卡牌筛选_当前类型 = 属性_卡牌筛选类型;
            UI_图像.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }
}
