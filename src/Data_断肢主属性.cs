/*
 * A flung fragment: the root moves sideways while the child 图像 rises and falls under gravity,
 * spins, bounces on a floor line, fades out, and is then destroyed.
 */
using UnityEngine;

public class Data_断肢主属性 : MonoBehaviour
{
    public Transform 图像;

    public float 尺寸;

    public float Y落点;
    public float Y速度;
    public float Y厚度;

    public float X速度;
    public float R速度;

    public float 生命周期 = 3;
    public int 落地次数;

    // Start is called before the first frame update
    void Start()
    {
        Y速度 = Random.Range(3f, 5f);
        X速度 = Random.Range(-4f, 4f);
        R速度 = Random.Range(-1f, 1f);
        if(R速度 > 0)
        {
            // Only the sign of the first roll is used; it picks the spin direction, and the speed
            // is then drawn again.
            R速度 = Random.Range(200, 400);
        }
        else
        {
            R速度 = Random.Range(-200, -400);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 覆盖
        图像.GetComponent<SpriteRenderer>().sortingOrder = ((int)(transform.position.y * (-100))) + 100;

        // 位移
        transform.Translate(new Vector2(X速度, 0) * 尺寸 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.Self);
        // Y位移
        图像.Translate(new Vector2(0, Y速度) * 尺寸 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        // 旋转
        图像.Rotate(new Vector3(0, 0, R速度) * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.Self);
        // Gravity of 16 units per second squared, scaled by game speed.
        Y速度 -= 16 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // Sideways and spin speeds ease toward zero each frame.
        X速度 = Mathf.Lerp(X速度, 0, Time.deltaTime * 3);
        R速度 = Mathf.Lerp(R速度, 0, Time.deltaTime * 3);

        // 生命周期
        生命周期 -= 1.5f * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // Life starts at 3 and drops 1.5 per second at game speed 1, so it lasts 2 seconds; the
        // alpha follows the remaining life during the final 1.
        if (生命周期 <= 1f)
        {
            图像.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 生命周期);
        }
        if (生命周期 <= 0)
        {
            Destroy(gameObject);
        }

        // 落点
        if(图像.position.y < Y落点 + Y厚度 * 尺寸)
        {
            图像.position = new Vector2(图像.position.x, Y落点 + Y厚度*尺寸);
            落地次数 += 1;
            if(落地次数 == 1)
            {
                Y速度 = 3f;
            }
            if (落地次数 == 2)
            {
                Y速度 = 1.5f;
            }
        }
    }
}
