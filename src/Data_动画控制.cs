/*
 * Removes its own GameObject whenever 动画结束 is called.
 */
using UnityEngine;

//脚本:战场动画控制

public class Data_动画控制 : MonoBehaviour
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
