/*
 * Draws the 生命值 and 防具 bars of the linked Data_单位主属性, using display values that ease toward the
 * real ones so that changes animate. In each group, the front bar shows the lower of the real and
 * displayed values, the 伤害过渡 layer shows the displayed value and the 治疗过渡 layer shows the real
 * one. Which layer reveals the gap therefore depends on whether the value fell or rose.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data_生命值条 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("属性")]
    public float 属性_显示生命值 = 0;
    public float 属性_显示防具值 = 0;

    [Header("UI")]
    public Image UI_生命值条_生命值;
    public Image UI_生命值条_伤害过渡;
    public Image UI_生命值条_治疗过渡;
    public Image UI_防具_生命值;
    public Image UI_防具_伤害过渡;
    public Image UI_防具_治疗过渡;

    public Transform UI_生命值;

    void Start()
    {
        if (Data_主属性 != null)
        {
            // Seeding the display values with the current ones avoids an animation when the unit
            // spawns.
            属性_显示生命值 = Data_主属性.抗性_生命值;
            属性_显示防具值 = Data_主属性.抗性_防具_生命值;
        }
    }
    void Update()
    {
        if (PlayerPrefs.GetInt("设置_显示生命值", 1) == 1)
        {
            // Visibility follows the display values, so after healing to the cap the bars stay
            // shown until the easing catches up.
            if (属性_显示生命值 < Data_主属性.抗性_生命值_上限 || 属性_显示防具值 < Data_主属性.抗性_防具_生命值上限)
                UI_生命值.gameObject.SetActive(true);
            else
                UI_生命值.gameObject.SetActive(false);
        }
        else
        {
            UI_生命值.gameObject.SetActive(false);
        }
            
        if (Data_主属性 != null)
        {
            UI_生命值.localScale = Data_主属性.transform.localScale;
            if (UI_生命值条_生命值 != null)
            {
                // Example with a 上限 of 100: a drop from 80 to 50 sets this fill to 0.5 at once
                // while 伤害过渡 shrinks from 0.8. A rise from 50 to 80 lets this fill grow while 治疗过渡
                // jumps to 0.8.
                if (Data_主属性.抗性_生命值 < 属性_显示生命值)
                {
                    UI_生命值条_生命值.fillAmount = Data_主属性.抗性_生命值 / Data_主属性.抗性_生命值_上限;
                }
                else
                {
                    UI_生命值条_生命值.fillAmount = 属性_显示生命值 / Data_主属性.抗性_生命值_上限;
                }
               
            }
            if (UI_生命值条_伤害过渡 != null)
            {
                UI_生命值条_伤害过渡.fillAmount = 属性_显示生命值 / Data_主属性.抗性_生命值_上限;
            }
            if (UI_生命值条_治疗过渡 != null)
            {
                UI_生命值条_治疗过渡.fillAmount = Data_主属性.抗性_生命值 / Data_主属性.抗性_生命值_上限;
            }
            // Eases by 3 * deltaTime of the gap per frame and snaps once within 1, so it lands
            // exactly on the real value instead of approaching it forever. The 防具 group below
            // repeats these steps.
            属性_显示生命值 = Mathf.Lerp(属性_显示生命值, Data_主属性.抗性_生命值, Time.deltaTime * 3);
            if (Mathf.Abs(Data_主属性.抗性_生命值 - 属性_显示生命值) < 1)
            {
                属性_显示生命值 = Data_主属性.抗性_生命值;
            }
            if (属性_显示生命值 < 0)
            {
                属性_显示生命值 = 0;
            }
            if (UI_防具_生命值 != null)
            {
                if (Data_主属性.抗性_防具_生命值 < 属性_显示防具值)
                {
                    UI_防具_生命值.fillAmount = Data_主属性.抗性_防具_生命值 / Data_主属性.抗性_防具_生命值上限;
                }
                else
                {
                    UI_防具_生命值.fillAmount = 属性_显示防具值 / Data_主属性.抗性_防具_生命值上限;
                }
            }
            if (UI_防具_伤害过渡 != null)
            {
                UI_防具_伤害过渡.fillAmount = 属性_显示防具值 / Data_主属性.抗性_防具_生命值上限;
            }
            if (UI_防具_治疗过渡 != null)
            {
                UI_防具_治疗过渡.fillAmount = Data_主属性.抗性_防具_生命值 / Data_主属性.抗性_防具_生命值上限;
            }
            属性_显示防具值 = Mathf.Lerp(属性_显示防具值, Data_主属性.抗性_防具_生命值, Time.deltaTime * 3);
            if (Mathf.Abs(Data_主属性.抗性_防具_生命值 - 属性_显示防具值) < 1)
            {
                属性_显示防具值 = Data_主属性.抗性_防具_生命值;
            }
            if (属性_显示防具值 < 0)
            {
                属性_显示防具值 = 0;
            }
        }
    }
}
