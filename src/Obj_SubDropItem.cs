/*
 * Displays one dropped item on the client and drives its pickup. Init with arguments stores the
 * server id, drop index, position and parent drop item, then loads the name board and the model
 * asynchronously. When the model arrives, WaitBorn waits a delay that grows with the index, shows
 * the item, bounces it and plays a hover effect for its quality. Each Update runs the
 * distance-based pickup request. After EnterBag and its delay, Update hides the model and starts
 * MoveToPlayer, which flies the item to the player, hides it and deletes the parent drop item.
 */
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

/// <summary>
/// 单个掉落物品（用于显示）
/// </summary>
public class Obj_SubDropItem : ComponentBase
{
	#region 私有变量
	private int m_nServerId = 0;                    //服务器ID
	/// <summary>
	/// Sent with the server id as the index field of the pickup request, and also sets how long
	/// WaitBorn waits before showing the item.
	/// </summary>
	private int m_nIndex = 0;                       //在服务器那里是第几个掉落物
	/// <summary>
	/// Zero means the fly-to-player step has not started yet; Update sets it once so that step runs
	/// a single time.
	/// </summary>
	private float m_fTimeBeginMove = 0;             //是否获取的时间计时
	private Obj_DropItem m_DropItem = null;
	/// <summary>
	/// Real time of the last pickup attempt; it limits how often requests are sent and how long to
	/// wait before resending.
	/// </summary>
	private float m_fLastPickUpTime = 0;
	private float m_fEnterBagDelayTime = 0;            //物品进入背包的时间，为了把动画都做出来
	private float m_fCurrentWaitTime = 0;             //记录等待的时间
	private EffectLogic m_EffectLogic = null;
	/// <summary>
	/// modelObj
	/// </summary>
	private GameObject m_ModelObj = null;
	/// <summary>
	/// Stays -1 for money and for qualities not matched in WaitBorn.
	/// </summary>
	private int m_nSelfEffectId = -1;
	DropItemHeadInfo m_HeadInfo = null;
	#endregion

	#region 属性
	/// <summary>
	/// 物品的ID
	/// </summary>
	public int ItemId { get; set; }

	/// <summary>
	/// 是否发送了拾取信息
	/// </summary>
	public bool IsSendMsg { get; set; }

	/// <summary>
	/// 是否进入了背包
	/// </summary>
	public bool IsEnterBag { get; set; }

	/// <summary>
	/// 是否已经捡起了
	/// </summary>
	public bool IsPicked { get; set; }

	#endregion

	#region 方法
	public override void Awake()
	{
		m_fTimeBeginMove = 0f;
		m_nSelfEffectId = -1;
	}
	public override void Dispose()
	{
		m_DropItem = null;
		m_EffectLogic = null;
		m_ModelObj = null;
		m_HeadInfo = null;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// The root stays hidden until WaitBorn shows it; with no drop model it stays hidden, and
		// FixedUpdate never tries a pickup because m_ModelObj stays null.
		rootObj.SetActive(false);
		InitNameBoard();
		string sModelName = ItemTool.GetDropModel(ItemId);
		if (!string.IsNullOrEmpty(sModelName))
		{
			ObjManager.ReloadModel(rootObj, sModelName, this, ItemId, -1, AsycReloadDropItemModelOver);
		}
	}

	void AsycReloadDropItemModelOver(string modelName, GameObject resObj, object param1, object param2, object param3 = null)
	{
		if (null == resObj)
		{
			return;
		}
		// The item id is read back from the load callback's parameters rather than from ItemId.
		int itemId = (int)param2;
		m_ModelObj = resObj;
		m_ModelObj.transform.localScale = Vector3.one * 1.5f;
		int nQuality = ItemTool.GetItemQuality(itemId);

		// The EffectLogic is created only once, on the first model load for this object.
		if (null == m_EffectLogic)
		{
			GameObject newObj = new GameObject("EffectPoint");
			newObj.transform.parent = rootTransform;
			newObj.transform.localPosition = Vector3.zero;
			m_EffectLogic = CheckAndAddComp<EffectLogic>(rootObj);
			if (null != m_EffectLogic)
			{
				m_EffectLogic.InitEffect(rootObj);
			}
		}
		// 飘起来的效果
		this.AddAndProcessCoroutine(WaitBorn(ItemId, nQuality));

	}
	public void OnCreateDropItem(GameObject resObj, object param)
	{
		if (null == resObj)
		{
			return;
		}
		GameObject PointObj = param as GameObject;
		if (!PointObj)
		{
			return;
		}
		resObj.transform.parent = PointObj.transform;
	}

