/*
 * Runs the notice board panel: a left list of notice titles and a right pane showing the chosen
 * notice's title, body and optional signature. Awake records the instance in two statics and binds
 * fifteen AttributeList objects by position. It then registers the per-show events and update
 * timer through HandleOnEnable, measures the signature block and builds the list. The list comes
 * from the Tab_PlacardInfo table, preceded by any entries sent through
 * EVENT_ADD_PLACARD_PANEL_INFO, and the first entry added is auto-selected. Rebind events carrying
 * the panel's own name add or remove the per-show handlers, and Dispose removes everything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using Games;

public class PlacardUI : ComponentBase
{
	public static PlacardUI inst;

	private UIScrollView m_leftScrollView;
	private UIGrid m_leftGrid;
	private UIScrollView m_rightScrollView;
	private GameObject m_prfbPlacardLeftTableItem;
	private UILabel m_rightContentLabel;
	private UILabel m_rightTitleLabel;
	private GameObject m_rightTitleContainer;
	private GameObject m_downArrow;

	private UIWidget m_titleContainer;
	private UIPanel m_scrollViewPanel;
	private UISlider m_slider;

	private GameObject m_signatureContainer;
	private UILabel m_signatureNameLabel;
	private UILabel m_dateLabel;
	/// <summary>
	/// Read by the static OnTweenDisappearOver to decide whether inst may still be hidden;
	/// OnDestroy clears it first.
	/// </summary>
	private static GameObject m_instance;

    private PlacardLeftTableItem m_selectedLeftTableItem;
    /// <summary>
    /// Vertical gap, set to 13 in Awake, between the bottom of the content label and the signature
    /// block.
    /// </summary>
    private int Y_OFFSET;
    private int m_signatureContainerHeight;
    /// <summary>
    /// When true, closing skips the sound and tweens and closes through UIManager directly; it is
    /// set by EVENT_IS_TIPS_SHOW.
    /// </summary>
    private bool m_isTipsShow;

    /// <summary>
    /// Entries received through EVENT_ADD_PLACARD_PANEL_INFO; when non-empty, they are listed
    /// before the table rows on every rebuild.
    /// </summary>
    private List<PlacardLeftTableItem.placardInfo> m_lstOwnedAccount;

	public override void Awake ()
	{
		inst = this;

        m_isTipsShow = false;

        Y_OFFSET = 13;
        m_lstOwnedAccount = new List<PlacardLeftTableItem.placardInfo>();
        m_instance = rootObj;
		SetAttributes ();
	}
	
	private void	SetAttributes()
	{
		AttributeList attrList = rootObj.GetComponent<AttributeList>();

		m_leftScrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
		m_leftGrid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
		m_rightScrollView = attrList.m_lstGameObj[2].GetComponent<UIScrollView>();
		m_prfbPlacardLeftTableItem = attrList.m_lstGameObj[3];
		m_rightContentLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
		m_rightTitleLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
		m_rightTitleContainer = attrList.m_lstGameObj[6];
		m_downArrow = attrList.m_lstGameObj[7];

		m_titleContainer = attrList.m_lstGameObj[8].GetComponent<UIWidget>();
		m_scrollViewPanel = attrList.m_lstGameObj[9].GetComponent<UIPanel>();
		m_slider = attrList.m_lstGameObj[10].GetComponent<UISlider>();

		m_signatureContainer = attrList.m_lstGameObj[11]; 
		m_signatureNameLabel = attrList.m_lstGameObj[12].GetComponent<UILabel>();
		m_dateLabel = attrList.m_lstGameObj[13].GetComponent<UILabel>();

		ixlavo.hotfix.Utils.RegistButtonOnClickEnvent( attrList.m_lstGameObj[14].GetComponent<UIButton>(),PlacardCloseBtnOnClick);
        // Called directly with the panel's own name so the per-show handlers and timer exist from
        // the start, before any rebind event arrives.
        HandleOnEnable(rootObj.name);
		// Start is a private method called by hand; it reads m_signatureContainer and the list
		// widgets, so it must follow the bindings above.
		Start ();

		CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_ACTIVE_HANDLE_REBIND, HandleOnEnable );
		CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_CLOSE_HANDLE_REBIND, HandleOnDisable );
	}

    private void Start()
    {
        // The signature height is read once and reused by MyUpdate for every notice.
        m_signatureContainerHeight = m_signatureContainer.GetComponent<UIWidget>().height;
        FillPlacardInfo();
    }
	
	private void MyUpdate(System.Object o)
	{
		int nOffset = 0;
        // The signature block adds its height plus Y_OFFSET only when the selected notice shows a
        // signature.
        if (m_selectedLeftTableItem != null && m_selectedLeftTableItem.m_placardInfo != null && m_selectedLeftTableItem.m_placardInfo.SignatureVisible)
        {
            nOffset = m_signatureContainerHeight + Y_OFFSET;
        }
        
        // Example: clip offset 0, title 50, content 400, signature 60 + 13 and the extra 10 give
        // 533, which is more than a 450 panel, so the arrow shows.
        bool bIsDownArrowShow = ((m_rightScrollView.panel.clipOffset.y + m_titleContainer.height + (float)m_rightContentLabel.height + (float)nOffset + 10.0f) > m_scrollViewPanel.height);
        m_downArrow.SetActive(bIsDownArrowShow);
		
		m_slider.gameObject.SetActive(m_rightScrollView.shouldMoveVertically);

	}

    public static void AddPopUIAnimation(GameObject vGo)
    {
		if( vGo == null )
		{
			return;
		}
		// An existing TweenAlpha is reused, and the close callback is removed first so that
		// finishing this forward tween does not run OnTweenDisappearOver.
		TweenAlpha vTA = vGo.GetComponent<TweenAlpha>();
		if( vTA != null )
		{
			EventDelegate.Remove(vTA.onFinished, OnTweenDisappearOver);
			vTA.PlayForward();

			TweenPosition vTP = vGo.GetComponent<TweenPosition>();
			if( vTP != null)
			{
				vTP.PlayForward();
			}
		}
		else
		{
        	// Without a TweenAlpha, the animation type from Tab_UIInfo row 177 is used, and
        	// nothing happens if that row is missing.
        	Tab_UIInfo vUIInfo = DataInstance<Tab_UIInfo>.Instance.GetDataById(177);
			if(vUIInfo != null)
			{
            	UIAnimationUtil.AddPopUIAnimation((int)vUIInfo.AnimationType, vGo);
			}
		}
    }

	public void PlacardCloseBtnOnClick()
	{
        if (!m_isTipsShow)
        {
            ClosePlacard();
        }
        else
        {
            UIManager.CloseUI(UIInfo.Placard, true, false, null);
        }
	}

    void ClosePlacard()
    {
		GameManager.gameManager.SoundManager.PlaySoundEffect( (int)Sound.EntranceGongGao);

		// Both tweens play in reverse when present, and OnTweenDisappearOver is registered to run
		// when the alpha tween finishes.
		TweenAlpha vTA = rootObj.GetComponent<TweenAlpha>();
		if( vTA != null )
		{
			vTA.SetOnFinished( OnTweenDisappearOver );
			vTA.PlayReverse();
			TweenPosition vTP = rootObj.GetComponent<TweenPosition>();
			if( vTP != null)
			{
				vTP.PlayReverse();
			}
		}
		OnTweenDisappearOver();
	}

	private static void  OnTweenDisappearOver()
	{
		// The hide step is skipped once OnDestroy has cleared m_instance, but UIManager is asked
		// to close the panel either way.
		if( m_instance != null )
		{
			inst.canDestory = false;
			inst.SetRootObjActive(false);
		}
		UIManager.CloseUI(UIInfo.Placard, true, false, null);
    }
    
    public void RequestPlacardListFile()
    {
    }
	
	public void ShowPlacardPanel()
	{
        UIManager.ShowUI(UIInfo.Placard);
	}
	
	private void FillPlacardInfo()
	{
		// Children are destroyed and the selection is cleared first, so the first new entry's
		// click is not ignored as already selected.
		NGUITools.DestroyChildren( m_leftGrid.transform );
        Dictionary<int, Tab_PlacardInfo> placardData = DataInstance<Tab_PlacardInfo>.Instance.GetData();
        GameObject placardTableItem;
        PlacardLeftTableItem placardTableItemScript = null;
        int nIndex = 0;
        m_selectedLeftTableItem = null;

        if (m_lstOwnedAccount.Count > 0)
        {
            ReFillPlacardInfo(m_lstOwnedAccount);

            // With owned entries listed and the first of them selected, nIndex starts far below
            // zero so that no table row reaches 0 and takes the selection.
            nIndex = -999999;
        }

        foreach (KeyValuePair<int,Tab_PlacardInfo> placard in placardData)
        {
            placardTableItem = NGUITools.AddChild(m_leftGrid.gameObject, m_prfbPlacardLeftTableItem);
            placardTableItemScript = CheckAndAddComp<PlacardLeftTableItem>(placardTableItem);
            if (placardTableItemScript != null)
            {
                string aLabelGongGaoTitle = placard.Value.Name;
                // Names longer than nine characters show the first nine plus "...", so a
                // twelve-character name is cut to nine characters.
                if (aLabelGongGaoTitle.Length > 9)
                {
                    placardTableItemScript.m_nameLabel.text = aLabelGongGaoTitle.Substring(0, 9) + "...";
                }
                else
                {
                    placardTableItemScript.m_nameLabel.text = aLabelGongGaoTitle;
                }

                
                // The full name and all other fields are kept in placardInfo; only the label text
                // is shortened.
                placardTableItemScript.m_placardInfo.Content = placard.Value.Content;
                placardTableItemScript.m_placardInfo.id = placard.Value.ID;
                placardTableItemScript.m_placardInfo.Name = placard.Value.Name;
                placardTableItemScript.m_placardInfo.RightTitle = placard.Value.RightTitle;
                placardTableItemScript.m_placardInfo.SignatureDate = placard.Value.SignatureDate;
                placardTableItemScript.m_placardInfo.SignatureName = placard.Value.SignatureName;
                placardTableItemScript.m_placardInfo.SignatureVisible = placard.Value.SignatureVisible;
                placardTableItemScript.m_placardInfo.Content = placard.Value.Content;

                UIEventListener.Get(placardTableItemScript.rootObj).onClick = PlacardTableItemOnClick;

                if (nIndex == 0)
                {
                    PlacardTableItemOnClick(placardTableItemScript.rootObj);
                }

                nIndex++;
            }
        }
        m_leftGrid.Reposition();
		m_leftScrollView.ResetPosition();
	}

    public void FillRePlacardInfo(List<PlacardLeftTableItem.placardInfo> vInfo)
    {
        // Null or empty input is ignored, leaving the previous owned entries and the list
        // unchanged.
        if (vInfo == null || vInfo.Count == 0)
        {
            return;
        }

        // The stored list is replaced, not appended to, and the whole list is rebuilt from it plus
        // the table.
        m_lstOwnedAccount.Clear();

        m_lstOwnedAccount.AddRange(vInfo);
        FillPlacardInfo();
    }
	
	private void ReFillPlacardInfo(List<PlacardLeftTableItem.placardInfo> vInfo)
	{
        GameObject leftTableItem;
        PlacardLeftTableItem leftTableItemScript = null;
        int nIndex = 0;

        for (int i = 0; i < vInfo.Count; i++)
		{
            leftTableItem = NGUITools.AddChild(m_leftGrid.gameObject, m_prfbPlacardLeftTableItem);
            leftTableItemScript = CheckAndAddComp<PlacardLeftTableItem>(leftTableItem);
            if (leftTableItemScript != null)
            {
                string aLabelGongGaoTitle = vInfo[i].Name;
                if (aLabelGongGaoTitle.Length > 9)
                {
                    leftTableItemScript.m_nameLabel.text = aLabelGongGaoTitle.Substring(0, 9) + "...";
                }
                else
                {

                    leftTableItemScript.m_nameLabel.text = aLabelGongGaoTitle;
                }
                // The row takes the caller's placardInfo object itself, replacing the empty one
                // made in Awake.
                leftTableItemScript.m_placardInfo = vInfo[i];
                UIEventListener.Get(leftTableItemScript.rootObj).onClick = PlacardTableItemOnClick;

                // Only the first owned entry is auto-selected here; FillPlacardInfo then keeps its
                // own counter away from zero.
                if (nIndex == 0)
                {
                    PlacardTableItemOnClick(leftTableItemScript.rootObj);
                }

                nIndex++;
            }
		}
		
		m_leftGrid.Reposition();
		m_leftScrollView.ResetPosition();
	}
	
	private void PlacardTableItemOnClick(GameObject go)
	{
		if (go == null)
        {
            return;
        }

		PlacardLeftTableItem leftTableItemScript = CheckAndAddComp<PlacardLeftTableItem>(go);
		if (leftTableItemScript == null)
        {
            return;
        }

		// Clicking the already-selected row does nothing, so the right pane and its scroll
		// position are kept.
		if (m_selectedLeftTableItem == leftTableItemScript)
        {
            return;
        }
        
		if (m_selectedLeftTableItem != null)
        {
            m_selectedLeftTableItem.Selected = false;
        }
        
		m_selectedLeftTableItem = leftTableItemScript;
		m_selectedLeftTableItem.Selected = true;
		
		// A RightTitle of "-1" hides the title row instead of showing that text.
		if( leftTableItemScript.m_placardInfo.RightTitle == "-1" )
		{
			m_rightTitleContainer.SetActive(false);
		}
		else
		{
			m_rightTitleContainer.SetActive(true);
			m_rightTitleLabel.text = leftTableItemScript.m_placardInfo.RightTitle;
		}
		
		m_rightContentLabel.text = leftTableItemScript.m_placardInfo.Content.Replace("#r", "\n");
        m_signatureContainer.SetActive(leftTableItemScript.m_placardInfo.SignatureVisible);
        // The signature sits Y_OFFSET below the content label's bottom: content at y -40 with
        // height 200 puts it at -253.
        m_signatureContainer.transform.localPosition = new Vector3(m_signatureContainer.transform.localPosition.x, m_rightContentLabel.transform.localPosition.y - (m_rightContentLabel.height + Y_OFFSET));
		m_signatureNameLabel.text = leftTableItemScript.m_placardInfo.SignatureName;
        m_dateLabel.text = leftTableItemScript.m_placardInfo.SignatureDate;

		m_rightScrollView.ResetPosition();
	}

    void	SetTips(bool bIsTips)
    {
        m_isTipsShow = bIsTips;
    }

    private void HandleOnEnable(string str)
    {
        // Rebind events carry an object name, and only the one matching this panel is handled.
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<List<PlacardLeftTableItem.placardInfo>>(EEventType.EVENT_ADD_PLACARD_PANEL_INFO, FillRePlacardInfo);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.EVENT_IS_TIPS_SHOW, SetTips);
        CEventManager.Instance.RegisterEvent(EEventType.EVENT_PLACARD_PANEL_CLOSED, PlacardCloseBtnOnClick);

        // The timer is registered under the name "MyUpdate", which HandleOnDisable uses to remove
        // it.
        Timer aTimer = TimerManager.Inst.CreateTimer(0.0f, 0.2f, -1, false, "MyUpdate", MyUpdate);
        this.AddTimer2Comp(aTimer);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<List<PlacardLeftTableItem.placardInfo>>(EEventType.EVENT_ADD_PLACARD_PANEL_INFO, FillRePlacardInfo);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EVENT_IS_TIPS_SHOW, SetTips);
        CEventManager.Instance.UnRegisterEvent(EEventType.EVENT_PLACARD_PANEL_CLOSED, PlacardCloseBtnOnClick);

        this.RemoveTimer("MyUpdate");
    }
	
	public void	OnDestroy()
	{
        // Cleared first so that a close callback arriving later leaves inst alone.
        m_instance = null;
        // The panel's event handlers, update timer and rebind listeners go with it; a second call
        // finds it already recycled.
        if (rootObj != null)
        {
            Dispose();
        }
		GameObject.Destroy( inst.rootObj );
        Recyle();
	}

	public override void	Dispose ()
	{
        // Removes the per-show handlers and timer through the same name check, then the rebind
        // listeners that Awake registered.
        HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_ACTIVE_HANDLE_REBIND, HandleOnEnable );
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_CLOSE_HANDLE_REBIND, HandleOnDisable );
	}
}
