/*
 * Spins its object 80 degrees a second, scaled by game speed, turning the way the unit's forward
 * direction sets.
 */
using UnityEngine;

public class BAI_繁花守卫子弹支点:MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    void Start()
    {

    }

    void Update()
    {
        if (Data_主属性!=null)
        {
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * -80 * Data_主属性.移动_前进方向);
        }
    }
}