	IEnumerator WaitBorn(int itemId, int nQuality)
	{
		// Each earlier index adds 0.05, 0.1, 0.15 or 0.2 depending on its band, so items appear
		// one after another. Index 6: 0.1 + 5×0.05 + 2×0.1 = 0.55, giving a wait of 0.055 s.
		float fTime = 0.1f;
		for (int i = 0; i <= m_nIndex; i++)
		{
			if (i < 5)
				fTime += 0.05f;
			else if (i < 10)
				fTime += 0.1f;
			else if (i < 15)
				fTime += 0.15f;
			else
				fTime += 0.2f;
		}
		yield return new WaitForSeconds(0.1f * fTime);

		rootObj.SetActive(true);

		float fDestY = m_ModelObj.transform.position.y;
		// The bounce starts 2 units above the model's resting height.
		float fCurrentY = m_ModelObj.transform.position.y + 2;
		float speed = 30;
		float deltaSpeed = 150f;
		// Each pass rises, slowing by 150 per second until speed reaches 0, then falls with the
		// same acceleration until it is clamped at the resting height. The landing speed divided
		// by 2.6 becomes the next launch speed, and the bounce ends once that is 5 or less.
		// Starting at 30, this gives about three bounces.
		while (speed > 5)
		{
			while (speed > 0)
			{
				yield return new WaitForEndOfFrame();
				speed -= Time.deltaTime * deltaSpeed;
				if (speed < 0)
				{
					speed = 0;
				}
				fCurrentY += Time.deltaTime * speed;
				m_ModelObj.transform.Rotate(new Vector3(1, 1, 1) * fCurrentY * 4);
				m_ModelObj.transform.position = new Vector3(m_ModelObj.transform.position.x, fCurrentY, m_ModelObj.transform.position.z);
			}
			while (m_ModelObj.transform.position.y > fDestY)
			{
				yield return new WaitForEndOfFrame();
				speed += Time.deltaTime * deltaSpeed;
				fCurrentY -= Time.deltaTime * speed;
				if (fCurrentY < fDestY)
				{
					fCurrentY = fDestY;
				}
				m_ModelObj.transform.Rotate(new Vector3(1, 1, 1) * fCurrentY * 4);
				m_ModelObj.transform.position = new Vector3(m_ModelObj.transform.position.x, fCurrentY, m_ModelObj.transform.position.z);
			}
			speed /= 2.6f;
		}
		// Clears the spin applied during the bounce so the item rests upright.
		m_ModelObj.transform.localRotation = Quaternion.Euler(0, 0, 0);

		// Money gets no hover effect.
		if (itemId != (int)SpecialItemTypeDef.Money)
		{
			// 播放对应的特效
			switch ((EEquipQuality)nQuality)
			{
				case EEquipQuality.green:
					m_nSelfEffectId = (int)EffectCfgID.Item_Green_Hover;
					break;
				case EEquipQuality.blue:
					m_nSelfEffectId = (int)EffectCfgID.Item_Blue_Hover;
					break;
				case EEquipQuality.purple:
					m_nSelfEffectId = (int)EffectCfgID.Item_Purple_Hover;
					break;
				case EEquipQuality.red:
					m_nSelfEffectId = (int)EffectCfgID.Item_Red_Hover;
					break;
				case EEquipQuality.orange:
					m_nSelfEffectId = (int)EffectCfgID.Item_Orange_Hover;
					break;
			}

			m_EffectLogic.PlayEffect(m_nSelfEffectId);
		}
	}
	public override void Update()
	{
		if (IsEnterBag)
		{
			m_fCurrentWaitTime += Time.deltaTime;
			// With an automatic pickup the item waits 2 s here. Otherwise it moves on the next
			// frame.
			if (m_fCurrentWaitTime >= m_fEnterBagDelayTime)
			{
				if (m_fTimeBeginMove <= 0.0f)
				{
					m_fTimeBeginMove = Time.realtimeSinceStartup;
					if (m_EffectLogic != null)
					{
						Tab_ClientConfig EffectID = DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)ClientConfigDef.GetItem);
						if (null != EffectID)
						{
							m_EffectLogic.PlayEffect(EffectID.Param, null);
						}
					}
					if (m_ModelObj)
					{
						// The model is hidden and its hover effect is stopped before the item
						// flies to the player, which leaves only the pickup effect visible.
						m_ModelObj.SetActive(false);
						CloseNameBoard();
						m_EffectLogic.StopEffect(m_nSelfEffectId);
					}
					AddAndProcessCoroutine(MoveToPlayer());
				}
			}
		}
		// The pickup check runs on every Update call. It returns at once after EnterBag has set
		// IsPicked.
		FixedUpdate();
	}

	// 下述的逻辑，在update中没有不成功，只能放在这里
	public void LateUpdate()
	{
		if (null != m_HeadInfo &&
			null != m_HeadInfo.rootObj &&
			m_HeadInfo.rootObj.activeSelf &&
			m_HeadInfo.m_BillBoard != null)
		{
			m_HeadInfo.m_BillBoard.LateUpdate();
		}
	}

	IEnumerator MoveToPlayer()
	{
		float speed = 10f;
		bool move = true;
		while (move)
		{
			Obj_MainPlayer objMainPlayerr = ObjManager.Instance.MainPlayer;
			// If the player is gone, the loop ends early, but the item is still hidden and deleted
			// below.
			if (null == objMainPlayerr || !objMainPlayerr.rootObj)
				break;
			// Aims at one unit above the player's root position.
			Vector3 direction = objMainPlayerr.rootTransform.position + Vector3.up;
			float fDistanceTotal = Vector3.Distance(rootTransform.position, direction);
			rootTransform.LookAt(direction);
			float fPitch = Mathf.Min(1f, Vector3.Distance(rootTransform.position, direction) / fDistanceTotal) * 10f;
			rootTransform.rotation = rootTransform.rotation * Quaternion.Euler(Mathf.Clamp(-fPitch, -42, 42), 0f, 0f);
			float distance = Vector3.Distance(rootTransform.position,direction);
			if (distance < 0.5f)
			{
				move = false;
			}
			// Moves at 10 units per second. Each step is capped at the remaining distance so the
			// item does not overshoot, and the loop ends once it is within 0.5.
			rootTransform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, distance));
			yield return null;
		}
		rootObj.SetActive(false);
		// Resetting ItemId and IsEnterBag stops Update from repeating the fly-to-player step.
		ItemId = -1;
		IsEnterBag = false;
		if (null != m_DropItem && m_DropItem.rootObj)
			m_DropItem.Delete();
	}
	/// <summary>
	/// 每帧执行
	/// </summary>
	void FixedUpdate()
	{
		if (IsPicked)   //如果玩家已经捡起了，则不做别的动作
			return;

		if (null == m_ModelObj)
			return;

		Obj_MainPlayer objMP = ObjManager.Instance.MainPlayer;
		if (objMP != null && objMP.rootObj)
		{
			if (!IsSendMsg)
			{
				// 限制1s一次发送消息
				if(Time.realtimeSinceStartup - m_fLastPickUpTime > 1f && !objMP.IsFlying && MyUtility.GetDistance2D(objMP.Position, m_ModelObj.transform.position) < 0.8f)  
				{
					// The time is recorded before the checks below, so a full bag or an expired
					// drop is not checked again for another second.
					m_fLastPickUpTime = Time.realtimeSinceStartup;
					// 背包满了, 并且该物品不能堆叠时, 不能拾取
					if (objMP.BackPackIsFull(ItemId, true))
					{
						if (DropItemManager.Instance.IsPicking)
						{
							DropItemManager.Instance.StopPick();
						}
						return;
					}

					// A missing, destroyed or unpickable parent drop item shows a tip instead of
					// sending a request.
					if (m_DropItem == null || !m_DropItem.rootObj || !m_DropItem.IsCanPick)
					{
						MessageTipManager.ShowTips((int)MsgLocalID.DROPITEM_OVER);
						return;
					}

					SendDropItem();
					IsSendMsg = true;
				}
			}
			else
			{
				// 拾取物品0.5s未相应服务器的消息, 则需要重新发送拾取消息, 虽然会有重复, 但很大程度避免拾取失败
				if (Time.realtimeSinceStartup - m_fLastPickUpTime > 0.5f)
				{
					// Clearing the flag only allows another attempt. The 1 s rule above still
					// applies, so requests repeat about once a second until EnterBag arrives.
					IsSendMsg = false;
				}
			}
		}
	}
	/// <summary>
	/// 在场景中创建对象时调用的初始化函数
	/// </summary>
	public void Init(int nItemId, int nServerId, int nIndex, Vector3 vPosition, Obj_DropItem vDropItem)
	{
		ItemId = nItemId;
		m_nServerId = nServerId;
		m_nIndex = nIndex;
		rootTransform.position = vPosition;
		rootTransform.localRotation = Quaternion.identity;
		m_DropItem = vDropItem;
		Init();
	}
	/// <summary>
	/// 初始化头顶的名字部分
	/// </summary>
	private void InitNameBoard()
	{
		ResourceManager.LoadHeadInfoPrefab((int)HeadBoardType.DROP_ITEM_HEADINFO, rootObj, "DropItemHeadInfo", OnLoadNameBoard);
	}
	private void OnLoadNameBoard(GameObject objNameBoard)
	{
		// A name board that finishes loading after the object is gone, or after one is already
		// attached, is unloaded again.
		if (!rootObj)
		{
			ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
			return;
		}
		if (null != m_HeadInfo)
		{
			ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
			return;
		}
		if (null != objNameBoard)
		{
			m_HeadInfo = CheckAndAddComp<DropItemHeadInfo>(objNameBoard);
			m_HeadInfo.m_BillBoard = m_HeadInfo.CheckAndAddComp<BillBoard>(m_HeadInfo.m_BillBoardObj);
			m_HeadInfo.m_BillBoard.BindObj = rootObj;
			ShowNameBoard();
			m_HeadInfo.m_BillBoard.ResetBillBoardPosition();
		}
	}
	public void ShowNameBoard()
	{
		// Assumes m_HeadInfo is already set; OnLoadNameBoard calls this only after setting it.
		m_HeadInfo.rootObj.SetActive(true);
		string name = "";
		int nItemQuality = 1;
		ItemTool.GetItemNameAndQuality(ItemId, out name, out nItemQuality);
		// Only a non-empty name replaces the board's text.
		if (!string.IsNullOrEmpty(name))
		{
			m_HeadInfo.SetName(name, nItemQuality);
		}
		if (m_HeadInfo.m_BillBoard != null)
		{
			m_HeadInfo.m_BillBoard.ResetBillBoardPosition();
		}
	}
	public void CloseNameBoard()
	{
		if (null != m_HeadInfo)
			m_HeadInfo.rootObj.SetActive(false);
	}
	/// <summary>
	/// 发送掉落物品
	/// </summary>
	public void SendDropItem()
	{
		CG_ASK_PICKUP_ITEM msg = new CG_ASK_PICKUP_ITEM();
		// The server identifies the item by the drop object's id plus this item's index within
		// that drop.
		msg.objId = m_nServerId;
		msg.index = m_nIndex;
		IsSendMsg = true;
		NetworkSystem.Instance.SendMessage(msg);
	}
	public void EnterBag(bool bAuto, int nDelayCount)
	{
		// IsPicked stops further pickup checks, and IsEnterBag starts the delayed fly-to-player
		// step in Update.
		IsPicked = true;
		IsEnterBag = true;
		// An automatic pickup waits 2 s and a manual one waits 0 s. The wait is counted again from
		// zero on each call.
		m_fEnterBagDelayTime = bAuto ? 2 : 0;
		m_fCurrentWaitTime = 0f;
	}
	#endregion
}
