/*
 * Destroys its GameObject when 动画结束 is called; Start and Update do nothing.
 */
using UnityEngine;

//脚本:动画结束销毁（伤害数字、死亡动画）需要在每个动画文件后用事件将这个设上

public class Data_动画结束销毁 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void 动画结束()
    {
        Destroy(gameObject);
    }

}
