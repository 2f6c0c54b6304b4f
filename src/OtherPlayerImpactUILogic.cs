/*
 * Shows up to twelve buff icons for another player, built from server SMDImpactData. Init replaces
 * the private list, and AddImpact updates an entry or appends one; both sort by the table SortId
 * and then redraw. DeleteImpact removes an entry and redraws without sorting. UpdateImpact reuses
 * grid children or creates bare sprite objects for the icons. Awake clears ImpactAtlas and
 * ImpactList, so they need to be set before any of these calls.
 */
using System;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using UnityEngine;
using Games.ImpactModle;

public class OtherPlayerImpactUILogic : ComponentBase
{
	public UIAtlas ImpactAtlas;
	public UIGrid ImpactList;

	/// <summary>
	/// Edge length given to newly created icon sprites; reused sprites keep their size.
	/// </summary>
	public int Width = 16;

	List<ClientImpactInfo> m_ImpactInfo = null;

	//------------------------------------------------------
	public override void Awake()
	{
		var pAtl = rootObj.GetComponent <AttributeList>();
		
		ImpactAtlas = null;
		ImpactList = null;
		Width = 16;
		m_ImpactInfo = new List<ClientImpactInfo>();
	}
	//------------------------------------------------------
	public override void Dispose()
	{
		ImpactAtlas = null;
		ImpactList = null;
	}

	//------------------------------------------------------
	private List<ClientImpactInfo> ImpactInfo
	{
		get
		{
			return m_ImpactInfo;
		}
	}

    

	//------------------------------------------------------
	public void Init(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData> lstImpactInfo)
	{
		m_ImpactInfo.Clear();
		for(int i=0;i<lstImpactInfo.Count;i++)
		{
			ClientImpactInfo info = new ClientImpactInfo(lstImpactInfo[i]);
			m_ImpactInfo.Add(info);
		}

		ResetImpact();
	}
	//------------------------------------------------------
	public void AddImpact(GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData vImpactInfo)
	{
		bool bAdd = false;
		// The first entry with the same ImpactId is refreshed in place instead of being added
		// twice.
		for (int i = 0; i < m_ImpactInfo.Count; i++)
		{
			if (m_ImpactInfo[i].ImpactId == vImpactInfo.ImpactId)
			{
				m_ImpactInfo[i].ResetImpactInfo(vImpactInfo);
				bAdd = true;
				break;
			}
		}
		if (!bAdd)
		{
			m_ImpactInfo.Add(new ClientImpactInfo(vImpactInfo));
		}

		ResetImpact();
	}
	//------------------------------------------------------
	public void DeleteImpact(int nImpactId)
	{
		// Removes only the first entry with that id; with no match the icons are simply redrawn.
		for (int i = 0; i < m_ImpactInfo.Count; i++)
		{
			if (m_ImpactInfo[i].ImpactId == nImpactId)
			{
				m_ImpactInfo.RemoveAt(i);
				break;
			}
		}
		UpdateImpact();
	}
	//------------------------------------------------------
	private void ResetImpact()
	{
		SortList(ImpactInfo);
		UpdateImpact();
	}
	//------------------------------------------------------
	private void SortList(List<ClientImpactInfo> lstImpact)
	{
		// Exchange sort: each later entry with a smaller SortId swaps into slot i. SortIds 3,1,2
		// become 1,3,2 and then 1,2,3. Pairs where either id lacks a table row are never swapped.
		for(int i=0;i<lstImpact.Count;i++)
		{
			for(int j=i+1;j<lstImpact.Count;j++)
			{
				Tab_Impact impact0 = DataInstance<Tab_Impact>.Instance.GetDataById(lstImpact[i].ImpactId);
				if (impact0 != null)
				{
					Tab_Impact impact1 = DataInstance<Tab_Impact>.Instance.GetDataById(lstImpact[j].ImpactId);
					if (impact1 != null)
					{
						if (impact1.SortId < impact0.SortId)
						{
							ClientImpactInfo info = ImpactInfo[i];
							ImpactInfo[i] = ImpactInfo[j];
							ImpactInfo[j] = info;
						}
					}
				}
			}
		}
	}
	//------------------------------------------------------
	private void UpdateImpact()
	{
		int nCount = 0;
		// At most 12 icons are shown; entries without table data count toward that limit but add no
		// icon.
		for(int i = 0; i < 12; i++)
		{
			if(i>=ImpactInfo.Count)
			{
				break;
			}
			Tab_Impact impactInfo = DataInstance<Tab_Impact>.Instance.GetDataById(ImpactInfo[i].ImpactId);
			if(impactInfo == null)
			{
				continue;
			}
			GameObject go = null;
			UISprite us = null;
			// nCount indexes grid children separately from i, so skipped entries leave no empty
			// slot.
			if(nCount < ImpactList.transform.childCount)
			{
				Transform trans = ImpactList.GetChild(nCount);
				if(trans!=null)
				{
					go = trans.gameObject;
				}
			}
			if(go == null)
			{
				go = new GameObject(impactInfo.ImpactID.ToString());
			}
			go.SetActive(true);
			go.name = impactInfo.ImpactID.ToString();
			go.transform.parent = ImpactList.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			us = go.GetComponent<UISprite>();
			// Size, depth and atlas are set only on a newly added sprite.
			if(us==null)
			{
				us = go.AddComponent<UISprite>();
                
				us.width = Width;
				us.height = Width;
				us.depth = 10;
				us.atlas = ImpactAtlas;
			}
			UIManager.SetSprite(us, impactInfo.BuffIcon);
			nCount++;
		}
		// Hides children left over from an earlier, longer list.
		for(int j=nCount;j<ImpactList.transform.childCount;j++)
		{
			ImpactList.transform.GetChild(j).gameObject.SetActive(false);
		}
		ImpactList.Reposition();
	}
    
}
