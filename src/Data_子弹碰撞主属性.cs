using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class Data_子弹碰撞主属性 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 碰撞判断
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Looks only on the collider's own GameObject, not its parents.
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            // Data_主属性 must be assigned, or the first trigger throws.
            Data_主属性.判断_当前目标集.Add(data);
        }
    }
    // 碰撞判断
    private void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            // Removes only the first matching entry.
            Data_主属性.判断_当前目标集.Remove(data);
        }
    }
}
