/*
 * Builds the inlay section of an equipment tip: up to four gem slots, each gem's attribute and
 * refinement lines, any strengthen bonus lines, and their vertical layout. Init drives the flow.
 * GetSlotArray picks the slot data source, which is the local inlay data, the shown item, or a
 * matching entry from another player's shown equipment. InitStrengthenAttr adds the strengthen
 * lines, and GetSortedSlotList orders the slots before each one is filled. Init accumulates
 * ContentHeight and AddCombatPower for the caller to read afterwards. Awake must run before Init,
 * because Init uses the slot objects that Awake binds.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using System.Text;
using Games.Item;
using System;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using System.Linq;
using ixlavo.hotfix;


//装备的镶嵌界面
public class DiamondInlayedTips : ComponentBase{

  
	/// <summary>
	/// 1个插槽
	/// </summary>
	public GameObject m_Diamond1;

	/// <summary>
	/// 2个插槽
	/// </summary>
	public GameObject m_Diamond2;

	/// <summary>
	/// 3个插槽
	/// </summary>
	public GameObject m_Diamond3;

	/// <summary>
	/// 4个插槽
	/// </summary>
	public GameObject m_Diamond4;


	/// <summary>
	/// 属性标签
	/// </summary>
	public GameObject m_prfbPropertyLineLabel;


	/// <summary>
	/// Line
	/// </summary>
	public GameObject m_Line;


	/// <summary>
	/// Parent for the strengthen bonus lines; InitStrengthenAttr adds label children here and
	/// repositions its UIGrid.
	/// </summary>
	public GameObject m_DiamondStrengthenAttr;

	/// <summary>
	/// 镶嵌中高度（初始高度35f）
	/// </summary>
	public float ContentHeight{ get; set; }


	/// <summary>
	/// 累计战斗力
	/// </summary>
	public float AddCombatPower { get; set; }


    /// <summary>
    /// Set at the start of Init from the player data pool; used to adjust the equip point and to
    /// count each gem's properties.
    /// </summary>
    InlayData inlayData;

	public override void Awake()
	{
		SetAttributes();
	}

        

	//设置界面元素白名单
	private void SetAttributes(){
        // Reads fixed positions of the AttributeList, so the list must hold at least seven objects
        // in this order: four slots, the label prefab, the separator line and the strengthen
        // container.
        AttributeList attList = GetAttrList();
		m_Diamond1 = attList.m_lstGameObj[0];
		m_Diamond2 = attList.m_lstGameObj[1];
		m_Diamond3 = attList.m_lstGameObj[2];
		m_Diamond4 = attList.m_lstGameObj[3];
		m_prfbPropertyLineLabel = attList.m_lstGameObj[4];
		m_Line=attList.m_lstGameObj [5];
		m_DiamondStrengthenAttr=attList.m_lstGameObj [6];
	}


    public void Init(CItem vEquipItem, ShowItem vItem, bool bIsCompare = false,int nVipLvl_Other=0)
    {
        inlayData = GameManager.gameManager.PlayerDataPool.InlayData;

		// The adjusted equip point is the key for the DiamondSet row and for every slot unlock
		// check below.
		int EquipPoint = inlayData.AdjustEquipPoint(vEquipItem);

		SMDEquipInlayUnit m_data = new SMDEquipInlayUnit();

		GetSlotArray(vEquipItem, EquipPoint, vItem, out m_data);
		
		//强化属性部分
		int nTotal=InitStrengthenAttr(EquipPoint, vEquipItem, m_data);

		// Moves the first slot down 18 units per strengthen line, so two lines shift it by -36.
		// Every later slot is placed relative to this position. The shift is added to the current
		// position, so it adds up over repeated Init calls on the same object.
		m_Diamond1.transform.localPosition+=new Vector3(0,-18*nTotal,0);
		//计算镶嵌中高度，
		ContentHeight =35f;
		
		// Reset here and then increased once for each gem attribute line drawn below; refinement
		// lines add nothing to it.
		AddCombatPower = 0;

		Shark.Tab_DiamondSet nCount = DataInstance<Tab_DiamondSet>.Instance.GetDataById (EquipPoint);
		// Without a DiamondSet row for the equip point, no slot is drawn and ContentHeight stays
		// at 35.
		if (nCount == null)
			return;
		int i = 0;
		// The four slot objects are written into this array whatever SlotNum is, so it holds at
		// least four entries.
		GameObject[] diamondIns = new GameObject[Math.Max(nCount.SlotNum, 4)];
		diamondIns[i++] = m_Diamond1;
		diamondIns[i++] = m_Diamond2;
		diamondIns[i++] = m_Diamond3;
		diamondIns[i++] = m_Diamond4;

		Tab_CommonItem commonItem = null;
		Tab_DiamondBase diamondBase = null;
		int unLockSlotNum = 0;//已解锁的插槽数量
		GrayUISprite icon;
		UIGrid grid;
		UILabel label = null;
		GameObject diamond;
		GameObject m_labelObj;

		// 如果数据为空则构建默认数据
		if (m_data == null) {
			// A null source from GetSlotArray becomes four empty slots, so the sorting and the
			// strengthen count still see four entries.
			m_data = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit ();
			for (int n = 0; n < 4; n++) {
				m_data.SlotArray.Add (0);
			}
		}



		List<KeyValuePair<int, int>> sortedList = null;
		// When viewing your own tips, an item whose guid is not in the equip pack counts as a
		// compare view, so its gems are replaced by empty slots below.
		if (GameManager.gameManager.OtherPlayerData.IsOtherTips==false && GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipItem.ItemGuid) == -1) {
			//tips里的镶嵌，不显示镶嵌石强化等级
			bIsCompare = true;
		}

		// A negative guid or a compare view sorts four zeros, so each unlocked slot shows the
		// empty-slot text instead of gems.
		if (vEquipItem.ItemGuid < 0 || bIsCompare) {
			List<int> lstZero = new List<int> ();
			for (int n = 0; n < 4; n++) {
				lstZero.Add (0);
			}
			sortedList = GetSortedSlotList (vEquipItem, EquipPoint, vItem, lstZero, nVipLvl_Other);
		}
		else {
			sortedList = GetSortedSlotList (vEquipItem, EquipPoint, vItem, m_data.SlotArray, nVipLvl_Other);
		}

		StringBuilder sb = new StringBuilder ();

		// The sorted list has one entry per index of the slot list passed in, keyed by slot index
		// with the gem item id as value. Entry i is drawn into the i-th slot object.
		var sortedLstCount = sortedList.Count;
		// Running height of the property lines drawn so far; it offsets each following slot and is
		// finally added to ContentHeight.
		float nEquipHeight = 0;
        
		for (i = 0; i < sortedLstCount; i++) {
			diamond = diamondIns[i];

			grid = diamond.transform.Find ("Grid").GetComponent<UIGrid> ();
			icon = diamond.transform.Find ("ItemIcon").GetComponent<GrayUISprite> ();

			// Unlike the first passes of GetSortedSlotList, this unlock check also passes the
			// shown item and nVipLvl_Other.
			if (InlayData.IsSlotUnLock (vEquipItem, EquipPoint, sortedList [i].Key, vItem, nVipLvl_Other)) {
				unLockSlotNum++;

				// A value of 0 marks an empty slot.
				if (sortedList [i].Value != 0) {
					commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById (sortedList [i].Value);
					// An unknown item id leaves diamondBase null, so the slot shows no gem lines.
					diamondBase = commonItem != null ? DataInstance<Tab_DiamondBase>.Instance.GetDataById (commonItem.Id) : null;

					if (commonItem != null && diamondBase != null) {
						m_labelObj = NGUITools.AddChild (grid.gameObject, m_prfbPropertyLineLabel, true);
						m_labelObj.SetActive (true);
						label = m_labelObj.GetComponent<UILabel> ();
						label.text = commonItem.Name;

						// Picks icon and name colour from the hundred-thousands digit of the item
						// id. For 2312345: 2312345 % 1000000 = 312345, and 312345 / 100000 = 3, so
						// the second branch applies. For 2012345 the digit is 0, so the first
						// branch applies.
						if (commonItem.Id % 1000000 / 100000 == 0) {
							icon.spriteName = "tipicon_11";
							label.color = Utils.GetColorByString("00FB62");
						}
						else {
							icon.spriteName = "tipicon_12";
							label.color = Utils.GetColorByString ("EB2422");
						}

						// Number of attribute entries to scan; entries of -1 are skipped and draw
						// no line.
						int sameProptyCount = inlayData.GetPropertyCount (diamondBase);

						for (int j = 0; j < sameProptyCount; j++) {
							if (diamondBase.AttributeIDList [j] != -1) {
								m_labelObj = NGUITools.AddChild (grid.gameObject, m_prfbPropertyLineLabel, true);
								m_labelObj.SetActive (true);
								label = m_labelObj.GetComponent<UILabel> ();
								sb.Remove (0, sb.Length);
								// Attribute names are dictionary lookups keyed "#{id}"; the
								// builder is cleared before each reuse.
								string typeId = StrDictionary.GetClientDictionaryString (sb.Append ("#{").Append (diamondBase.AttributeIDList [j]).Append ("}").ToString ());
								sb.Remove (0, sb.Length);
								sb.Append (typeId).Append ("+").Append (UIManager.GetAttrValueTxt (diamondBase.AttributeValueList [j], (EPropertyType)diamondBase.AttributeIDList [j]));
								label.text = sb.ToString ();
								AddCombatPower += MyUtility.CalcCombatPowerByAdd (diamondBase.AttributeValueList [j], diamondBase.AttributeIDList [j]);
							}
						}
						///////////锤炼/////////
						var lstChuileInfo = m_data.CuiLianArray;
						// Without refinement data for this slot no refinement line is shown.
						var nCuiliLvl = 0;
						// The refinement level is read by slot index (the key), not by sorted
						// position, and only when the array is long enough to hold that index.
						if (!(lstChuileInfo == null || lstChuileInfo.Count == 0 || sortedList [i].Key >= lstChuileInfo.Count))
							// 锤炼等级
							nCuiliLvl = m_data.CuiLianArray [sortedList [i].Key];
						if (nCuiliLvl > 0) {
							Tab_DiamondCuiLian cuiLianDB = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById (nCuiliLvl);
							if (cuiLianDB == null)
								return;
							m_labelObj = NGUITools.AddChild (grid.gameObject, m_prfbPropertyLineLabel, true);
							m_labelObj.SetActive (true);
							label = m_labelObj.GetComponent<UILabel> ();
							sb.Remove (0, sb.Length);
							string typeId = StrDictionary.GetClientDictionaryString (sb.Append ("#{").Append (diamondBase.AttributeIDList [0]).Append ("}").ToString ());
							sb.Remove (0, sb.Length);
							string typeDiamondCuili = sb.Append ("[10FF00FF]").Append (StrDictionary.GetSimpleString (1663357)).Append ("[-]").ToString ();	// 宝石锤炼
							sb.Remove (0, sb.Length);
							// The refinement bonus scales the gem's first attribute by the table
							// entry for the gem's set type (1-based), in parts of 10000. A value
							// of 200 with an entry of 500 gives 200 * 500 / 10000 = 10.
							sb.Append (typeDiamondCuili).Append (" ").Append (typeId).Append ("+").Append (UIManager.GetAttrValueTxt (diamondBase.AttributeValueList [0] * cuiLianDB.AttrValueList [diamondBase.SetType - 1] / 10000, (EPropertyType)diamondBase.AttributeIDList [0]));
							label.text = sb.ToString ();
						}
					}
				}
				else {
					m_labelObj = NGUITools.AddChild (grid.gameObject, m_prfbPropertyLineLabel, true);
					m_labelObj.SetActive (true);
					label = m_labelObj.GetComponent<UILabel> ();
					label.text = StrDictionary.GetClientDictionaryString ("#{1667110}");
					UIManager.SetLabelColor (label, "[c4c4c4FF]");
					icon.gameObject.SetActive (false);
				}
				// Stacks each drawn slot under the first one by the height of the lines already
				// drawn. After three lines of 25 units, the next slot sits 75 below.
				diamond.transform.localPosition = m_Diamond1.transform.localPosition - new Vector3 (0, nEquipHeight);
			} else {
				// Index 3 is the only locked slot still shown, with its Lock overlay and the
				// V5Label child active; other locked slots are hidden.
				if (sortedList [i].Key == 3) {
					//V5解锁镶嵌石
					m_labelObj = NGUITools.AddChild (grid.gameObject, m_prfbPropertyLineLabel, true);
					m_labelObj.SetActive (true);
					label = m_labelObj.GetComponent<UILabel> ();
					label.text = StrDictionary.GetClientDictionaryString ("#{1667110}");
					m_labelObj.transform.Find ("V5Label").gameObject.SetActive (true);
					diamond.transform.Find ("Lock").gameObject.SetActive (true);
					UIManager.SetLabelColor (label, "[c4c4c4FF]");
					icon.gameObject.SetActive (false);
					diamond.transform.localPosition = m_Diamond1.transform.localPosition - new Vector3 (0, nEquipHeight);
				} else {
					diamond.SetActive (false);
				}
			}
            
			// Slots hidden above still add their grid's child count to the running height.
			nEquipHeight += (grid.transform.childCount) * grid.cellHeight;
			grid.Reposition();
		}

		// Adds 40 below the last slot, places the separator line there, and totals ContentHeight.
		// Three lines of 25 give 75 + 40 = 115, and ContentHeight becomes 35 + 115 = 150.
		nEquipHeight += 40f;
		m_Line.transform.localPosition = new Vector3 (0, -nEquipHeight, 0);
		ContentHeight += nEquipHeight;


		sb = null;

    }


    /// <summary>
    /// 
    /// </summary>
    /// <param name="vEquipItem">Equip item.</param>
    /// <param name="nEquipPoint">Equip point.</param>
    /// <param name="vItem">V item.</param>
    /// <param name="lstSlot">LST slot.</param>
    /// <param name="nVipLvl_Other">如果是TIPS中，那么不考虑主角的VIP等级，而是用被show装备的主角的VIP等级</param>
    /// <returns>The sorted slot list.</returns>
	List<KeyValuePair<int, int>> GetSortedSlotList(CItem vEquipItem, int nEquipPoint,ShowItem vItem, List<int> lstSlot,int nVipLvl_Other=0){
		// Orders slots in three ascending passes: unlocked slots holding a gem, then unlocked
		// empty slots, then every remaining index. With slots [0, A, 0, 0] and only slot 3 locked,
		// the order is 1, 0, 2, 3. These passes check unlock without the shown item or VIP level.
		List<int> clientList = new List<int> ();

		int count = 0;


		//优先V5（4插槽），再有镶嵌的插槽 -- 展示装备的
		count = 0;
		for (; count < lstSlot.Count; count++) {
			if (lstSlot [count] != 0 && InlayData.IsSlotUnLock (vEquipItem, nEquipPoint, count, null))
				//近展示给对方看
				clientList.Add (count);
		}
		//优先V5（4插槽），再无镶嵌的插槽--展示对方的
		count = 0;
		for (; count < lstSlot.Count; count++) {
			if (lstSlot [count] == 0 && InlayData.IsSlotUnLock (vEquipItem, nEquipPoint, count, null))
				//近展示给对方看
				clientList.Add (count);
		}

        //再是没解锁的插槽 // 不对应客户端镶嵌界面插槽的顺序
		count = 0;
		for (; count < lstSlot.Count; count++) {
			if (clientList.IndexOf (count) == -1)
				clientList.Add (count);
		}
        
        

		//转换成cur(key,value)
		Dictionary<int, int> slotDic = new Dictionary<int, int> ();
		count = 0;
		for (; count < clientList.Count; count++) {
			// Regroups the order. Indices that are unlocked under the shown item and VIP level
			// come first, and so does index 3 whatever its state, all keeping their relative
			// order. The second loop appends the remaining locked indices, so each index appears
			// exactly once.
			if (InlayData.IsSlotUnLock (vEquipItem, nEquipPoint, clientList [count], vItem, nVipLvl_Other)||clientList[count]==3) {
				slotDic.Add (clientList [count], lstSlot [clientList [count]]);	
			}
		}
		count = 0;
		for (; count < clientList.Count; count++) {
			if (!InlayData.IsSlotUnLock (vEquipItem, nEquipPoint, clientList [count], vItem, nVipLvl_Other) && slotDic.ContainsKey (clientList [count]) == false) {
				slotDic.Add (clientList [count], lstSlot [clientList [count]]);	
			}
		}
			

		// ToList returns the pairs in the dictionary's enumeration order, which after adds only
		// follows insertion order.
		return slotDic.ToList ();
	}




	/// <summary>
	/// 获取插槽数据 和镂刻数据
	/// </summary>
	/// <param name="vEquipItem">Diamond item.</param>
	/// <param name="nEquipPoint">Diamond item.</param>
	/// <param name="vItem">Diamond item.</param>

	void GetSlotArray(CItem vEquipItem, int nEquipPoint,ShowItem vItem,out GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit lstSlot){
		// Leaves lstSlot null when no DiamondSet row exists; Init then substitutes four empty
		// slots.
		Shark.Tab_DiamondSet nCount = DataInstance<Tab_DiamondSet>.Instance.GetDataById(nEquipPoint);
		lstSlot = null;
		if (nCount != null) {
			// In your own view, the shown item's gems are used when an item is given; otherwise
			// the local inlay data for the equip point is used.
			if (!GameManager.gameManager.OtherPlayerData.IsOtherTips) {
				InlayData lstSlotInfo = GameManager.gameManager.PlayerDataPool.InlayData;
				lstSlot = vItem == null ? lstSlotInfo.m_Data [nEquipPoint] : vItem.Diamond;
			} else {
				//如果是装备 那么从客户端去取数据
                if (vItem.Equip.IsMyEquip()) {
					// In another player's tip, but for your own equipment: the shown item's gems
					// are preferred, with local inlay data as the fallback.
					InlayData lstSlotInfo = GameManager.gameManager.PlayerDataPool.InlayData;
					lstSlot = vItem==null || vItem.Diamond==null ? lstSlotInfo.m_Data [nEquipPoint] : vItem.Diamond;
				} else {
					//不是本人的装备，
					//如果为挂机中对方数据，那么取数据为挂机中列表的（可能有网络包更新）
                    List<ChatShowEquip> lstShowEquip = GameManager.gameManager.OtherPlayerData.ShowEquipList;
					// For someone else's equipment, the entry in the shown-equipment list with the
					// same guid wins. If the list is non-empty but has no match, lstSlot stays
					// null. With no list at all, the shown item's gems are used.
					if (lstShowEquip != null&&lstShowEquip.Count>0) {
						//从网络数据里取最新的
						for (int i = 0; i < lstShowEquip.Count; i++) {
							if (lstShowEquip [i].Equip != null && lstShowEquip [i].Equip.ItemGuid == vEquipItem.ItemGuid) {
								ChatShowEquip chatEquip = lstShowEquip [i];
								lstSlot = chatEquip.EquipInlayUnit;
								break;
							}
						}
					} else {
						//不存在网络数据，取本地玩家数据
						if (vItem != null) {
							lstSlot = vItem.Diamond;
						}
					}
				}
			}
		}
	}



	/// <summary>
	/// 强化属性
	/// </summary>
	/// <returns>The strengthen attr.</returns>
	/// <param name="EquipPoint">Equip point.</param>
	/// <param name="vEquipItem">V equip item.</param>
	/// <param name="m_data">M data.</param>
	int InitStrengthenAttr(int EquipPoint, CItem vEquipItem,GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit m_data){
		// Returns the number of strengthen lines added. It returns 0 without adding any unless all
		// of these hold: the item is in the player's equip pack, its strengthen level is above 0,
		// both table rows exist, and at least one unlocked slot holds a known gem.
		if (m_data == null) {
			return 0;
		}

		//检测是否是自己的装备
		bool IsMyEquip = false;
		for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipPack.ItemList.Count; i++) {
			if (GameManager.gameManager.PlayerDataPool.EquipPack.ItemList [i].ItemGuid == vEquipItem.ItemGuid) {
				IsMyEquip = true;
				break;
			}
		}
		if (IsMyEquip == false)
			return 0;

		int nStrengLvl = (m_data.StrengthenLvlSpecified == true) ? m_data.StrengthenLvl : 0;
		if (nStrengLvl == 0)
			return 0;

		Shark.Tab_DiamondSet diamondSetTab = DataInstance<Tab_DiamondSet>.Instance.GetDataById (EquipPoint);
		if (diamondSetTab == null)
			return 0;

		// The strengthen row id combines the first slot type with the level, so type 3 at level 7
		// gives 3 * 10000 + 7 = 30007.
		Shark.Tab_DiamondStrengthen diamondStrengthTab = DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById (diamondSetTab.SlotTypeList [0] * 10000 + nStrengLvl);
		if (diamondStrengthTab == null)
			return 0;

		int count = 0;
        
		int nDiamondCnt = 0;
		//检查镶嵌石是否存在
		for (int n = 0; n < m_data.SlotArray.Count; n++) {
			int nDiamondId = m_data.SlotArray [n];
			// A slot counts toward the bonus only if it is unlocked and its id has a DiamondBase
			// row.
			bool IsLocked = !InlayData.IsSlotUnLock (vEquipItem, EquipPoint, n, null);
			Tab_DiamondBase diamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById (nDiamondId);
			if (!IsLocked && diamondBase != null) {
				nDiamondCnt++;
			}
		}
		if (nDiamondCnt == 0) {
			return 0;
		}

		for (int i = 0; i < diamondStrengthTab.AttrIdList.Count; i++) {
			if (diamondStrengthTab.AttrIdList [i] >= 0) {
				count++;
				GameObject strengAttrObj=NGUITools.AddChild (m_DiamondStrengthenAttr.gameObject, m_prfbPropertyLineLabel, true);
				strengAttrObj.SetActive (true);

				// Each shown bonus is the table amount times the number of counted gems, so 15
				// with three gems shows 45.
				strengAttrObj.GetComponent<UILabel> ().text = StrDictionary.GetClientDictionaryString ("#{4663}",
					StrDictionary.GetClientDictionaryString ("#{" + diamondStrengthTab.AttrIdList [i]+ "}"), 
					(diamondStrengthTab.AttrNumList [i] * nDiamondCnt).ToString ());
				
			}
		}
        
        
		m_DiamondStrengthenAttr.GetComponent<UIGrid> ().Reposition ();

		return count;
	}



	/// <summary>
	/// Hides the separator line that Init positions.
	/// </summary>
	public void CloseLine(){
		m_Line.SetActive (false);
	}

}
