/*
 * Plays 属性_初始动画 on its armature at start and destroys the whole object when the animation fires a
 * frame event named "DEATH".
 */
using UnityEngine;
using DragonBones;

public class Data_效果动画主属性 : MonoBehaviour
{
    [Header("组件")]
    public UnityArmatureComponent Data_Arm; // 骨骼组件
    [Header("属性")]
    public string 属性_初始动画;

    // 开始方法
    void Start()
    {
        Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        Data_Arm.animation.FadeIn(属性_初始动画, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
    }

    // 更新方法
    void Update()
    {
        
    }

    // 动画相关
    private void 响应_事件响应(string type, EventObject obj)
    {
        // Other frame event names are ignored.
        if (obj.name == "DEATH")
        {
            Destroy(gameObject);
        }
    }
}
