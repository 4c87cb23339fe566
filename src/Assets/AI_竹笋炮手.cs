/*
 * Drives one stationary shooter unit whose state lives in a shared Data_单位主属性 component. Each
 * frame it checks health, advances a string-keyed animation state machine, and refreshes facing,
 * clip speed and draw order. Target scanning runs on a staggered repeating timer and keeps the
 * best enemy in the same row. Shots are fired only when the DragonBones armature raises an ATTACK
 * frame event; clip-end events send the state back to "stand", and DEATH destroys the object.
 * Incoming damage messages can interrupt the unit with "hit" or "bhit".
 */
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
		Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
		if (游戏管理器 != null)
		{
			// Every new unit starts its scans at the manager's shared time point. The point then
			// moves on by one frame's deltaTime and wraps to 0 past the limit, so units spawned
			// together scan at different moments.
			InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
			游戏管理器.检测单位_时间点 += Time.deltaTime;
			if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
			{
				游戏管理器.检测单位_时间点 = 0f;
			}
		}
		// A first-time spawn outside sandbox mode plays the "redy" intro; its REDY_END event later
		// switches to "stand".
		if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
		{
			Data_主属性.动画_当前动画 = "redy";
		}
		else
		{
			Data_主属性.动画_当前动画 = "stand";
		}
		Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
		// Calling Update once here applies the starting clip, scale and sorting before the first
		// rendered frame.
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
		// Stun shows "yj" unless death or a hit reaction is playing; once the stun ends, "yj"
		// falls back to "stand".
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
			// The cooldown charges scaled by animation and game speed. With all factors at 1 and a
			// limit of 2, charging takes 2 seconds.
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
				// Clearing 动画_播放动画 makes it differ from the current state, so 更新_动画更新 starts the
				// attack clip on the same frame.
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
		// A clip starts only when the state changes. The variant number is appended to the name;
		// because the int Random.Range excludes its maximum, "attack" becomes "attack0" or
		// "attack1", while "death" and "bhit" always get 0.
		if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
		{
			Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
			int 变体 = 0;
			switch (Data_主属性.动画_播放动画)
			{
			case "attack":
				变体 = Random.Range(0, 2);
				break;
			case "death":
				变体 = Random.Range(0, 1);
				break;
			case "bhit":
				变体 = Random.Range(0, 1);
				break;
			case "hit":
				变体 = Random.Range(0, 2);
				break;
			}
			Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + 变体, -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
		}
		// Clip speed is re-randomised between 0.8 and 1.2 on every frame. "attack" uses the attack
		// speed factor, and all other states use the movement factor.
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
		// Lower units draw in front; for example, y = 1.5 gives sorting order -150.
		Data_主属性.Data_Arm.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
	}

	public void 更新_目标集判断()
	{
		// The scan runs only when the cooldown is full and the row is nonzero. Each accepted unit
		// becomes the current target, and later units are compared against it, so the loop ends on
		// the best candidate.
		if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
		{
			List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
			for (int i = 0; i < 单位集.Count; i++)
			{
				if (单位集[i] != null && 判断_目标判断(单位集[i]))
				{
					Data_主属性.判断_当前目标 = 单位集[i];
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
		// Range is measured to the target's edge. At distance 5, with radius 0.5 and size 1, the
		// gap is 4.5; against a range of 4 × 1 = 4, the unit is rejected.
		if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
		{
			return false;
		}
		// Against an existing target, higher total armour wins. Armour-piece armour counts only
		// while that piece has health, and ties go to the strictly nearer edge.
		if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
		{
			float 防具护甲 = 0f;
			float 当前目标防具护甲 = 0f;
			if (data.抗性_防具_生命值 > 0f)
			{
				防具护甲 = data.抗性_防具_护甲;
			}
			if (Data_主属性.判断_当前目标.抗性_防具_生命值 > 0f)
			{
				当前目标防具护甲 = Data_主属性.判断_当前目标.抗性_防具_护甲;
			}
			if (data.抗性_护甲 + 防具护甲 > Data_主属性.判断_当前目标.抗性_护甲 + 当前目标防具护甲)
			{
				return true;
			}
			if (data.抗性_护甲 + 防具护甲 < Data_主属性.判断_当前目标.抗性_护甲 + 当前目标防具护甲)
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
			// Resetting the cooldown to a small random value keeps units that fire together from
			// staying in sync.
			Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
			输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
			// The bullet spawns 0.75 units ahead of the shooter in its facing direction.
			Data_子弹主属性 子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.75f, 0f), Quaternion.identity).GetComponent<Data_子弹主属性>();
			子弹.判断_阵营 = Data_主属性.判断_阵营;
			输出.输出_阵营_子弹(子弹, 子弹.判断_阵营);
			子弹.判断_当前目标 = Data_主属性.判断_当前目标;
			子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
			// One shared random ratio scales both knockback and force, so the two vary together.
			float 随机比例 = Random.Range(0.75f, 1.5f);
			子弹.攻击_击退 = Data_主属性.攻击_击退 * 随机比例;
			子弹.攻击_力度 = Data_主属性.攻击_力度 * 随机比例;
			子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
			子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
			子弹.判断_行 = Data_主属性.判断_行;
			子弹.抗性_生命值 = 1f;
			子弹.抗性_生命值_上限 = 1f;
			子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0f);
			子弹.移动_移动速度 = 16f;
			子弹.判断_高度 = 0.9f;
			子弹.碰撞_碰撞箱上位置 = 子弹.transform.position.x;
			子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1f, 1f);
			break;
		}
		case "STAND":
			// On each STAND event there is a one-in-ten chance of playing the idle variant.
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
		GameObject 攻击者 = (GameObject)A[1];
		float 伤害 = (float)A[2];
		float 力度 = (float)A[3];
		float 击退 = (float)A[4];
		float 方向 = (float)A[5];
		伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
		伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
		// An armour piece with health reduces the incoming force. With a resistance of 10 and a
		// force of 25, the first check sets "hit" and the second overrides it with "bhit".
		if (Data_主属性.抗性_防具_生命值 > 0f)
		{
			力度 -= Data_主属性.抗性_防具_力度;
		}
		if (力度 > Data_主属性.抗性_力度 && Data_主属性.动画_当前动画 != "bhit")
		{
			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "hit";
		}
		if (力度 > Data_主属性.抗性_力度 * 2f)
		{
			Data_主属性.动画_播放动画 = "";
			Data_主属性.动画_当前动画 = "bhit";
		}
	}
}
