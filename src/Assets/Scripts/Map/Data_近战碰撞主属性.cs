/*
 * Keeps Data_主属性.判断_当前目标集 in step with the units inside this trigger: a Data_单位主属性 is added on
 * enter and removed on exit, and other colliders are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_近战碰撞主属性 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 属性_主属性 = collision.GetComponent<Data_单位主属性>();

        if (属性_主属性 != null)
        {
            Data_主属性.判断_当前目标集.Add(属性_主属性);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 属性_主属性 = collision.GetComponent<Data_单位主属性>();

        if (属性_主属性 != null)
        {
            Data_主属性.判断_当前目标集.Remove(属性_主属性);
        }
    }
}
