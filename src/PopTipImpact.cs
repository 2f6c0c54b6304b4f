/*
 * Pop-up tooltip that lists impacts with icon, name, description and remaining time. It is placed
 * near a given point and closes when a touch begins outside its background. Awake wires four
 * AttributeList objects and subscribes UpdateList to UPDATE_M_IMPACTINFO, so the list can be
 * replaced while the tooltip is open. Init fills the rows first and then clamps the position. Each
 * frame, Update checks for closing and then rewrites the time labels through FixedUpdate and
 * UpdateTime. Dispose removes the subscription.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.ImpactModle;

class PopTipImpact : ComponentBase
{
	public GameObject ImpactBg = null;
	public GameObject ImpactItem = null;
	public UITable Table = null;
	public UIScrollView ScrollView = null;
	private List<ClientImpactInfo> ImpactInfo = null;

	//---------------------------------------------------------
	public override void Awake()
	{
		var pAtl = rootObj.GetComponent <AttributeList>();

		// Slots: 0 is the background, used both as the touch target and for size clamping; 1 is
		// the row template, 2 the table and 3 the scroll view.
		ImpactBg = pAtl.m_lstGameObj[0]; 
		ImpactItem = pAtl.m_lstGameObj[1];
		Table = pAtl.m_lstGameObj[2].GetComponent<UITable>(); 
		ScrollView = pAtl.m_lstGameObj[3].GetComponent<UIScrollView>(); 
		OnEnable();
	}
    
	//---------------------------------------------------------
	public override void Dispose()
	{  
		OnDisable();
        
		ImpactBg = null;
		ImpactItem = null;
		Table = null;
		ScrollView = null;
	}

	//---------------------------------------------------------
	private void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<List<ClientImpactInfo>>(EEventType.UPDATE_M_IMPACTINFO, UpdateList);
	}
	//---------------------------------------------------------
	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<List<ClientImpactInfo>>(EEventType.UPDATE_M_IMPACTINFO, UpdateList);
	}

	//---------------------------------------------------------
	public override void Update()
	{ 
		// The close check runs before the time refresh in the same frame.
		CheckToClose();
		FixedUpdate();
	}

	//---------------------------------------------------------
	private void FixedUpdate()
	{
		UpdateTime();
	}

	//---------------------------------------------------------
	public void Init(List<ClientImpactInfo> lstImpact, Vector3 nPosition)
	{
		UpdateList(lstImpact);
		UpdatePosition(nPosition);
	}

	//---------------------------------------------------------
	private void UpdateList(List<ClientImpactInfo> lstImpact)
	{
		ImpactInfo = lstImpact;
		// An empty or null list closes the tooltip instead of leaving it blank.
		if(ImpactInfo==null || lstImpact.Count==0)
		{
			ClosePopImpactUI();
			return;
		}

		// i counts built rows; impacts without table data take no table child.
		int i = 0;
		for (int n = 0; n < ImpactInfo.Count; n++)
		{
			Tab_Impact pImpactInfo = DataInstance<Tab_Impact>.Instance.GetDataById(ImpactInfo[n].ImpactId);
			if (pImpactInfo != null)
			{
				GameObject go = null;
				Transform trans = null;

				Transform child = null;
				UILabel labelCom = null;
				// Reuse the i-th table child when one exists, otherwise clone the template.
				if (i < Table.transform.childCount)
				{
					trans = Table.transform.GetChild(i);
					if (trans != null)
					{
						go = trans.gameObject;
					}
				}
				if (go == null)
				{
					go = UnityEngine.Object.Instantiate(ImpactItem) as GameObject;
				}
				go.SetActive(true);
				go.name = ImpactInfo[n].ImpactId.ToString();
				trans = go.transform;
				trans.parent = Table.transform;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;

				child = trans.Find("Icon");
				if (child != null)
				{
					UIManager.SetSprite(child.GetComponent<UISprite>(), pImpactInfo.BuffIcon);
				}

				child = trans.Find("Name");
				if (child != null)
				{
					labelCom = child.GetComponent<UILabel>();
					UIManager.SetLabel(labelCom, pImpactInfo.Name);
				}

				child = trans.Find("Desc");
				if (child != null)
				{
					labelCom = child.GetComponent<UILabel>();
					List<int> lstAttr = ImpactInfo[n].Attrs;
					// Same packing as the buff panel: 1205 shows the text for #{5}, then "+12".
					if(lstAttr!=null && lstAttr.Count>0)
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						for(int j=0;j<lstAttr.Count;j++)
						{
							string attType = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}", lstAttr[j] % 100));
							sb.Append(attType);
							sb.Append("+");
							sb.Append(lstAttr[j] / 100);
							if(j!=lstAttr.Count-1)
							{
								sb.Append(",");
							}
						}
						UIManager.SetLabel(labelCom, sb.ToString());
					}
					else
					{
						// Server-level rows are never hidden here. Text 7013 receives the server
						// and player levels, 7014 the raw rate, and 7015 the server level only.
						if (!ImpactInfo[n].IsServerLevel)
						{
							UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{" + pImpactInfo.DescribeID + "}"));
						}
						else
						{
							int iServerLv = GameManager.gameManager.PlayerDataPool.ServerLevel;
							int iLv = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
							if (iServerLv >= 150)
							{
								if (iLv < 110)
								{
									UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7013}", iServerLv, iLv));
								}
								else
								{
									int iExpRate = 0;
									GameManager.gameManager.PlayerDataPool.GetExtraExpRate(iLv, ref iExpRate);
									// The rate is appended as is, so 25 shows "25%".
									UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7014}", iServerLv, iExpRate + "%"));
								}
							}
							else
							{
								UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7015}", iServerLv));
							}
						}
					}
				}

				child = trans.Find("Time");
				if (child != null)
				{
					labelCom = child.GetComponent<UILabel>();

					string szTime = null;
					if(pImpactInfo.ShowType>0)
					{
						szTime = GetForeverString(pImpactInfo.ShowType);
					}
					else
					{
						long nLeftTimeL = ImpactInfo[n].GetLeftTime();
						// Integer division truncates, so 2500 gives 2 and anything under 1000
						// gives 0.
						int nLeftTime = (int)(nLeftTimeL / 1000); // s

						szTime = UITool.GetBuffLeftTime(nLeftTime);
					}
					UIManager.SetLabel(labelCom, szTime);
				}

				i++;
			}
		}
		// Children beyond the built rows are hidden so stale entries do not show.
		for (int j = i; j < Table.transform.childCount; j++)
		{
			Table.transform.GetChild(j).gameObject.SetActive(false);
		}

		// Asks the table to lay its children out again.
		Table.repositionNow = true;
	}

	//---------------------------------------------------------
	private void UpdateTime()
	{
		if(ImpactInfo==null)
		{
			return;
		}
		// Pairs ImpactInfo[i] with table child i and stops at the child count; ShowType rows keep
		// their fixed text.
		for(int i=0;i<ImpactInfo.Count;i++)
		{
			if(i>=Table.transform.childCount)
			{
				break;
			}
			Tab_Impact buff = DataInstance<Tab_Impact>.Instance.GetDataById(ImpactInfo[i].ImpactId);
			if(buff==null)
			{
				continue;
			}
			if(buff.ShowType>0)
			{
				continue;
			}
			Transform trans = Table.transform.GetChild(i);
			if(trans==null)
			{
				continue;
			}
            
			Transform child = trans.Find("Time");
			if(child!=null)
			{
				long nLeftTimeL = ImpactInfo[i].GetLeftTime();
				int nLeftTime = (int)(nLeftTimeL / 1000);

				UILabel labTime = child.GetComponent<UILabel>();
				UIManager.SetLabel(labTime, UITool.GetBuffLeftTime(nLeftTime));
			}
		}
	}

	//---------------------------------------------------------
	private string GetForeverString(int nType)
	{
		switch(nType)
		{
			case 1:
				return StrDictionary.GetClientDictionaryString("#{1672055}");
			case 2:
				return StrDictionary.GetClientDictionaryString("#{1672056}");
		}
		return "";
	}


	//---------------------------------------------------------
	public void UpdatePosition(Vector3 nPosition)
	{
		// Keeps the background inside the root. With a manual height of 720 and a widget height of
		// 200, y = -300 becomes -160. With a manual width of 1280 and a widget width of 300, x =
		// -600 becomes -490.
		var widget = ImpactBg.GetComponent<UIWidget>();
		if(widget==null)
		{
			return;
		}
		float fHeight = widget.height;
		float fWith = widget.width / 2;

		// Uses the first registered UIRoot for the screen size.
		UIRoot pRoot = UIRoot.list[0];
		if (pRoot == null)
		{
			Debug.LogError("UIRoot is null !");
			return;
		}
		float fMaxHeight = pRoot.manualHeight / 2;
		// Only the lower edge is clamped vertically.
		if (nPosition.y + fMaxHeight < fHeight)
		{
			nPosition.y = fHeight - fMaxHeight;
		}

		float fMaxWith = pRoot.manualWidth / 2;
		if (nPosition.x - fWith < -fMaxWith)
		{
			nPosition.x = -fMaxWith + fWith;
		}
		else if (nPosition.x + fWith > fMaxWith)
		{
			nPosition.x = fMaxWith - fWith;
		}

		this.rootTransform.localPosition = nPosition;
	}
    
	//---------------------------------------------------------
	public void CheckToClose()
	{
		// While the list is being dragged, touches do not close the tooltip.
		if (ScrollView.isPressed)
		{
			return;
		}
		if(Input.touchCount>0)
		{
			bool hitTest = false;
			// Closes only if some touch began this frame and no touch that began hit the
			// background; a background hit ends the scan at once.
			for(int i=0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				if(touch.phase==TouchPhase.Began)
				{
					hitTest = true;
					RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
					foreach(RaycastHit hit in hits)
					{
						if(hit.collider.gameObject == ImpactBg)
						{
							hitTest = false;
							break;
						}
					}
					if(!hitTest)
					{
						break;
					}
				}
			}
			if(hitTest)
			{ 
				ClosePopImpactUI();
			}
		}
	}

	//---------------------------------------------------------
	private void ClosePopImpactUI()
	{
		// Closing goes through UIManager rather than hiding the object here.
		UIManager.CloseUI(149);
	}

}
