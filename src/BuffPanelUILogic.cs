/*
 * Fills a scrollable buff panel from a list of client impacts and keeps its remaining-time labels
 * ticking. Awake wires the template, grid, scroll view and close button from the AttributeList.
 * Init rebuilds the rows through UpdateList, reusing existing grid children before cloning the
 * template, and collects each row's time label. Update then calls UpdateTime every frame, which
 * pairs those labels with ImpactInfo by index. The panel hides itself when the list is empty or
 * when no row could be built.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Shark;
using Games.ImpactModle;

public class BuffPanelUILogic : ComponentBase
{
	/// <summary>
	/// Row template, cloned when the grid has no spare child to reuse.
	/// </summary>
	private GameObject ImpactItem = null;
	private UIGrid ImpactList = null;
	private UIScrollView ScrollView = null;

	/// <summary>
	/// The list passed to Init, kept so UpdateTime can recompute remaining times each frame.
	/// </summary>
	private List<ClientImpactInfo> ImpactInfo = null;

	/// <summary>
	/// Time labels in the order rows were built; UpdateTime reads entry i for ImpactInfo[i].
	/// </summary>
	private List<UILabel> TimeLabel = null;

	//-------------------------------------------------------------
	public override void Awake()
	{
		InitInspector();
	}

	//-------------------------------------------------------------
	private void InitInspector()
	{
		var pAtl = rootObj.GetComponent <AttributeList>();
		var gos = pAtl.m_lstGameObj;
		var btns = pAtl.m_lstUIButton;
		var sprs = pAtl.m_lstSprite;
		var labs = pAtl.m_lstLabel;

		// Fixed AttributeList slots: object 0 is the row template, 1 the grid and 2 the scroll
		// view, so the prefab must supply at least three objects and one button.
		ImpactItem = gos[0];
		ImpactList = gos[1].GetComponent<UIGrid>();
		ScrollView = gos[2].GetComponent<UIScrollView>();

		btns[0].onClick.Add(new EventDelegate(OnCloseBtnClick));

		TimeLabel = new List<UILabel>();
	}
	//---------------------------------------------------------
	public override void Dispose()
	{
		ImpactItem = null;
		ImpactList = null;
		ScrollView = null;
	}

	//---------------------------------------------------------
	public override void Update()
	{
		UpdateTime();
	}

	//---------------------------------------------------------
	public void Init(List<ClientImpactInfo> lstImpact)
	{
		UpdateList(lstImpact);
	}

	//---------------------------------------------------------
	public void OnCloseBtnClick()
	{
		rootObj.SetActive(false);
	}
	//---------------------------------------------------------
	private void UpdateList(List<ClientImpactInfo> lstImpact)
	{
		ImpactInfo = lstImpact;
		// Cleared before every rebuild so labels from an earlier list are not refreshed again.
		TimeLabel.Clear();

		if(ImpactInfo==null || lstImpact.Count==0)
		{
			OnCloseBtnClick();
			return;
		}

		// i counts rows actually built; impacts with no Tab_Impact row take no grid child.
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
				// Reuse the i-th grid child when one exists, otherwise clone the template.
				if (i < ImpactList.transform.childCount)
				{
					trans = ImpactList.transform.GetChild(i);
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
				// Re-parent, then reset the local transform so the grid alone decides the row's
				// placement on Reposition.
				trans.parent = ImpactList.transform;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;

				child = trans.Find("Icon");
				if (child != null)
				{
					UIManager.SetSprite(child.GetComponent<UISprite>(), pImpactInfo.BuffIcon);
				}

				child = trans.Find("Count");
				if (child != null)
				{
					// The stack count is shown only when more than one stack exists.
					child.gameObject.SetActive(ImpactInfo[n].OverLayCount > 1);
					UIManager.SetLabel(child.GetComponent<UILabel>(), ImpactInfo[n].OverLayCount.ToString());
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
					// Each attribute packs a dictionary key in its last two digits and an amount
					// above them; 1205 gives the text for #{5}, then "+12", with commas between
					// attributes.
					if(lstAttr!=null && lstAttr.Count>0)
					{
						StringBuilder sb = new StringBuilder();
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
					else if(ImpactInfo[n].ImpactId==9998)
					{                                    
						// Impact 9998 passes three times its stack count to the description, so 4
						// stacks give 12.
						UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{" + pImpactInfo.DescribeID + "}", ImpactInfo[n].OverLayCount * 3));
					}
					else if(ImpactInfo[n].ImpactId==11101)
					{
						// Impact 11101 shows a description only at level 110 or above; below that
						// the label is blanked.
						if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 110)
						{
							Tab_LevelSealBase pSealInfo = DataInstance<Tab_LevelSealBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldSealLevel);
							if (pSealInfo == null)
							{
								// A missing seal row ends the whole rebuild here, before surplus
								// rows are hidden or the grid is repositioned.
								return;
							}
							if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= pSealInfo.LevelLimit)
							{
								// Once the player reaches the seal limit, the entry is removed
								// from the list and RESET_IMPACT is fired;
								// ImpactUILogic.ResetImpact answers by calling Init again while
								// the panel is open.
								ImpactInfo.RemoveAt(n);

								CEventManager.Instance.FireEvent(EEventType.RESET_IMPACT);

								return;
							}
                            
							// The second argument is the Rate row for the level gap; a limit of
							// 120 at level 112 uses Rate(8).
							UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{" + pImpactInfo.DescribeID + "}", ixlavo.hotfix.Utils.GetLvlString(pSealInfo.LevelLimit,true), Rate(pSealInfo.LevelLimit - GameManager.gameManager.PlayerDataPool.AttrData.Level)));
						}
						else
						{
							UIManager.SetLabel(labelCom, "");
						}
					}
					else
					{
						if (!ImpactInfo[n].IsServerLevel)
						{
							UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{" + pImpactInfo.DescribeID + "}"));
						}
						else
						{
							// Server-level entries choose among three texts by server level 150
							// and player level 110.
							int iServerLv = GameManager.gameManager.PlayerDataPool.ServerLevel;
							int iLv = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
							int iExpRate = 0;
							GameManager.gameManager.PlayerDataPool.GetExtraExpRate(iLv, ref iExpRate);
							if (iServerLv >= 150)
							{
								if (iLv < 110)
								{
									UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7016}", iServerLv, 110));
								}
								else
								{
									// The extra rate is divided by 100 before "%" is added, so
									// 2550 shows "25%".
									UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7017}", iServerLv, iExpRate / 100 + "%"));
								}
							}
							else
							{
								UIManager.SetLabel(labelCom, StrDictionary.GetClientDictionaryString("#{7018}", iServerLv));
							}

							// The row stays hidden unless all three conditions hold, yet it still
							// counts in i and keeps its time label. ImpactUILogic.ResetImpact
							// subtracts one from its count under the same test.
							if(iServerLv < 150 || iLv < 110 || iExpRate <= 0)
							{
								go.SetActive(false);
							}
						}
					}
				}

				child = trans.Find("Time");
				if (child != null)
				{
					labelCom = child.GetComponent<UILabel>();
					if (labelCom != null)
					{
						string szTime = null;
						// A positive ShowType or a negative Duration gives fixed text; otherwise
						// the label shows the remaining time.
						if (pImpactInfo.ShowType > 0)
						{
							szTime = GetForeverString(pImpactInfo.ShowType);
						}
						else
						{
							if (ImpactInfo[n].Duration < 0)
							{
								szTime = StrDictionary.GetClientDictionaryString("#{1672027}");
							}
							else
							{
								// GetLeftTime is divided by 1000 and one is added, so 2500 gives 3
								// and anything under 1000 gives 1.
								szTime = UITool.GetBuffLeftTime((int)(ImpactInfo[n].GetLeftTime() / 1000 + 1));
							}
						}

						UIManager.SetLabel(labelCom, szTime);

						// Only rows with a Time label join TimeLabel.
						TimeLabel.Add(labelCom);
					}
				}

				i++;
			}
		}
		// Children beyond the rows built are left over from a longer earlier list, so they are
		// hidden.
		for (int j = i; j < ImpactList.transform.childCount; j++)
		{
			ImpactList.transform.GetChild(j).gameObject.SetActive(false);
		}

		ImpactList.Reposition();
		ScrollView.ResetPosition();

		// No impact had table data, so there is nothing to show.
		if (i == 0)
		{
			rootObj.SetActive(false);
		}
	}
	//---------------------------------------------------------
	private void UpdateTime()
	{
		if(ImpactInfo==null)
		{
			return;
		}
		for(int i=0;i<ImpactInfo.Count;i++)
		{
			// TimeLabel can be shorter than ImpactInfo; the loop stops once the labels run out.
			if(i>=TimeLabel.Count)
			{
				break;
			}
			Tab_Impact buff = DataInstance<Tab_Impact>.Instance.GetDataById(ImpactInfo[i].ImpactId);
			if(buff==null)
			{
				continue;
			}
			// Fixed-text rows are skipped, so they keep the text set in UpdateList.
			if(buff.ShowType>0)
			{
				continue;
			}
			if (ImpactInfo[i].Duration < 0)
			{
				continue;
			}
			int nLeftTime = (int)(ImpactInfo[i].GetLeftTime() / 1000 + 1);
			UIManager.SetLabel(TimeLabel[i], UITool.GetBuffLeftTime(nLeftTime));
		}
	}

	//---------------------------------------------------------
	private string GetForeverString(int nType)
	{
		// ShowType 1 and 2 map to dictionary texts; any other value gives an empty label.
		switch (nType)
		{
			case 1:
				return StrDictionary.GetClientDictionaryString("#{1672055}");
			case 2:
				return StrDictionary.GetClientDictionaryString("#{1672056}");
		}
		return "";
	}

	/// <summary>
	/// Looks up the exp-rate row for a level gap capped at 70, so a gap of 85 reads row 70; a
	/// missing row yields 0.
	/// </summary>
	private int Rate(int id)
	{
		int index = 0;
		index = Mathf.Min(id, 70);

		Tab_LevelSealAddExpRate pData = DataInstance<Tab_LevelSealAddExpRate>.Instance.GetDataById(index);
		if (pData == null)
		{
			return 0; 
		}
		return pData.EpxAttr;

	}
}
