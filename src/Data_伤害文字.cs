/*
 * Floating damage number. Start writes the value, sets the colour at 0.8 alpha and picks a random
 * drift. Update moves the text along an arc, shrinks it and destroys it after one second of
 * game-speed-scaled time.
 */
using UnityEngine;
using UnityEngine.UI;

//脚本:战场伤害文字

public class Data_伤害文字 : MonoBehaviour
{
    //—————————— UI引用 ——————————
    [Header("UI")]
    public Text UI_文字;

    //—————————— 属性配置 ——————————
    [Header("属性")]
    public float 属性_伤害值;//要显示的伤害数字

    private float 属性_生命周期 = 1f;//每帧-Time.deltaTime;
    public Color 属性_颜色;

    //—————————— 速度参数 ——————————
    [Header("速度")]
    private float 速度X;
    private float 速度Y;//缓慢向上移动
    private float 速度Y下落;

    //—————————— 生命周期 ——————————
    void Start()
    {
        // The cast truncates toward zero, so 12.9 displays as 12.
        UI_文字.text = ((int)属性_伤害值).ToString();

        UI_文字.color = new Color(属性_颜色.r, 属性_颜色.g, 属性_颜色.b, 0.8f);

        速度X = Random.Range(-1f, 1f);
        速度Y = Random.Range(2f, 4f);
        // Deceleration is twice the launch speed, so upward speed reaches zero after 0.5 s of
        // scaled time (for example 3 → 0), then the text falls.
        速度Y下落 = 速度Y * 2;
    }

    void Update()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        transform.Translate(new Vector3(速度X, 速度Y, 0) * Time.deltaTime * 游戏速度, Space.World);
        速度Y -= 速度Y下落 * Time.deltaTime * 游戏速度;

        属性_生命周期 -= Time.deltaTime * 游戏速度;
        transform.localScale -= new Vector3(1, 1, 1) * 0.0075f * Time.deltaTime * 游戏速度;

        if (属性_生命周期 <= 0)
        {
            Destroy(gameObject);
        }
    }

}
