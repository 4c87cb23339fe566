/*
 * Sets 装备_锯齿叶 on the record referenced by the equipment data's Data_主属性 at Start and clears it
 * when destroyed; both steps are skipped if that reference is null.
 */
using UnityEngine;

public class AI_锯齿叶 : MonoBehaviour {
    [Header("组件")]
    public Data_装备主属性 Data_主属性;

    void Start() {
        if(Data_主属性.Data_主属性 != null) {
            Data_主属性.Data_主属性.装备_锯齿叶 = true;
        }
    }

    void Update() {

    }

    public void OnDestroy() {
        if(Data_主属性.Data_主属性 != null) {
            Data_主属性.Data_主属性.装备_锯齿叶 = false;
        }
    }
}
