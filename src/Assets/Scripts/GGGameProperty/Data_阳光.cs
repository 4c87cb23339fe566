/*
 * Moves a pickup through one of three modes chosen by 属性_阳光类型, and adds 属性_阳光值 to
 * Manager_UI管理器.属性_阳光 when it is picked up. Update spins 图像_阳光光芒 and runs one mode per frame.
 * 事件_拾取 switches the object to 收集, which flies it to the counter text and then destroys it. Motion
 * in 生产 and 天降 is scaled by the shared 游戏属性_游戏速度, so a speed of 0 freezes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Data_阳光 : MonoBehaviour
{
    [Header("属性")]
    public 类型_阳光类型 属性_阳光类型;
    public int 属性_阳光值;

    [Header("图像")]
    public SpriteRenderer 图像_阳光核心;
    public SpriteRenderer 图像_阳光光芒;

    [Header("速度")]
    public float 速度_X速度 = 0;
    public float 速度_Y速度 = 0;

    [Header("位置")]
    public float 位置_Y落点;

    [Header("音效")]
    public List<AudioClip> 音效_收集 = new List<AudioClip>();

    void Start()
    {

    }

    void Update()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        if (图像_阳光光芒 != null)
        {
            图像_阳光光芒.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 游戏速度 * 60);
        }
        switch (属性_阳光类型)
        {
            case 类型_阳光类型.生产: 更新_生产(); break;
            case 类型_阳光类型.天降: 更新_天降(); break;
            case 类型_阳光类型.收集: 更新_收集(); break;
        }
    }
    void 更新_生产()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        transform.Translate(new Vector3(速度_X速度, 速度_Y速度, 0) * Time.deltaTime * 游戏速度);
        // Landing ends the arc: the object is clamped to the floor, its drift stops and it is
        // collected automatically, so the next frame runs 更新_收集.
        if (transform.position.y < 位置_Y落点)
        {
            transform.position = new Vector3(
                transform.position.x,
                位置_Y落点,
                0);

            速度_X速度 = 0;
            事件_拾取();
        }
        // Gravity here is 12 and horizontal drag is 4 per second squared. The snap to zero keeps a
        // small speed from flipping sign. Example: 速度_X速度 = 3 at 50 fps and speed 1 loses 0.08 a
        // frame and reaches 0 after about 0.75 s.
        速度_Y速度 -= Time.deltaTime * 游戏速度 * 12;
        if (Mathf.Abs(速度_X速度) < Time.deltaTime * 游戏速度 * 4)
        {
            速度_X速度 = 0;
        }
        if (速度_X速度 > 0)
        {
            速度_X速度 -= Time.deltaTime * 游戏速度 * 4;
        }
        else if (速度_X速度 < 0)
        {
            速度_X速度 += Time.deltaTime * 游戏速度 * 4;
        }
    }
    void 更新_天降()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        transform.Translate(new Vector3(速度_X速度, 速度_Y速度, 0) * Time.deltaTime * 游戏速度);
        // Reaching the floor only clamps the position, and the object waits there until 事件_拾取 is
        // called.
        if (transform.position.y < 位置_Y落点)
        {
            transform.position = new Vector3(
                 transform.position.x,
                 位置_Y落点,
                 0);
        }
    }
    void 更新_收集()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        if (UI管理器.UI_阳光显示 != null)
        {
            Vector3 坐标 = Camera.main.ScreenToWorldPoint(UI管理器.UI_阳光显示.transform.position);
            坐标.z = 0;

            // Covers about 4 * deltaTime of the remaining gap each frame. This step ignores
            // 游戏属性_游戏速度, so the object still moves while the game speed is 0.
            transform.position = Vector3.Lerp(
                transform.position,
                坐标,
                4 * Time.deltaTime);

            if (Vector3.Distance(transform.position, 坐标) < 1)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void 事件_拾取()
    {
        Manager_UI管理器 UI管理器 = Manager_UI管理器.GetManager;
        // 音效_收集 needs at least one clip. The int overload of Random.Range excludes Count, so every
        // index it returns is valid.
        输出.输出_音效(音效_收集[UnityEngine.Random.Range(0, 音效_收集.Count)]);
        属性_阳光类型 = 类型_阳光类型.收集;
        UI管理器.属性_阳光 += 属性_阳光值;
        // Disabling the collider keeps 更新_玩家操作 from finding this object under the cursor again, so
        // its value is added only once.
        Collider2D 碰撞体 = transform.GetComponent<Collider2D>();
        if (碰撞体 != null)
        {
            碰撞体.enabled = false;
        }
    }
    public enum 类型_阳光类型
    {
        生产,
        天降,
        收集,
    }
}
