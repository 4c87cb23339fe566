/*
 * A row trigger that registers each entering collider with the game manager under its row number
 * 序号 and stamps that number into 判断_行 on units and skills. Units on layer 6 are moved to 7 and
 * units on 10 to 11, which are the two faction layers set by 输出_阵营_单位, so a unit changes layer
 * once it enters a row. Units already on other layers keep their layer.
 */
using UnityEngine;
using DragonBones;

public class Data_地图行主属性 : MonoBehaviour
{
    public int 序号 = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 碰撞判断
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // 添加单位
        Manager_游戏管理器.GetManager.单位集_添加(序号, collision.GetComponent<Data_单位主属性>());
        // 处理杂项
        Data_单位主属性 单位主属性 = collision.gameObject.GetComponent<Data_单位主属性>();
        if (单位主属性 != null)
        {
            单位主属性.判断_行 = 序号;
            switch (collision.gameObject.layer)
            {
                case 6:
                    collision.gameObject.layer = 7;
                    break;
                case 10:
                    collision.gameObject.layer = 11;
                    break;
            }
        }
        Data_技能主属性 技能主属性 = collision.gameObject.GetComponent<Data_技能主属性>();
        if (技能主属性 != null)
        {
            技能主属性.判断_行 = 序号;
        }
    }
}
