using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_竹笋炮手 : MonoBehaviour
{
	[Header("组件")]
	public Data_单位主属性 Data_主属性;

	[Header("物体")]
	public GameObject 物体_子弹;

	[Header("音效")]
	public List<AudioClip> 音效_攻击 = new List<AudioClip>();

	private void Start()
	{
		Manager_游戏管理器 getManager = Manager_游戏管理器.GetManager;
		if (getManager != null)
		{
			InvokeRepeating("更新_目标集判断", getManager.检测单位_时间点, getManager.检测单位_时间间隔);
			getManager.检测单位_时间点 += Time.deltaTime;
			if (getManager.检测单位_时间点 > getManager.检测单位_时间上限)
			{
				getManager.检测单位_时间点 = 0f;
			}
		}
		if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
		{
			Data_主属性.动画_当前动画 = "redy";
		}
		else
		{
			Data_主属性.动画_当前动画 = "stand";
		}
		Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);
		Update();
		Data_主属性.状态_初始化 = true;
	}

	private void Update()
	{
		更新_生命值更新();
		更新_状态更新();
		更新_动画更新();
		更新_层更新();
	}

	private void 更新_生命值更新()
	{
		if (Data_主属性.抗性_生命值 <= 0f)
		{
			Data_主属性.动画_当前动画 = "death";
		}
	}

	public void 更新_状态更新()
	{
		Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
		if (Data_主属性.状态_晕厥 > 0f)
		{
			if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
			{
				Data_主属性.动画_当前动画 = "yj";
			}
		}
		else if (Data_主属性.动画_当前动画 == "yj")
		{
			Data_主属性.动画_当前动画 = "stand";
		}
		if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
		{
			Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
		}
		if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标))
		{
			Data_主属性.判断_当前目标 = null;
		}
		switch (Data_主属性.动画_当前动画)
		{
		case "attack":
			if (Data_主属性.状态_无法攻击)
			{
				Data_主属性.动画_播放动画 = "";
				Data_主属性.动画_当前动画 = "stand";
			}
			break;
		default:
			if (Data_主属性.动画_当前动画 == "stand")
			{
				if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
				{
					Data_主属性.动画_播放动画 = "";
					Data_主属性.动画_当前动画 = "attack";
				}
			}
			else if (Data_主属性.动画_当前动画 == "stand_r" && Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
			{
				Data_主属性.动画_播放动画 = "";
				Data_主属性.动画_当前动画 = "attack";
			}
			break;
		case "death":
			break;
		}
	}

	public void 更新_动画更新()
	{
		Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
		Data_主属性.Data_Arm.transform.localPosition = new Vector2(0f, Data_主属性.移动_高度);
		if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
		{
			Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
			int num = 0;
			switch (Data_主属性.动画_播放动画)
			{
			case "attack":
				num = Random.Range(0, 2);
				break;
			case "death":
				num = Random.Range(0, 1);
				break;
			case "bhit":
				num = Random.Range(0, 1);
				break;
			case "hit":
				num = Random.Range(0, 2);
				break;
			}
			Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + num, -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
		}
		switch (Data_主属性.动画_播放动画)
		{
		case "stand":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "stand_r":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "redy":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "bhit":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "hit":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "yj":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "death":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		case "attack":
			Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
			break;
		}
	}

	public void 更新_层更新()
	{
		Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
	}

	public void 更新_目标集判断()
	{
		if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
		{
			List<Data_单位主属性> obj = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
			for (int i = 0; i < obj.Count; i++)
			{
				if (obj[i] != null && 判断_目标判断(obj[i]))
				{
					Data_主属性.判断_当前目标 = obj[i];
				}
			}
		}
	}

	private bool 判断_目标判断(Data_单位主属性 data)
	{
		if (data.抗性_生命值 <= 0f)
		{
			return false;
		}
		if (Data_主属性.判断_阵营 == data.判断_阵营)
		{
			return false;
		}
		if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程)
		{
			return false;
		}
		if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
		{
			return false;
		}
		if ((Data_主属性.移动_当前方向 > 0f) ? (data.transform.position.x < transform.position.x) : (data.transform.position.x > transform.position.x))
		{
			return false;
		}
		if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
		{
			return false;
		}
		if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
		{
			float num = 0f;
			float num2 = 0f;
			if (data.抗性_防具_生命值 > 0f)
			{
				num = data.抗性_防具_护甲;
			}
			if (Data_主属性.判断_当前目标.抗性_防具_生命值 > 0f)
			{
				num2 = Data_主属性.判断_当前目标.抗性_防具_护甲;
			}
			if (data.抗性_护甲 + num > Data_主属性.判断_当前目标.抗性_护甲 + num2)
			{
				return true;
			}
			if (data.抗性_护甲 + num < Data_主属性.判断_当前目标.抗性_护甲 + num2)
			{
				return false;
			}
			if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
			{
				return false;
			}
		}
		return true;
	}

	private void 响应_事件响应(string type, EventObject obj)
	{
		switch (obj.name)
		{
		case "ATTACK":
		{
			Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
			输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
			Data_子弹主属性 component = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.75f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
			component.判断_阵营 = Data_主属性.判断_阵营;
			输出.输出_阵营_子弹(component, component.判断_阵营);
			component.判断_当前目标 = Data_主属性.判断_当前目标;
			component.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
			float num2 = Random.Range(0.75f, 1.5f);
			component.攻击_击退 = Data_主属性.攻击_击退 * num2;
			component.攻击_力度 = Data_主属性.攻击_力度 * num2;
			component.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
			component.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
			component.判断_行 = Data_主属性.判断_行;
			component.抗性_生命值 = 1f;
			component.抗性_生命值_上限 = 1f;
			component.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0f);
			component.移动_移动速度 = 16f;
			component.判断_高度 = 0.9f;
			component.碰撞_碰撞箱上位置 = component.transform.position.x;
			component.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
			break;
		}
		case "STAND":
			if (Random.Range(0, 10) == 1)
			{
				Data_主属性.动画_当前动画 = "stand_r";
			}
			else
			{
				Data_主属性.动画_当前动画 = "stand";
			}
			break;
		case "STAND_R":
			Data_主属性.动画_当前动画 = "stand";
			break;
		case "REDY_END":
			Data_主属性.动画_当前动画 = "stand";
			break;
		case "HIT_END":
			Data_主属性.动画_当前动画 = "stand";
			break;
		case "ATTACK_END":
			Data_主属性.动画_当前动画 = "stand";
			break;
		case "DEATH":
			Destroy(gameObject);
			break;
		}
	}

	public void 事件响应_伤害(object[] A)
	{
		GameObject gameObject = (GameObject)A[1];
		float num = (float)A[2];
		float num2 = (float)A[3];
		float num3 = (float)A[4];
		float num4 = (float)A[5];
		伤害_属性类型 伤害_属性类型 = (伤害_属性类型)A[6];
		伤害_弹药类型 伤害_弹药类型 = (伤害_弹药类型)A[7];
		if (Data_主属性.抗性_防具_生命值 > 0f)
		{
			num2 -= Data_主属性.抗性_防具_力度;
		}
		if (num2 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
		{
			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "hit";
		}
		if (num2 > Data_主属性.抗性_力度 * 2f)
		{
			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "bhit";
		}
	}
}
