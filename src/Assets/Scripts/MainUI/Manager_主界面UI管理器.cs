/*
 * Start turns off whichever toggle doesn't match the saved 设置_英语 value (default 0), while 状态_语言设定
 * blocks 事件_语言切换. After that, a language change saves the value and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Manager_主界面UI管理器 : MonoBehaviour
{
    [Header("UI")]
    public Toggle UI_选项框_语言_简体中文;
    public Toggle UI_选项框_语言_English;

    [Header("状态")]
    public bool 状态_语言设定 = true;
    void Start()
    {
        if(PlayerPrefs.GetInt("设置_英语") == 1)
        {
            UI_选项框_语言_简体中文.isOn = false;
        }
        else
        {
            UI_选项框_语言_English.isOn = false;
        }
        状态_语言设定 = false;
    }
    void Update()
    {

    }
    public void 事件_场景切换(string 场景名)
    {
        SceneManager.LoadScene(场景名);
    }
    public void 事件_语言切换(int 英语)
    {
        if (状态_语言设定 == false)
        {
            PlayerPrefs.SetInt("设置_英语", 英语);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
