/*
 * Fills the overview side of the title screen: the worn title (text, sprite or effect), its
 * remaining time, an owned/total count and a sorted list of property bonuses summed over owned
 * titles. Init must run before UpdateByTitleList, because it stores HonorData. On its first call
 * only, Init also saves the label's original colour and effect style and caches the total title
 * count. UpdateByTitleList refreshes the upper area and then the bonus list. A countdown uses a
 * repeating "UpdateTime" timer that StartCountDown creates and CancleUpdateTime removes, with
 * m_seconds as the shared counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Shark;

public class TitleMainRightPanel : ComponentBase 
{
	public UILabel m_curTitleNameLabel;

	public GameObject m_hasTimeContainer;
	public GameObject m_noTimeContainer;
	public UILabel m_expiredLabel;
	public UILabel m_titleSumLabel;

	public UISprite m_curTitleNameSprite;
	public GameObject m_effectPoint;
	
	public GameObject m_noPassivePropertyContainer;
	public UIScrollView m_passiveScrollview;
	public UIGrid m_passiveGrid;
	public GameObject m_prfbPassivePropTableItem;

	private HonorData m_honorData = null;
	/// <summary>
	/// Seconds left in the countdown; StartCountDown sets it and UpdateTime decrements it once per
	/// tick.
	/// </summary>
	private long m_seconds;
	private bool m_bFirstTimeInit;
	/// <summary>
	/// Saved on the first Init. FillRightUpper restores the colour when no title is worn and the
	/// effect style when one is.
	/// </summary>
	private Color m_orgTitleColor;
	private UILabel.Effect m_orgTitleEffectStyle;
	
	// 缓存称号总数
	private int m_nTitleSum;

	public override void Awake()
	{
		m_bFirstTimeInit = true;
		SetAttributes();
	}

	private void SetAttributes()
	{
		AttributeList attrList = GetAttrList();
		m_curTitleNameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();

		m_hasTimeContainer = attrList.m_lstGameObj[1];
		m_noTimeContainer = attrList.m_lstGameObj[2];
		m_expiredLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
		m_titleSumLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();

		m_curTitleNameSprite = attrList.m_lstGameObj[5].GetComponent<UISprite>();
		m_effectPoint = attrList.m_lstGameObj[6];
		
		m_noPassivePropertyContainer = attrList.m_lstGameObj[7];
		m_passiveScrollview = attrList.m_lstGameObj[8].GetComponent<UIScrollView>();
		m_passiveGrid = attrList.m_lstGameObj[9].GetComponent<UIGrid>();
		m_prfbPassivePropTableItem = attrList.m_lstGameObj[10];
	}

	public void Init()
	{
		m_honorData = GameManager.gameManager.PlayerDataPool.HonorData;
		
		// 总数只算一次
		if ( m_bFirstTimeInit )
		{
			m_bFirstTimeInit = false;
			m_curTitleNameLabel.text = "";
			m_orgTitleColor = m_curTitleNameLabel.color;
			m_orgTitleEffectStyle = m_curTitleNameLabel.effectStyle;
			
			m_curTitleNameLabel.gameObject.SetActive( true );
			m_curTitleNameSprite.gameObject.SetActive( false );
			NGUITools.DestroyChildren( m_effectPoint.transform );
			
			m_hasTimeContainer.SetActive( false );
			m_noTimeContainer.SetActive( true );
			
			// Later Init calls do not recompute this, so titles obtained afterwards do not change
			// the total.
			m_nTitleSum = GetTitleSum();
		}
	}
	
	public void UpdateByTitleList()
	{
		FillRightUpper();
		FillScrollView();
	}
	
	/// <summary>
	/// The total is the sum of TitleNum over all title classes, plus one for each
	/// IsShowAfterGetting title the player already holds. For example, classes with TitleNum 10 and
	/// 15 plus two such held titles give 27.
	/// </summary>
	private int GetTitleSum()
	{
		int nTitleSum = 0;
		
		Dictionary<int, Tab_TitleClass>.Enumerator tr1 = DataInstance<Tab_TitleClass>.Instance.GetData().GetEnumerator();
        while (tr1.MoveNext())
        {
            nTitleSum += tr1.Current.Value.TitleNum;
        }
		
		Dictionary<int, Tab_TitleBase>.Enumerator tr2 = DataInstance<Tab_TitleBase>.Instance.GetData().GetEnumerator();
		while ( tr2.MoveNext() )
		{
			if ( tr2.Current.Value.IsShowAfterGetting )
			{
				if ( null != m_honorData.GetTitleSMDData( tr2.Current.Value.ID ) )
				{
					nTitleSum++;
				}
			}
		}
		
		return nTitleSum;
	}

	private void FillRightUpper()
	{
		// Returns early until Init has stored HonorData.
		if ( null == m_honorData )
		{
			return;
		}

		StringBuilder strBuilder1 = new StringBuilder();

		// A CurrentTitleId of 0 means no title is worn. The countdown stops, the placeholder text
		// uses the saved colour with no label effect, and any sprite or effect is cleared.
		if ( 0 == m_honorData.CurrentTitleId )
		{
			CancleUpdateTime();

			m_curTitleNameLabel.text = StrDictionary.GetClientDictionaryString( "#{1667023}" );
			m_curTitleNameLabel.color = m_orgTitleColor;
			m_curTitleNameLabel.effectStyle = UILabel.Effect.None;

			m_hasTimeContainer.SetActive( false );
			m_noTimeContainer.SetActive( true );
			m_curTitleNameLabel.gameObject.SetActive( true );
			m_curTitleNameSprite.gameObject.SetActive( false );
			NGUITools.DestroyChildren( m_effectPoint.transform );
		}
		else
		{
			// Restores the effect style that the no-title branch turns off.
			m_curTitleNameLabel.effectStyle = m_orgTitleEffectStyle;

			Tab_TitleBase tbTitleBase = DataInstance<Tab_TitleBase>.Instance.GetDataById( m_honorData.CurrentTitleId );

			if ( null != tbTitleBase )
			{
				int qualityIndex = tbTitleBase.Quality;
				if ( 130000001 == tbTitleBase.ID &&
                     GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == tbTitleBase.ID )
                {
                    // 是公会称号需要拼公会名
                    int index = GameManager.gameManager.PlayerDataPool.GuildPosition;
				    m_curTitleNameLabel.text = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName( 
					                                                       GameManager.gameManager.PlayerDataPool.GuildName, index );
                }
				else
				{
					m_curTitleNameLabel.text = tbTitleBase.Name;
				}
				UIManager.Set1stLevelUILabelColorByQuality( m_curTitleNameLabel, qualityIndex );

				// Type 0 shows the label, and any other type shows the Icon sprite. The sprite's
				// active state is then read back to decide whether an effect may be shown.
				m_curTitleNameLabel.gameObject.SetActive( tbTitleBase.Type == 0 );

				m_curTitleNameSprite.gameObject.SetActive( !m_curTitleNameLabel.gameObject.activeSelf );
				if ( m_curTitleNameSprite.gameObject.activeSelf )
				{
					m_curTitleNameSprite.spriteName = tbTitleBase.Icon;
				}

				if ( m_curTitleNameSprite.gameObject.activeSelf )
				{
					// An effect replaces the sprite, which is hidden after creation. In every
					// branch m_effectPoint is emptied first, so the previous title's effect does
					// not remain.
					if ( !string.IsNullOrEmpty( tbTitleBase.EffectName ) )
					{
						NGUITools.DestroyChildren( m_effectPoint.transform );
						
						EffectManager.Instance.CreateEffect( "UIEffect/" + tbTitleBase.EffectName,
							m_effectPoint,
							0,
							tbTitleBase.EffectName,
							-1,
							null
							);

						m_curTitleNameSprite.gameObject.SetActive( false );
					}
					else
					{
						NGUITools.DestroyChildren( m_effectPoint.transform );
					}
				}
				else
				{
					NGUITools.DestroyChildren( m_effectPoint.transform );
				}

				GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData tb = m_honorData.GetTitleSMDData( m_honorData.CurrentTitleId );
				if ( null != tb && tb.ExpireTime > 0 )
				{
					// The time gap is divided by 1000 to get seconds. For example, a gap of
					// 90,061,000 gives 90061, which is shown as 1 day, 01 hour, 01 minute.
					long times =  ( tb.ExpireTime - ServerTimeHelper.CurServerTime ) / 1000;
					StartCountDown( times );
				}
				else
				{
					// For an IsVip title without an expiry, the countdown value is VipTime minus
					// server time divided by 1000. When that is not positive, or the title is not
					// VIP, the timer stops and the no-time container is shown.
					if ( tbTitleBase.IsVip )
					{
						long vipTimes = GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000;
						if ( vipTimes > 0 )
						{
							StartCountDown( vipTimes );
						}
						else
						{
							CancleUpdateTime();

							m_hasTimeContainer.SetActive( false );
							m_noTimeContainer.SetActive( true );
						}
					}
					else
					{
						CancleUpdateTime();

						m_hasTimeContainer.SetActive( false );
						m_noTimeContainer.SetActive( true );
					}
				}
			}
			else
			{
				m_curTitleNameLabel.gameObject.SetActive( true );
				m_curTitleNameSprite.gameObject.SetActive( false ); // 如果取不到 就取前者, 保证句柄有效
				NGUITools.DestroyChildren( m_effectPoint.transform );
			}
		}
		
		strBuilder1.Remove( 0, strBuilder1.Length );
		// Shows the owned count over the cached total, e.g. 12/27.
		strBuilder1.Append( m_honorData.TitleList.Count ).Append( "/" ).Append( m_nTitleSum );
		m_titleSumLabel.text = strBuilder1.ToString();
		
		strBuilder1 = null;
	}

	private void StartCountDown( long nSeconds )
	{
		m_seconds = nSeconds;
		
		// Cancelling first means a restart does not leave an earlier "UpdateTime" timer ticking
		// alongside the new one.
		CancleUpdateTime();
		
		// Ticks every second with no initial delay. The name must match the one CancleUpdateTime
		// removes.
		TimerManager.Inst.CreateTimer( 0.0f, 1.0f, -1, false, "UpdateTime", this.UpdateTime, null, null, null );
		
		m_hasTimeContainer.SetActive( true );
		m_noTimeContainer.SetActive( false );
	}

	void UpdateTime( System.Object o )
	{
		// Ticks while the time container is hidden leave the counter unchanged. The label shows
		// the value before decrementing, so the first tick shows the full count.
		if ( m_hasTimeContainer.activeSelf )
		{
			m_expiredLabel.text = MakeLeftTimeStr( m_seconds );
			m_seconds--;
		}
	}
	
	/// <summary>
	/// Negative input returns a fixed dictionary string. Otherwise days are unpadded and hours and
	/// minutes are padded to two digits. Seconds are dropped, except that a remainder under one
	/// minute counts as one minute: 30 gives 0 days 00 hours 01 minute, 3599 gives 00 hours 59
	/// minutes, and 0 gives all zeros.
	/// </summary>
	public static string MakeLeftTimeStr( long totalSeconds )
	{
		if ( totalSeconds < 0L )
		{
			return StrDictionary.GetClientDictionaryString( "#{1667024}" );
		}
		
		long days = ( totalSeconds / 86400L );
		long hours = ( totalSeconds % 86400L ) / 3600L;
		
		// 小于一分钟的走一分钟
		long leftSec = ( ( totalSeconds % 86400L ) % 3600L );
		long minute = leftSec / 60L;
		if ( 0 == minute && leftSec > 0 )
		{
			minute = 1;
		}
		
		StringBuilder strBuilder1 = new StringBuilder();
		strBuilder1.Append( days ).Append( StrDictionary.GetClientDictionaryString( "#{1667001}" ) );
		if ( hours < 10 )
		{
			strBuilder1.Append( "0" ).Append( hours );
		}
		else
		{
			strBuilder1.Append( hours );
		}
		strBuilder1.Append( StrDictionary.GetClientDictionaryString( "#{1667025}" ) );
		if ( minute < 10 )
		{
			strBuilder1.Append( "0" ).Append( minute );
		}
		else
		{
			strBuilder1.Append( minute );
		}
		strBuilder1.Append( StrDictionary.GetClientDictionaryString( "#{1667026}" ) );
		
		return strBuilder1.ToString();
	}
	
	/// <summary>
	/// Sums each property's value over all listed titles, skipping unknown title IDs and property
	/// ID -1. OwnAttrValueList is read at the same index as OwnAttrIDList, so the two must be
	/// parallel. For example, two titles granting property 5 with 10 and 20 give {5: 30}.
	/// </summary>
	private Dictionary<int, int> ParseTitleList( List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list )
	{
		Dictionary<int, int> dictPropIDAndValue = new Dictionary<int, int>();
		
		for ( int i = 0; i < list.Count; i++ )
		{
			Tab_TitleBase tb = DataInstance<Tab_TitleBase>.Instance.GetDataById( list[i].Id );
			if ( null != tb )
			{
				for ( int k = 0; k < tb.OwnAttrIDList.Count; k++ )
				{
					int nProID = tb.OwnAttrIDList[k];
					if ( -1 != nProID )
					{
						if ( !dictPropIDAndValue.ContainsKey( nProID ) )
						{
							dictPropIDAndValue.Add( nProID, tb.OwnAttrValueList[k] );
						}
						else
						{
							int value = dictPropIDAndValue[nProID] + tb.OwnAttrValueList[k];
							dictPropIDAndValue[nProID] = value;
						}
					}
				}
			}
		}
		return dictPropIDAndValue;
	}

	// 按属性 ID从小到大排
	private class SortByPropId : Comparer<int>
	{
		public override int Compare (int x, int y)
		{
			return x - y;
		}
	}

	private void FillScrollView()
	{
		if ( null == m_honorData )
		{
			return;
		}

		// With no titles, the no-property container is shown and the grid's existing rows are left
		// untouched.
		if ( m_honorData.TitleList.Count == 0 )
		{
			m_noPassivePropertyContainer.SetActive( true );
			m_passiveScrollview.gameObject.SetActive( false );
			return;
		}
		else
		{
			m_noPassivePropertyContainer.SetActive( false );
			m_passiveScrollview.gameObject.SetActive( true );
		}
		
		GameObject go;
		PassivePropTableItem ppti;

		Dictionary<int, int> listPropID2Value = ParseTitleList( m_honorData.TitleList );
		
		List<int> listKeys = listPropID2Value.Keys.ToList();
		listKeys.Sort( new SortByPropId() );
		
		// 填tableItem数量
		int diff = listKeys.Count - m_passiveGrid.transform.childCount;
		if ( diff > 0 )
		{
			for ( int i = 0; i < diff; i++ )
			{
				go = NGUITools.AddChild( m_passiveGrid.gameObject, m_prfbPassivePropTableItem );
			}
		}
		else if ( diff < 0 )
		{
			for ( int i = listKeys.Count; i < m_passiveGrid.transform.childCount; i++ )
			{
				GameObject.Destroy( m_passiveGrid.transform.GetChild( i ).gameObject );
			}
		}
		
		StringBuilder strBuilder1 = new StringBuilder();
		
		for ( int i = 0; i < listKeys.Count; i++ )
		{
			go = m_passiveGrid.transform.GetChild( i ).gameObject;
			
			ppti = this.CheckAndAddComp<PassivePropTableItem>( go );
			
			strBuilder1.Remove( 0, strBuilder1.Length );
			// The property ID doubles as the dictionary key "#{id}" for the name and as an
			// EPropertyType value when formatting the summed amount, which is shown with a leading
			// "+".
			strBuilder1.Append( "#{" ).Append( listKeys[i] ).Append( "}" );
			ppti.m_nameLabel.text = StrDictionary.GetClientDictionaryString( strBuilder1.ToString() );
			UITool.AdjustLabelXSpace( ppti.m_nameLabel, "" );
			
			strBuilder1.Remove( 0, strBuilder1.Length );
			strBuilder1.Append( "+" ).Append( UIManager.GetAttrValueTxt( listPropID2Value[listKeys[i]], (EPropertyType)listKeys[i] ) );
			ppti.m_valueLabel.text = strBuilder1.ToString();
		}
		
		m_passiveGrid.Reposition();
		m_passiveScrollview.ResetPosition();
		
		strBuilder1 = null;
	}

	/// <summary>
	/// TitlePanel calls this to stop the countdown when the panel is disabled.
	/// </summary>
	public void CancleUpdateTime()
	{
		RemoveTimer( "UpdateTime" );
	}

	/// <summary>
	/// Releases the references bound in SetAttributes.
	/// </summary>
	public override void Dispose()
	{
		m_curTitleNameLabel = null;
		
		m_noTimeContainer = null;
		m_expiredLabel = null;
		m_titleSumLabel = null;
		
		m_curTitleNameSprite = null;
		m_effectPoint = null;
		
		m_noPassivePropertyContainer = null;
		m_passiveScrollview = null;
		m_passiveGrid = null;
		m_prfbPassivePropTableItem = null;
	}
}
