using UnityEngine;
using UnityEngine.UI;

public class Data_文字翻译 : MonoBehaviour
{
    Text UI_文字;
    public string 翻译En;
    // Start is called before the first frame update
    void Start()
    {
        UI_文字 = transform.GetComponent<Text>();
        // Only a stored 1 switches to English; a missing key reads 0 and keeps the existing text.
        // Checked once at Start.
        if(PlayerPrefs.GetInt("设置_英语",0) == 1)
        {
            UI_文字.text = 翻译En;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
