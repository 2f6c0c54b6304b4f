/*
 * Runs the title screen's left menu and switches the right side between three views: the overview
 * panel, a per-class sub panel and the title-change panel taken from the parent. Init builds one
 * overview button plus one button per title class, and each click moves the single selection and
 * calls SetActivePanel. Enable and disable events matched on this root object's name subscribe to
 * the title-list response and request a fresh list. That response refreshes the overview panel
 * while it is visible. Red points on class buttons mark classes holding a title whose read flag is
 * false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Shark;

public class TitlePanel : ComponentBase 
{
	public GameObject m_mainRightPanel;
	public GameObject m_subRightPanel;
	
	public UIScrollView m_mainTypeScrollView;
	public UIGrid m_mainTypeGrid;
	public GameObject m_prfbMainTitleTableItemBtn;
	
	/// <summary>
	/// The selected menu button; SUB_TITLE passes its Index to the sub panel.
	/// </summary>
	private MainTitleTableItemBtn m_currentSelectItem;
	private MainPlayerPropertyPanel m_parent;
	
	// 各大类按钮
	private List<MainTitleTableItemBtn> m_listBtn;

	// 更改称号界面引用
	private TitleWarePanel m_wareTitlePanel = null; 

	public enum ePanelType
	{
		TOTAL = 0,
		SUB_TITLE = 1,
		CHANGE_TITLE = 2,
	}

	public override void Awake()
	{
		SetAttributes();

		// Handles the first enable directly, because the enable event handler is registered only
		// on the next line.
		HandleOnEnable( this.rootObj.name );
		CEventManager.Instance.RegisterEvent<string>( EEventType.TitlePanelEnable, new MyEventHandler<string>( HandleOnEnable ) );
		CEventManager.Instance.RegisterEvent<string>( EEventType.TitlePanelDisable, new MyEventHandler<string>( HandleOnDisable ) );
	}

	private void SetAttributes()
	{
		AttributeList attrList = GetAttrList();

		m_mainRightPanel = attrList.m_lstGameObj[0];
		m_subRightPanel = attrList.m_lstGameObj[1];
		m_mainTypeScrollView = attrList.m_lstGameObj[2].GetComponent<UIScrollView>();
		m_mainTypeGrid = attrList.m_lstGameObj[3].GetComponent<UIGrid>();
		m_prfbMainTitleTableItemBtn = attrList.m_lstGameObj[4];

		attrList.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add( new EventDelegate( new EventDelegate.Callback( ChangeTitleBtnOnClick ) ) );
	}

	public void Init( MainPlayerPropertyPanel vParent )
	{
		m_parent = vParent;

		// 最开始生成更改称号界面引用 之后只需控制隐藏和显示
		m_wareTitlePanel = m_parent.GetTitleWarePanel();

		m_listBtn = new List<MainTitleTableItemBtn>();
		FillLefScrollView();
	}

	/// <summary>
	/// Init must have run first: every case uses m_wareTitlePanel, and SUB_TITLE reads
	/// m_currentSelectItem. CHANGE_TITLE hides both right panels and pops the change panel with an
	/// animation before initialising it.
	/// </summary>
	public void SetActivePanel( ePanelType type )
	{
		switch ( type )
		{
		case ePanelType.TOTAL:
			m_mainRightPanel.gameObject.SetActive( true );
			m_subRightPanel.gameObject.SetActive( false );
			
			m_wareTitlePanel.rootObj.SetActive( false );
			
			// CheckAndAddComp attaches the component on first use; its Init does its one-time
			// setup only on the first call.
			this.CheckAndAddComp<TitleMainRightPanel>( m_mainRightPanel ).Init();
			
			UpdateRedPoints();
			break;
		case ePanelType.SUB_TITLE:
			m_mainRightPanel.gameObject.SetActive( false );
			m_subRightPanel.gameObject.SetActive( true );
			
			m_wareTitlePanel.rootObj.SetActive( false );
			
			this.CheckAndAddComp<TitleSubRightPanel>( m_subRightPanel ).Init( this, m_currentSelectItem.Index );
			break;
		case ePanelType.CHANGE_TITLE:
			m_mainRightPanel.gameObject.SetActive( false );
			m_subRightPanel.gameObject.SetActive( false );

			UIAnimationUtil.AddPopUIAnimation( 1, m_wareTitlePanel.rootObj );

			m_wareTitlePanel.Init( this );

			break;
		default:
			break;
		}
	}

	private void FillLefScrollView()
	{
		// 每次全重填, 销毁孩子
		NGUITools.DestroyChildren( m_mainTypeGrid.transform );
		m_listBtn.Clear();
		
		GameObject go1;
		MainTitleTableItemBtn rd;

		// The overview button always takes index 0 and starts selected.
		go1 = NGUITools.AddChild( m_mainTypeGrid.gameObject, m_prfbMainTitleTableItemBtn );
		rd = this.CheckAndAddComp<MainTitleTableItemBtn>( go1 );
		
		m_listBtn.Add( rd );
		rd.Index = 0;
		rd.SetNameLabel( StrDictionary.GetClientDictionaryString("#{1667027}") );
		rd.Selected = true;
		m_currentSelectItem = rd;
		
		UIEventListener.Get( rd.rootObj ).onClick = this.MainTitleTableItemBtnOnClick;
			
		// 默认显示一级界面
		SetActivePanel( ePanelType.TOTAL );
			
		// 二级菜单一直存在
		int classCount = DataInstance<Tab_TitleClass>.Instance.GetData().Count;
	
		Tab_TitleClass tb;
		
		// Classes are looked up by ID 1 through the class count, so class IDs must run
		// contiguously from 1; each button's Index equals its class ID.
		for ( int i = 0; i < classCount; i++ )
		{
			tb = DataInstance<Tab_TitleClass>.Instance.GetDataById( i + 1 );
			
			go1 = NGUITools.AddChild( m_mainTypeGrid.gameObject, m_prfbMainTitleTableItemBtn );
			rd = this.CheckAndAddComp<MainTitleTableItemBtn>( go1 );
			
			m_listBtn.Add( rd );
			rd.Index = i + 1;
			rd.SetNameLabel( tb.Name );
			rd.Selected = false;
			
			UIEventListener.Get( rd.rootObj ).onClick = this.MainTitleTableItemBtnOnClick;
		}
	
		m_mainTypeGrid.Reposition();
		m_mainTypeScrollView.ResetPosition();

		// Red points are refreshed again here because the SetActivePanel call above ran while only
		// the overview button existed.
		UpdateRedPoints();
	}
	
	// 左 - 一/二级菜单
	void MainTitleTableItemBtnOnClick( GameObject go )
	{
		// Clicking the already selected button does nothing.
		if ( null != m_currentSelectItem && go == m_currentSelectItem.rootObj )
		{
			return; // 不重复点击
		}
		
		MainTitleTableItemBtn rd =  this.CheckAndAddComp<MainTitleTableItemBtn>( go );
		
		if ( null != m_currentSelectItem )
		{
			m_currentSelectItem.Selected = false;
		}
		
		m_currentSelectItem = rd;
		m_currentSelectItem.Selected = true;
		
		// Index 0 is the overview; any other index opens the sub panel for that class.
		if ( 0 == rd.Index )
		{
			SetActivePanel( ePanelType.TOTAL );
		}
		else
		{
			SetActivePanel( ePanelType.SUB_TITLE );
		}
	}

	public void ChangeTitleBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect( 22003, 1.0f );

		SetActivePanel( ePanelType.CHANGE_TITLE ); 
	}

	private void UpdateByTitleList()
	{
		// Only the overview panel reacts to a title-list response, and only while it is active.
		if ( m_mainRightPanel.gameObject.activeSelf )
		{
			TitleMainRightPanel trmp = this.CheckAndAddComp<TitleMainRightPanel>( m_mainRightPanel );
			if ( null == trmp )
			{
				return; // 三个子界面目前会造成先后顺序不确定 故此行是必须的
			}
			trmp.UpdateByTitleList();
		}
	}
	
	public void UpdateRedPoints()
	{
		HonorData hd = GameManager.gameManager.PlayerDataPool.HonorData;
		
		// <TitleClassID, list<id, bool>>
		Dictionary<int, List<KeyValuePair<int, bool>>> dict1 = new Dictionary<int, List<KeyValuePair<int, bool>>>();
		
		Tab_TitleBase tb;
		
		// Groups each title's read flag by its TitleClassID, skipping IDs missing from the table.
		Dictionary<int, bool>.Enumerator tr = hd.m_titleReadFlagDict.GetEnumerator();
        while ( tr.MoveNext() )
		{
            tb = DataInstance<Tab_TitleBase>.Instance.GetDataById( tr.Current.Key );
			if ( null != tb )
			{
				if ( dict1.ContainsKey( tb.TitleClassID ) )
				{
                    dict1[ tb.TitleClassID ].Add( tr.Current );
				}
				else
				{
					dict1.Add( tb.TitleClassID, new List<KeyValuePair<int, bool>>() );
                    dict1[ tb.TitleClassID ].Add( tr.Current );
				}
			}
		}
		
		// 把二级菜单的该红点检查一遍
		for ( int i = 1; i < m_listBtn.Count; i++ )
		{
			// A class with no entries gets no red point. For example, class 2 holding flags {101:
			// true, 102: false} shows one because of 102.
			if ( dict1.ContainsKey( i ) )
			{
				if ( IsHasNewTitle( dict1[i] ) )
				{
					m_listBtn[i].m_redPoint.SetActive( true );
				}
				else
				{
					m_listBtn[i].m_redPoint.SetActive( false );
				}
			}
			else
			{
				m_listBtn[i].m_redPoint.SetActive( false );
			}
		}
	}
	
	/// <summary>
	/// Returns true at the first false flag; a null or empty list gives false.
	/// </summary>
	private bool IsHasNewTitle( List<KeyValuePair<int, bool>> lst )
	{
		if ( null == lst || lst.Count == 0 )
		{
			return false;
		}
		
		for ( int i = 0; i < lst.Count; i++ )
		{
			if ( !lst[i].Value )
			{
				return true;
			}
		}
		
		return false;
	}

	private void HandleOnEnable( string str )
	{
		// Only events naming this panel's root object are handled.
		if ( !IsEqualObjName( str ) ) return;

		CEventManager.Instance.RegisterEvent( EEventType.TitleListRspCallBack, new MyEventHandler( UpdateByTitleList ) );

		// Registering before requesting ensures the response reaches UpdateByTitleList.
		GameManager.gameManager.PlayerDataPool.HonorData.RequestTitleList();
	}

	private void HandleOnDisable( string str )
	{
		if ( !IsEqualObjName( str ) ) return;
		
		CEventManager.Instance.UnRegisterEvent( EEventType.TitleListRspCallBack, new MyEventHandler( UpdateByTitleList ) );
		
		// Stops the overview countdown while the panel is hidden.
		this.CheckAndAddComp<TitleMainRightPanel>( m_mainRightPanel ).CancleUpdateTime();
	}

	public override void Dispose()
	{
		// Runs the disable path first, then removes the enable and disable subscriptions made in
		// Awake.
		HandleOnDisable( this.rootObj.name );
		CEventManager.Instance.UnRegisterEvent<string>( EEventType.TitlePanelEnable, new MyEventHandler<string>( HandleOnEnable ) );
		CEventManager.Instance.UnRegisterEvent<string>( EEventType.TitlePanelDisable, new MyEventHandler<string>( HandleOnDisable ) );

		AttributeList attrList = GetAttrList();

		m_mainRightPanel = null;
		m_subRightPanel = null;
		m_mainTypeScrollView = null;
		m_mainTypeGrid = null;
		m_prfbMainTitleTableItemBtn = null;
    }
}
