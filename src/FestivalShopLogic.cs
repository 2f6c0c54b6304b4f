/*
 * Drives the festival exchange shop panel. Awake binds widgets, builds one FestivalShopItem row
 * per entry in PlayerDataPool.FestivalShopInfo, and listens for panel enable and disable
 * broadcasts. An enable for this panel's root name subscribes to ET_UpdateFestivalShop and
 * rebuilds the rows; a disable unsubscribes. The update event only refreshes each existing row
 * through OnEcharge. Update writes the time left until FestivalShopEnd every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class FestivalShopLogic : ComponentBase
{
    void InitVariables()
    {
        Index = -1;

    }
    void HandleOnEnable(string str)
    {
        // Enable and disable events are broadcast for every panel, so only this panel's root name
        // is acted on.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateFestivalShop, UpdateShopInfo);
        InitShop();
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateFestivalShop, UpdateShopInfo);
    }
    /// <summary>
    /// Same test as the monster panel: true when bit Index of the monster record is clear.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        int Reward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FESTIVAL_MONSTER_RECORD);
        if ((Reward & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    public override void Update()
	{
		CountDown();
	}

	public Tab_XianYuShengHuiAward vInfo;

	private UIGrid m_ShopGrid;
	private UIScrollView m_ShopScrollView;
	private GameObject m_ShopObj;
	
	UILabel m_DayInfo;
	UILabel m_Dic;
	UILabel m_TimeLable;
	UISprite m_Icon;
	int Index = -1;
	void InitInspector()
	{
        AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		List<GameObject> vGoList = list.m_lstGameObj;
        m_ShopGrid = vGoList[0].GetComponent<UIGrid>();
        m_ShopScrollView = vGoList[1].GetComponent<UIScrollView>();
        m_ShopObj = vGoList[2];
        List<UISprite> vSpriteList = list.m_lstSprite;
        m_Icon = vSpriteList[0];

        List<UILabel> vLabelList = list.m_lstLabel;
        m_DayInfo = vLabelList[0];
        m_Dic = vLabelList[1];
        m_TimeLable = vLabelList[2];

        List<UIButton> vButtonList = list.m_lstUIButton;
	}

    public void UpdateShopInfo()
    {
        // Null before InitInspector and after Dispose, so late update events are ignored.
        if (m_ShopGrid == null)
        {
            return;
        }
        for (int i = 0; i < m_ShopGrid.GetChildList().Count; i++)
        {
            // Children without a FestivalShopItem are skipped. Refreshing recomputes counts and
            // buttons without rebuilding the rows.
            FestivalShopItem Item = ComponetFactory.Inst.GetComponent<FestivalShopItem>(m_ShopGrid.GetChildList()[i].gameObject);
            if (Item != null)
                Item.OnEcharge();
        }
    }
	public void CountDown()
	{
		if (m_TimeLable == null)
		{
			return;
		}
		DateTime dateTime = GameManager.gameManager.ServerCfg.FestivalShopEnd;
		DateTime dateTimeNow = new DateTime(ServerTimeHelper.CurServerTime * 10000);
		if (dateTimeNow < dateTime)
		{
			TimeSpan timeSpan = dateTime - dateTimeNow;
			// Same format as the monster countdown: the day part appears only from a full day up.
			if (timeSpan.Days != 0)
			{
				m_TimeLable.text = (string.Concat(new object[]
				{
					timeSpan.Days,
					StrDictionary.GetClientDictionaryString("#{1671002}"),
					timeSpan.Hours,
					StrDictionary.GetClientDictionaryString("#{1667025}"),
					timeSpan.Minutes,
					StrDictionary.GetClientDictionaryString("#{1667026}"),
					timeSpan.Seconds,
					StrDictionary.GetClientDictionaryString("#{1667105}")
				}));
			}
			else
			{
				m_TimeLable.text = (string.Concat(new object[]
				{
					timeSpan.Hours,
					StrDictionary.GetClientDictionaryString("#{1667025}"),
					timeSpan.Minutes,
					StrDictionary.GetClientDictionaryString("#{1667026}"),
					timeSpan.Seconds,
					StrDictionary.GetClientDictionaryString("#{1667105}")
				}));
			}
		}
		else
		{
			m_TimeLable.text = (StrDictionary.GetClientDictionaryString("#{1671001}"));
		}

	}

    public override void Dispose()
    {
        // Goes through HandleOnDisable so the update handler is removed. The panel enable and
        // disable handlers registered in Awake are removed here as well.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIPanel_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIPanel_OnDisable, HandleOnDisable);
		m_ShopGrid = null;
		m_ShopScrollView = null;
		m_ShopObj = null;
		m_Icon = null;
		m_DayInfo = null;
		m_Dic = null;
		m_TimeLable = null;
	}
	
	// Use this for initialization
	public override void Awake()
	{
		InitVariables();
		InitInspector();
        InitShop();
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIPanel_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIPanel_OnDisable, HandleOnDisable);
	}
	
	public void OnClickEchange()
	{

	}

    public void SetLingQu()
    {

    
    }

    public void InitShop()
    {
        ServerConfig cfg = GameManager.gameManager.ServerCfg;
        // With no dictionary row for ActivityIdExchange, the icon is hidden.
        Tab_FestivalDic dicinfo = DataInstance<Tab_FestivalDic>.Instance.GetDataById(cfg.ActivityIdExchange);
        if (dicinfo == null)
        {
            m_Icon.gameObject.SetActive(false);
        }
        else
        {
            if (dicinfo.ActivityIcon != null)
            {
                m_Icon.spriteName = dicinfo.ActivityIcon;
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                m_Icon.gameObject.SetActive(false);
            }
        }
        List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo> vInfo = GameManager.gameManager.PlayerDataPool.FestivalShopInfo;


        Tab_XianYuShengHuiBase dicInfo = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(8);
        // A missing base row returns before the grid is cleared, so any existing rows stay.
        if (dicInfo == null)
        {
            return;
        }
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + dicInfo.DicId + "}");
        // As in the monster panel, the end date shown is one day before FestivalShopEnd.
        DateTime endTime = GameManager.gameManager.ServerCfg.FestivalShopEnd.AddDays(-1);
        DateTime startTime = GameManager.gameManager.ServerCfg.FestivalShopStart;
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", startTime.Month, startTime.Day, endTime.Month, endTime.Day) ;
        // Clears old rows first, so repeated calls rebuild the list rather than appending to it.
        NGUITools.DestroyChildren(m_ShopGrid.transform);
        for (int i = 0; i < vInfo.Count; i++)
        {
            

            GameObject item = NGUITools.AddChild(m_ShopGrid.gameObject, m_ShopObj, true);

            FestivalShopItem itemInit = this.CheckAndAddComp<FestivalShopItem>(item);
            itemInit.InitItem(vInfo[i]);

        }
        // Laid out after all rows are added, then the scroll view is moved back to its start.
        m_ShopGrid.Reposition(); 
        m_ShopScrollView.ResetPosition();



    }
}
