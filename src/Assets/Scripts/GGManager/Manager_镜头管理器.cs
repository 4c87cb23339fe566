/*
 * Shakes the camera around its Awake position: 震动 only ever raises the strength, and Update
 * offsets x and y randomly within it each frame, eases it toward zero, and below 0.01 snaps back.
 */
using UnityEngine;

public class Manager_镜头管理器 : MonoBehaviour
{
    [Header("初始化单例")]
    public static Manager_镜头管理器 GetManager;

    [Header("震动")]
    public float 震动_强度;
    public Vector3 震动_原位;

    private void Awake()
    {
        GetManager = this;
        震动_原位 = transform.position;
    }

    void Update()
    {
        if (震动_强度 > 0.01f)
        {
            transform.position = 震动_原位 + new Vector3(Random.Range(-震动_强度, 震动_强度), Random.Range(-震动_强度, 震动_强度), 0);
            震动_强度 = Mathf.Lerp(震动_强度, 0, Time.deltaTime * 10);
        }
        else
        {
            震动_强度 = 0;
            transform.position = 震动_原位;
        }
    }

    public void 震动(float 强度)
    {
        if (震动_强度 < 强度)
        {
            震动_强度 = 强度;
        }
    }
}
