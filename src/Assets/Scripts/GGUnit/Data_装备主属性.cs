/*
 * Keeps this object on its owner's position each frame, and destroys it once the owner is gone or
 * the owner's 装备_名字 no longer matches 属性_名字.
 */
using UnityEngine;

public class Data_装备主属性 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("属性")]
    public string 属性_名字;

    void Start()
    {

    }

    void Update()
    {
        if(Data_主属性 == null)
        {
            Destroy(gameObject);
            return;
        }
        if(Data_主属性.装备_名字 != 属性_名字)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = Data_主属性.transform.position;
    }
}
