/*
 * Each frame shows or hides the visual child by the 设置_显示效果 preference (default 1 shows it), and
 * keeps the effect on its unit while 状态_Buff_绿化带 is above zero.
 */
using UnityEngine;

public class Buff_绿化带效果 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("设置_显示效果", 1) == 1)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }

        // Unity's null check is also true for a destroyed unit, so the effect removes itself once
        // the unit is gone or the buff count reaches zero.
        if (Data_主属性 != null)
        {
            if (Data_主属性.状态_Buff_绿化带 > 0)
            {
                transform.position = Data_主属性.transform.position;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }

    }
}
