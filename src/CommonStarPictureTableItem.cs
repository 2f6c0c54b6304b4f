/*
 * Drives one star-picture entry: Init caches the player's card data, the parent panel and the
 * ListStarPictureInfo, then UpdateControls rebuilds card slots, counts, button caption, property
 * rows and star power from that data. Init must run first, because the update and click methods
 * dereference m_lspi and m_cardGameData, which only Init sets. The action button goes to
 * ButtonOnClick, which picks a dialog type from the lightened state, the extra-property caps and
 * whether enough cards are owned. ShowCGCommonDlg then either opens a confirmation box whose OK
 * sends a lighten, redraw or challenge request over the network, or hands a shortage list to the
 * parent panel. Redraw and UpdateExtraProperty take a redraw return message and refresh the view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CommonStarPictureTableItem : ComponentBase
{
    /// <summary>
    /// Selects whether SetPropertyBarValues shows only the base values or also each extra value
    /// with its percentage of the cap.
    /// </summary>
    private enum eSetPropertyType
    {
        BeforeLightenedBar,
        AfterLightenedBar
    }
	/// <summary>
	/// Chosen by ButtonOnClick and ContinueRedraw, which use CARD_SHORTAGE, CHALLENGE,
	/// LIGHTEN_CONSUME and REDRAW_CONSUME.
	/// </summary>
	public enum eDlgType
	{
        CARD_BREAK,
		CARD_SHORTAGE, 
		LIGHTEN_CONSUME, 
		REDRAW_CONSUME, 
		CHALLENGE
	}

	#region ComponentBase functions
	public override void Awake()
	{
		SetAttributes();
	}
	
	private void SetAttributes()
	{
        AttributeList attrList = GetAttrList();

        // Widget order in the attribute list is fixed: 11 to 15 form the first property row, 16 to
        // 20 the second, and 21 is the action button wired to ButtonOnClick.
        m_sixCardContainer = attrList.m_lstGameObj[0];
        m_challengeIcon = attrList.m_lstGameObj[1];
        m_titleLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_starPowerLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_btnLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_normalBtn = attrList.m_lstGameObj[5];
        m_starContainer = attrList.m_lstGameObj[6];
        m_cardNumLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();
        m_redPoint = attrList.m_lstGameObj[8];
        m_brightBg = attrList.m_lstGameObj[9];
        m_grayBg = attrList.m_lstGameObj[10];
        m_propertyLabel_0 = attrList.m_lstGameObj[11].GetComponent<UILabel>();
        m_normalPropLabel_0 = attrList.m_lstGameObj[12].GetComponent<UILabel>();
        m_extraPropLabel_0 = attrList.m_lstGameObj[13].GetComponent<UILabel>();
        m_extraPropPercentLabel_0 = attrList.m_lstGameObj[14].GetComponent<UILabel>();
        m_effectPoint_0 = attrList.m_lstGameObj[15];
        m_propertyLabel_1 = attrList.m_lstGameObj[16].GetComponent<UILabel>();
        m_normalPropLabel_1 = attrList.m_lstGameObj[17].GetComponent<UILabel>();
        m_extraPropLabel_1 = attrList.m_lstGameObj[18].GetComponent<UILabel>();
        m_extraPropPercentLabel_1 = attrList.m_lstGameObj[19].GetComponent<UILabel>();
        m_effectPoint_1 = attrList.m_lstGameObj[20];
		attrList.m_lstGameObj[21].GetComponent<UIButton>().onClick.Add(new EventDelegate(ButtonOnClick));
	}
	
	private void EnableMask(bool enable)
	{
		// Only the caption changes; UpdateControls passes true while the picture is not yet
		// lightened, and Lighten passes false.
		if (enable == false)
		{
            SetButtonName(StrDictionary.GetClientDictionaryString("#{1667006}"));
		}
		else
		{
            SetButtonName(StrDictionary.GetClientDictionaryString("#{1667007}"));
		}
	}
	
	private void EnableRedPoint(bool enable)
	{
		m_redPoint.gameObject.SetActive(enable);
	}
	
	public void EnableChallengeFlag(bool enable)
	{
		m_challengeIcon.SetActive(enable);
	}
	
	#endregion

	/// <summary>
	/// Gets all cards in the list that are owned by the player.
	/// </summary>
	/// <returns>
	/// A list of cards that are owned by the player.
	/// </returns>
	public List<ListCardInfo> GetLightenOrRedrawCards()
	{
		List<ListCardInfo> cardsOwned = new List<ListCardInfo>();
		ListCardInfo cardOwned;
		int cardID;
		// Only the first RequireNum ids of RequireIDList are checked, and each owned card is
		// listed once with Count 1, however many copies the player holds.
		for (int i = 0; i < m_lspi.m_starPictureBase.RequireNum; i++)
		{
			cardID = m_lspi.m_starPictureBase.RequireIDList[i];
			if (m_cardGameData.GetCardCount(cardID) > 0)
			{
				cardOwned = new ListCardInfo();
				cardOwned.Id = cardID;
				cardOwned.Count = 1;
				cardsOwned.Add(cardOwned);
			}
		}
		return cardsOwned;
	}
	
	/// <summary>
	/// Gets all the cards in the list that are NOT owned by the player.
	/// </summary>
	/// <returns>
	/// A list of cards that are not owned by the player.
	/// </returns>
	public List<ListCardInfo> GetShortageCards()
	{
		List<ListCardInfo> shortageCards = new List<ListCardInfo>();
		ListCardInfo cardShortage;
		int cardID;
		for (int i = 0; i < m_lspi.m_starPictureBase.RequireNum; i++)
		{
			cardID = m_lspi.m_starPictureBase.RequireIDList[i];
			// The complement of GetLightenOrRedrawCards over the same first RequireNum ids; a
			// count of zero or below counts as missing.
			if (m_cardGameData.GetCardCount(cardID) <= 0)
			{
				cardShortage = new ListCardInfo();
				cardShortage.Id = cardID;
				cardShortage.Count = 1;
				shortageCards.Add(cardShortage);
			}
		}
		return shortageCards;
	}
	
	/// <summary>
	/// Called when [button on click].
	/// </summary>
	public void ButtonOnClick()
	{
		eDlgType type;
		List<ListCardInfo> cardInfos = null;
        // Before lightening there are three outcomes: enough cards on a battle picture gives
        // CHALLENGE, enough cards otherwise gives LIGHTEN_CONSUME, and too few gives CARD_SHORTAGE
        // with the missing cards.
        if (m_cardGameData.IsLightened(m_lspi.m_starPictureId) == false)
		{
            if (isCanLighten())
			{
                if (m_lspi.m_starPictureBase.IsBattle == true)
					type = eDlgType.CHALLENGE;
				else
					type = eDlgType.LIGHTEN_CONSUME;
                cardInfos = this.GetLightenOrRedrawCards();
			}
			else
			{
				type = eDlgType.CARD_SHORTAGE;
                cardInfos = this.GetShortageCards();
			}
		}
		else
		{
            int extra0 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 0);
            int extra1 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 1);
            // After lightening, if the first extra value has reached its cap, or the second has on
            // a two-attribute picture (extra0 120 with cap 120, say), a confirmation box opens
            // first and its OK continues in ContinueRedraw; the normal dialog is skipped on this
            // path.
            if (extra0 >= m_lspi.m_starPictureBase.Attribute1MaxValue
                || (m_lspi.m_starPictureBase.IsDoubleAttr == true && extra1 >= m_lspi.m_starPictureBase.Attribute2MaxValue))
            {
                string warnning = StrDictionary.GetClientDictionaryString("#{11516}");
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11518}"), warnning, ContinueRedraw);
                return;
            }
            if (isCanRedraw())
            {
                type = eDlgType.REDRAW_CONSUME;
                cardInfos = this.GetLightenOrRedrawCards();
            }
			else
			{
				type = eDlgType.CARD_SHORTAGE;
                cardInfos = this.GetShortageCards();
			}
		}
        ShowCGCommonDlg(type, cardInfos, m_lspi);
	}

    /// <summary>
    /// The same redraw-or-shortage choice as the lightened branch of ButtonOnClick, but without the
    /// cap check, so it runs once the player has accepted the cap warning.
    /// </summary>
    private void ContinueRedraw()
    {
        eDlgType type;
        List<ListCardInfo> cardInfos = null;
        if (isCanRedraw())
        {
            type = eDlgType.REDRAW_CONSUME;
            cardInfos = this.GetLightenOrRedrawCards();
        }
        else
        {
            type = eDlgType.CARD_SHORTAGE;
            cardInfos = this.GetShortageCards();
        }
        ShowCGCommonDlg(type, cardInfos, m_lspi);
    }

    /// <summary>
    /// Called when [cancle BTN on click].
    /// </summary>
	public void CancleBtnOnClick()
	{
		// Only hides this entry's root object; no data is reset.
		this.rootObj.SetActive(false);
	}

    public void ShowCGCommonDlg(eDlgType type, List<ListCardInfo> cardInfos, ListStarPictureInfo lspi)
    {
        MessageBoxLogic.OnOKClick okClick = null;
        // Replaces any list kept from an earlier click.
        m_allCardsInfo = cardInfos;
        string title = StrDictionary.GetClientDictionaryString("#{11516}");
        string content = "";
        switch (type)
        {
            case eDlgType.CARD_SHORTAGE:
                content = StrDictionary.GetClientDictionaryString("#{11517}");
                break;
            case eDlgType.CHALLENGE:
                okClick = RequestChallenge;
                content = StrDictionary.GetClientDictionaryString("#{11519}");
                break;
            case eDlgType.LIGHTEN_CONSUME:
                okClick = RequestLighten;
                content = StrDictionary.GetClientDictionaryString("#{11521}");
                break;
            case eDlgType.REDRAW_CONSUME:
                okClick = RequestRedraw;
                content = StrDictionary.GetClientDictionaryString("#{11520}");
                break;
        }
        // Challenge, lighten and redraw ask for confirmation before sending their request through
        // okClick, and shortage is handed to the parent panel.
        if (type == eDlgType.CHALLENGE)
        {
            MessageBoxLogic.OpenOKCancelBox(content, title, okClick);
            return;
        }
        if (type == eDlgType.CARD_SHORTAGE)
        {
            m_parentPanel.ShowCardShortageMsgBox(m_lspi, title, content, cardInfos);
            return;
        }
        if (okClick != null)
        {
            MessageBoxLogic.OpenOKCancelBox(content, title, okClick);
        }
    }

    private void RequestChallenge()
    {
        // The count array is indexed by starPictureId - 1; at three or more recorded challenges a
        // tip is shown and no request is sent.
        if (m_cardGameData.m_spChallengeCount[m_lspi.m_starPictureId - 1] >= 3)
        {
            MessageTipManager.ShowTips(11502);
            return;
        }
        Shark.GC_DispatchEventList.CG_StarPicture_Challenge_Ask msg = new Shark.GC_DispatchEventList.CG_StarPicture_Challenge_Ask();
        msg.starPictureId = m_lspi.m_starPictureId;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    private void RequestRedraw()
    {
        Shark.GC_DispatchEventList.CG_StarPicture_Redraw_Ask msg = new Shark.GC_DispatchEventList.CG_StarPicture_Redraw_Ask();
        msg.starPictureId = m_lspi.m_starPictureId;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    private void RequestLighten()
    {
        // A battle picture sends a challenge request here as well, gated by GetChallengeCount
        // against the same limit of three; only a non-battle picture sends the lighten request.
        if (m_lspi.m_starPictureBase.IsBattle)
        {
            if (GameManager.gameManager.PlayerDataPool.CardGameData.GetChallengeCount(m_lspi.m_starPictureId) < 3)
            {
                Shark.GC_DispatchEventList.CG_StarPicture_Challenge_Ask challengeMsg = new Shark.GC_DispatchEventList.CG_StarPicture_Challenge_Ask();
                challengeMsg.starPictureId = m_lspi.m_starPictureId;
                Shark.NetworkSystem.Instance.SendMessage(challengeMsg);
                return;
            }
            MessageTipManager.ShowTips(11502);
            return;
        }
        Shark.GC_DispatchEventList.CG_StarPicture_Lighten_Ask lightenMsg = new Shark.GC_DispatchEventList.CG_StarPicture_Lighten_Ask();
        lightenMsg.starPictureId = m_lspi.m_starPictureId;
        Shark.NetworkSystem.Instance.SendMessage(lightenMsg);
    }
	
	private void SetButtonName(string name)
	{
		m_btnLabel.text = name;
	}
	
	/// <summary>
	/// Switches the caption and red point to the lightened state without reloading data;
	/// UpdateControls does the full refresh.
	/// </summary>
	public void Lighten()
	{
		EnableMask(false);
		EnableRedPoint(false);
        ShowBottomContainer(true);
	}

    public void Redraw(Shark.GC_DispatchEventList.GC_StarPicture_Redraw_Ret vMsg)
    {
        // A full refresh with the redraw effects played on the effect points.
        UpdateControls(true);
    }

	private void UpdateStarPower(int min, int max)
	{
        if (m_starPowerLabel.gameObject.activeSelf == false)
        {
            m_starPowerLabel.gameObject.SetActive(true);
        }
        int extra0 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 0);
        int extra1 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 1);
        // The label is shown first. When every attribute is at its cap (the first alone for a
        // single-attribute picture, both for a double one), the normal button is hidden and a
        // fixed text replaces the power figure; ButtonOnClick warns as soon as any one cap is
        // reached.
        if ((m_lspi.m_starPictureBase.IsDoubleAttr == false && extra0 >= m_lspi.m_starPictureBase.Attribute1MaxValue)
            || (m_lspi.m_starPictureBase.IsDoubleAttr == true && extra0 >= m_lspi.m_starPictureBase.Attribute1MaxValue && extra1 >= m_lspi.m_starPictureBase.Attribute2MaxValue))
        {
            ShowNormalBtn(false);
            m_starPowerLabel.text = StrDictionary.GetClientDictionaryString("#{11534}");
            return;
        }
		if (min == max)
		{
			m_starPowerLabel.text = StrDictionary.GetClientDictionaryString("#{11525}");
        }
		else
		{
			// With power 100 and max 100 the fixed text above shows; 40 and 100 give 60; if power
			// exceeds max, as with 120 and 100, diff falls back to max, 100.
			int diff = 0;
			if (min > max)
			{
				diff = max;
			}
			else
			{
				diff = max - min;
			}
            m_starPowerLabel.text = StrDictionary.GetClientDictionaryString("#{11524}", diff);
		}
	}

    private void ShowNormalBtn(bool isShowNormal)
    {
        m_normalBtn.SetActive(isShowNormal);
    }

	public void Init(ChapterDetailInfoPanel parentPanel, ListStarPictureInfo lspi)
	{
        // Order matters: data, parent panel and picture info must be cached before UpdateControls
        // reads them.
        m_cardGameData = GameManager.gameManager.PlayerDataPool.CardGameData;

		m_parentPanel = parentPanel;
		m_lspi = lspi;

        // Removes effects left on the effect points by earlier redraws, so a reused entry starts
        // without them.
        NGUITools.DestroyChildren(m_effectPoint_0.transform);
        NGUITools.DestroyChildren(m_effectPoint_1.transform);

        ShowNormalBtn(true);

        m_isNotLightenedYet = !m_cardGameData.IsLightened(m_lspi.m_starPictureId);

        ShutDownBreathingEffect();

        // The red point starts off; UpdateCardCount inside UpdateControls turns it back on when an
        // unlit picture can be lightened.
        EnableRedPoint(false);
        UpdateControls(false);
	}

    /// <summary>
    /// Updates breathing effect and property values
    /// </summary>
    public void UpdateExtraProperty(Shark.GC_DispatchEventList.GC_StarPicture_Redraw_Ret vMsg)
    {
        // Unlike Redraw, this refreshes only the star effect and the property rows, not the card
        // slots, caption or star power.
        UpdateBreathEffect();
        SetPropertyBarValues(eSetPropertyType.AfterLightenedBar, m_lspi);
    }

    private void UpdateBreathEffect()
    {
        int extra0 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 0);
        int extra1 = m_cardGameData.GetExtraProperty(m_lspi.m_starPictureId, 1);
        // Any attribute at its cap gives the golden look with both star children shown; otherwise
        // the white look shows only child "0".
        if (extra0 >= m_lspi.m_starPictureBase.Attribute1MaxValue
            || (m_lspi.m_starPictureBase.IsDoubleAttr == true && extra1 >= m_lspi.m_starPictureBase.Attribute2MaxValue))
        {
            ShowGoldenBreathingEffect();
        }
        else
        {
            ShowWhiteBreathingEffect();
        }
    }

    private void UpdateControls(bool bRedrawUpdate)
    {
        // Card slots and counts refresh first; UpdateCardCount checks m_lspi for null on its own.
        UpdateCardCount();
        if (m_lspi == null)
		{
			return;
		}

        ShowBottomContainer(m_cardGameData.IsLightened(m_lspi.m_starPictureId));
        EnableMask(!m_cardGameData.IsLightened(m_lspi.m_starPictureId));
        EnableChallengeFlag(m_lspi.m_starPictureBase.IsBattle);

        // Not lightened: base values only and star power hidden. Lightened but not redrawn: base
        // values with star power shown. Redrawn: extra values with percentages, the star effect
        // and star power.
        if (m_cardGameData.IsLightened(m_lspi.m_starPictureId) == false)
        {
            SetPropertyBarValues(eSetPropertyType.BeforeLightenedBar, m_lspi);
            m_starPowerLabel.gameObject.SetActive(false);
        }
        else
        {
            // The card is lightened, but not redrawed yet.
            if (m_cardGameData.IsRedrawed(m_lspi.m_starPictureId) == false)
            {
                SetPropertyBarValues(eSetPropertyType.BeforeLightenedBar, m_lspi);
            }
            else
            {
                UpdateBreathEffect();
                SetPropertyBarValues(eSetPropertyType.AfterLightenedBar, m_lspi);
            }
            // Star power is compared against the table's PowerMax.
            UpdateStarPower(m_cardGameData.GetStarPower(m_lspi.m_starPictureId), m_lspi.m_starPictureBase.PowerMax);
        }
        if (bRedrawUpdate == true)
        {
            // Effects only play for a redraw update, on the first point and, for a two-attribute
            // picture, also on the second.
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_kapai_chonghui_01", m_effectPoint_0, 0, "BG_UI_kapai_chonghui_01", 3000, null);
            if (m_lspi.m_starPictureBase.IsDoubleAttr)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_kapai_chonghui_01", m_effectPoint_1, 0, "BG_UI_kapai_chonghui_01", 3000, null);
            }
        }
        
    }
	
	private bool isCanLighten()
	{
        return m_lspi.IsCanLighten();
	}
	
	public bool isCanRedraw()
	{
        return m_lspi.IsCanRedraw();
	}

    private void SetPropertyBarValues(eSetPropertyType type, ListStarPictureInfo lspi)
    {
        m_propertyLabel_0.text = CardGameData.GetPropertyNameById(lspi.m_starPictureBase.Attribute1ID);
        // One builder is reused for every label and emptied with Remove(0, Length) before each new
        // text.
        StringBuilder builder = new StringBuilder();
        builder.Append("+").Append(UIManager.GetAttrValueTxt(lspi.m_starPictureBase.Attribute1Value, (Shark.EPropertyType)lspi.m_starPictureBase.Attribute1ID, 0));
        m_normalPropLabel_0.text = builder.ToString();
		float percent = 0;
        if (type == eSetPropertyType.AfterLightenedBar)
        {
            m_extraPropLabel_0.gameObject.SetActive(true);
            m_extraPropPercentLabel_0.gameObject.SetActive(true);
            int extra0 = m_cardGameData.GetExtraProperty(lspi.m_starPictureId, 0);
            builder.Remove(0, builder.Length);
            builder.Append("+").Append(UIManager.GetAttrValueTxt(extra0, (Shark.EPropertyType)lspi.m_starPictureBase.Attribute1ID, 0));
            m_extraPropLabel_0.text = builder.ToString();
			// Extra 30 against a cap of 120 gives 0.25, shown as "(25%)"; the int cast truncates,
			// so 0.999 shows 99; 0 over a cap of 0 yields NaN, which is forced to 0.
			percent = extra0 / (float)lspi.m_starPictureBase.Attribute1MaxValue;
			if(float.IsNaN(percent)) percent = 0;
            builder.Remove(0, builder.Length);
            builder.Append("(").Append((int)(percent*100)).Append("%)");
            m_extraPropPercentLabel_0.text = builder.ToString();
        }
        else
        {
            m_extraPropLabel_0.gameObject.SetActive(false);
            m_extraPropPercentLabel_0.gameObject.SetActive(false);
        }

        // The second row is shown and filled only for a two-attribute picture.
        m_propertyLabel_1.gameObject.SetActive(lspi.m_starPictureBase.IsDoubleAttr);
        if (lspi.m_starPictureBase.IsDoubleAttr)
        {
            m_propertyLabel_1.text = CardGameData.GetPropertyNameById(lspi.m_starPictureBase.Attribute2ID);
            builder.Remove(0, builder.Length);
            builder.Append("+").Append(UIManager.GetAttrValueTxt(lspi.m_starPictureBase.Attribute2Value, (Shark.EPropertyType)lspi.m_starPictureBase.Attribute2ID, 0));
            m_normalPropLabel_1.text = builder.ToString();
            if (type == eSetPropertyType.AfterLightenedBar)
            {
                m_extraPropLabel_1.gameObject.SetActive(true);
                m_extraPropPercentLabel_1.gameObject.SetActive(true);
                int extra1 = m_cardGameData.GetExtraProperty(lspi.m_starPictureId, 1);
                builder.Remove(0, builder.Length);
                builder.Append("+").Append(UIManager.GetAttrValueTxt(extra1, (Shark.EPropertyType)lspi.m_starPictureBase.Attribute2ID, 0));
                m_extraPropLabel_1.text = builder.ToString();
				percent = extra1 / (float)lspi.m_starPictureBase.Attribute2MaxValue;
				if(float.IsNaN(percent)) percent = 0;
				builder.Remove(0, builder.Length);
				builder.Append("(").Append((int)(percent*100)).Append("%)");
                m_extraPropPercentLabel_1.text = builder.ToString();
            }
            else
            {
                m_extraPropLabel_1.gameObject.SetActive(false);
                m_extraPropPercentLabel_1.gameObject.SetActive(false);
            }
        }
        builder = null;
    }

	public void ShowBottomContainer(bool isLightened)
	{
	}

	public void UpdateCardCount()
	{
		if (m_lspi == null)
		{
			return;
		}

		m_titleLabel.text = m_lspi.m_name;
        UIManager.Set1stLevelUILabelColorByQuality(m_titleLabel, m_lspi.m_starPictureBase.Quality);

		m_maxCarTypes = m_lspi.GetMaxCardTypes();
		m_currCardTypesOwned = m_lspi.GetOwenedCardTypes();

        GameObject childObj;
		bool isRequred;
		bool hasCard;
        GameObject cardContainerObj;
        UISprite cardQualityFrame;
        Shark.Tab_CardBase cardinfo;
        GameObject maskObj;
        if (null != m_lspi.m_starPictureBase)
        {
            // Slots are children of m_sixCardContainer named "0", "1" and so on, one per entry in
            // RequireIDList; slots at or past RequireNum are hidden, so 6 ids with RequireNum 4
            // show slots 0 to 3.
            for (int i = 0; i < m_lspi.m_starPictureBase.RequireIDList.Count; i++)
            {
                childObj = m_sixCardContainer.transform.Find(i.ToString()).gameObject;
                if (childObj == null)
                    continue;
                // Assigned with =, so repeated refreshes replace the handler instead of stacking
                // it.
                UIEventListener.Get(childObj).onClick = CardIconOnClick;
                isRequred = i < m_lspi.m_starPictureBase.RequireNum;
                childObj.SetActive(isRequred);
                GameObject noCardContainer = childObj.transform.Find("NoCard").gameObject;
                if (noCardContainer != null)
                    noCardContainer.SetActive(!isRequred);

                cardContainerObj = childObj.transform.Find("HasCard").gameObject;
                if (cardContainerObj != null)
                    cardContainerObj.SetActive(isRequred);

                if (isRequred)
                {
                    hasCard = m_cardGameData.GetCardCount(m_lspi.m_starPictureBase.RequireIDList[i]) > 0;
                    if (cardContainerObj != null)
                    {
                        maskObj = cardContainerObj.transform.Find("Mask").gameObject;
                        if (maskObj != null)
                        {
                            // The mask covers each required card the player owns none of.
                            maskObj.SetActive(!hasCard);
                        }

                        cardinfo = Shark.DataInstance<Shark.Tab_CardBase>.Instance.GetDataById(m_lspi.m_starPictureBase.RequireIDList[i]);

                        if (cardinfo != null)
                        {
                            cardQualityFrame = cardContainerObj.transform.Find("QualityFrame").GetComponent<UISprite>();
                            UISprite sprite = cardContainerObj.transform.Find("Icon").GetComponent<UISprite>();

                            UIManager.SetItemQualityIcon(cardQualityFrame, cardinfo.Quality);

                            UIManager.SetSprite(sprite, cardinfo.CardIcon);
                        }
                    }
                }
            }
        }
		StringBuilder builder = new StringBuilder();
		// Shows owned over max card types, such as "4/6", and passes whether owned reaches max to
		// SetLabelColorByEnough.
		builder.Append(m_currCardTypesOwned).Append("/").Append(m_maxCarTypes);
		m_cardNumLabel.text = builder.ToString();
		builder = null;

        UIManager.SetLabelColorByEnough(m_cardNumLabel, m_currCardTypesOwned >= m_maxCarTypes);

        // The red point appears only for an unlit picture that can be lightened; the bright
        // background marks whether the next action, lighten or redraw, is available.
        if (m_cardGameData.IsLightened(m_lspi.m_starPictureId) == false)
        {
            EnableRedPoint(isCanLighten());
            ShowBrightBg(isCanLighten());
        }
        else
        {
            ShowBrightBg(isCanRedraw());
        }
	}

	private void CardIconOnClick(GameObject vGo)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

		// A slot's object name is its index into RequireIDList, matching the Find(i.ToString())
		// lookup in UpdateCardCount.
		int index = int.Parse(vGo.name);
		m_parentPanel.ShowCardTipsPanel(m_lspi.m_starPictureBase.RequireIDList[index], m_lspi.m_starPictureBase.ID);
	}

	private void ShowBrightBg(bool isBright)
	{
		// The two backgrounds are always set opposite to each other.
		m_brightBg.SetActive(isBright);
		m_grayBg.SetActive(!isBright);
	}
	
	#region Getters
	public ChapterDetailInfoPanel GetParentPanel()
	{
		return m_parentPanel;
	}

    public ListStarPictureInfo GetCurrentListStarPictureInfo()
    {
        return m_lspi;
    }
	#endregion

    /// <summary>
    /// Golden shows both star children and white shows only child "0"; ShutDownBreathingEffect,
    /// called from Init, hides the whole container.
    /// </summary>
    public void ShowGoldenBreathingEffect()
    {
        m_starContainer.SetActive(true);
        m_starContainer.transform.Find("0").gameObject.SetActive(true);
        m_starContainer.transform.Find("1").gameObject.SetActive(true);
    }

    public void ShowWhiteBreathingEffect()
    {
        m_starContainer.SetActive(true);
        m_starContainer.transform.Find("0").gameObject.SetActive(true);
        m_starContainer.transform.Find("1").gameObject.SetActive(false);
    }

    private void ShutDownBreathingEffect()
    {
        m_starContainer.SetActive(false);
    }

    public override void Dispose()
    {
        // Drops widget references only; m_lspi, m_cardGameData and the parent panel stay set.
        m_sixCardContainer = null;
        m_challengeIcon = null;
        m_titleLabel = null;
        m_starPowerLabel = null;
        m_btnLabel = null;
        m_normalBtn = null;
        m_starContainer = null;
        m_cardNumLabel = null;
        m_redPoint = null;
        m_brightBg = null;
        m_grayBg = null;
        m_propertyLabel_0 = null;
        m_normalPropLabel_0 = null;
        m_extraPropLabel_0 = null;
        m_extraPropPercentLabel_0 = null;
        m_effectPoint_0 = null;
        m_propertyLabel_1 = null;
        m_normalPropLabel_1 = null;
        m_extraPropLabel_1 = null;
        m_extraPropPercentLabel_1 = null;
        m_effectPoint_1 = null;
    }

	public GameObject m_sixCardContainer;
	public GameObject m_challengeIcon;
	public UILabel m_titleLabel;
	public UILabel m_starPowerLabel;
	public UILabel m_btnLabel;
    public GameObject m_normalBtn;
    public GameObject m_starContainer;
	public UILabel m_cardNumLabel;
	public GameObject m_redPoint;
	public GameObject m_brightBg;
    public GameObject m_grayBg;
	public UILabel m_propertyLabel_0;
	public UILabel m_normalPropLabel_0;
	public UILabel m_extraPropLabel_0;
	public UILabel m_extraPropPercentLabel_0;
    public GameObject m_effectPoint_0;
	public UILabel m_propertyLabel_1;
	public UILabel m_normalPropLabel_1;
	public UILabel m_extraPropLabel_1;
	public UILabel m_extraPropPercentLabel_1;
    public GameObject m_effectPoint_1;

    private List<ListCardInfo> m_allCardsInfo;
    private bool m_isNotLightenedYet;
    /// <summary>
    /// Null until Init runs; UpdateControls and UpdateCardCount return early while it is null.
    /// </summary>
    private ListStarPictureInfo m_lspi;
    private CardGameData m_cardGameData;
	private int m_currCardTypesOwned;
	private int m_maxCarTypes;
	private ChapterDetailInfoPanel m_parentPanel;
}
