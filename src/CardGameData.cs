/*
 * Keeps the client's copy of a card collection and star-picture progress in fixed-size byte
 * arrays, where each card or star-picture id is stored at index id minus one. Server replies come
 * in through FillCards, UpdateCardData, Lighten, Redraw and Challenge. Each one writes the counts
 * and states, fires CEventManager events, and most then recompute the card-button hint and red
 * points. Read methods work out whether cards are sufficient, sort star pictures, and derive
 * extra-property values from the StarmapBase and StarmapRandom tables. ListCardInfo and
 * ListStarPictureInfo are UI-side wrappers, CCoolDownData merges cooldown units by id, and
 * ChiJiData decodes a day-stamped rank from mission data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Linq;

using Shark;
using Games.LogicObj;
using ixlavo.hotfix;

public class CardGameData
{
    /// <summary>
    /// Card ids 1..256 map to m_Cards indexes 0..255. Other ids are ignored on write and read back
    /// as zero.
    /// </summary>
    public const int Max_Card_Count = 256;
    /// <summary>
    /// Star-picture ids 1..1024 map to indexes 0..1023 of every m_sp array.
    /// </summary>
    public const int Max_StarPicture_Count = 1024;
    public const int Max_Challenge_Count = 3;
    public const float DIVISION_FACTOR = 100.0f;//extra proper in db is stored with times of 100 and need to div with this factor before use.

    /// <summary>
    /// Values run from WHITE = 1 to ORANGE = 5. No member has the value 0.
    /// </summary>
    public enum eCardQuanlity
    {
        WHITE = 1,
        GREEN,
        BLUE,
        PURPLE,
        ORANGE,
    }
    /// <summary>
    /// Holds six entries, indexes 0 to 5, which is one more than the five quality values above.
    /// </summary>
    public static string[] m_quanlityResName = new string[] { "card_0",
                                                              "card_1",
                                                              "card_2",
                                                              "card_3",
                                                              "card_4",
                                                              "card_5"
                                                            };

    public enum eGoToCardShopType
    {
        None = 0,
        FromCardTab = 1,
        FromStarPictureTab = 2,
    }


    //服务器这边卡牌物品ID等于120000000+卡牌ID
    public const int CardItemMod = 120000000;

    /// <summary>
    /// Only Lighten sets this, for battle star pictures, together with OpenPanelForStarPictureId.
    /// In this class only CleanUp clears it.
    /// </summary>
    public bool ShouldOpenPanel { get; set; } //需要打开面板
    public int OpenPanelForStarPictureId { get; set; } //将要打开的面板对应的星图的ID


    /// <summary>
    /// One byte per card, so each stored count is limited to 0..255.
    /// </summary>
    public byte[] m_Cards;

    /// <summary>
    /// Per-star-picture state byte. Lighten writes 1 and Redraw writes 2, and GetStarPictureState
    /// reads it back as eStarPictureState.
    /// </summary>
    public byte[] m_spState;
    /// <summary>
    /// Gear index of the first extra property. GetRandomGroupProperty uses it to pick an entry from
    /// the computed group list.
    /// </summary>
    public byte[] m_spExtraPropGearId1;
    /// <summary>
    /// Gear index of the second extra property. Redraw stores it only for star pictures whose
    /// config has IsDoubleAttr.
    /// </summary>
    public byte[] m_spExtraPropGearId2;
    /// <summary>
    /// Star power per star picture. GetExtraProperty compares it with the config's PowerMax to
    /// choose between the power ranges and the normal ranges.
    /// </summary>
    public byte[] m_spStarPower;

    /// <summary>
    /// Filled only by FillCards in this class. Challenge replies update card counts but not this
    /// array.
    /// </summary>
    public byte[] m_spChallengeCount;

    public eGoToCardShopType GoToCardShopType { get; set; }

    public bool NoMoreWarningYunaBaoConsume { get; set; }

    /// <summary>
    /// Allocates all arrays through CleanUp, so no array field is ever null after construction.
    /// </summary>
    public CardGameData()
    {
        CleanUp();
    }

	/// <summary>
	/// Replaces every array with a new zero-filled one: all card counts become 0 and all star
	/// pictures return to state 0. CarScore and OpenPanelForStarPictureId keep their values.
	/// </summary>
	public void CleanUp()
	{
        ShouldOpenPanel = false;
        GoToCardShopType = eGoToCardShopType.None;
        m_Cards = new byte[Max_Card_Count];
        NoMoreWarningYunaBaoConsume = false;
		m_spState = new byte[Max_StarPicture_Count];
        m_spExtraPropGearId1 = new byte[Max_StarPicture_Count];
        m_spExtraPropGearId2 = new byte[Max_StarPicture_Count];
        m_spStarPower = new byte[Max_StarPicture_Count];
		m_spChallengeCount = new byte[Max_StarPicture_Count];
	}

    public void Update()
    {
        
    }
    /// <summary>
    /// Total card score. FillCards and UpdateCardData overwrite it with the server's value.
    /// </summary>
    public int CarScore { get; set; }

    private void PrivateSetCardCount(int cardId, byte cardCount)
    {
        // Ids outside 1..Max_Card_Count are dropped without any error.
        if ( cardId <= 0 || cardId > Max_Card_Count)
            return;

        m_Cards[cardId - 1] = cardCount;
    }

    private byte PrivateGetCardCount(int cardId)
    {
        // An out-of-range id reads as 0, the same as a card that is not owned.
        if (cardId <= 0 || cardId > Max_Card_Count)
            return 0;

        return m_Cards[cardId - 1];
    }

    /// <summary>
    /// The modulo accepts either form of id. Item id 120000007 % 120000000 gives 7, and a plain
    /// card id 7 stays 7. A negative id such as -1 stays -1 and is then rejected by the range
    /// check.
    /// </summary>
    public void SetCardCount(int cardId, byte cardCount)
    {
        PrivateSetCardCount(cardId % CardItemMod, cardCount);
    }

    public byte GetCardCount(int cardId)
    {
        return PrivateGetCardCount(cardId % CardItemMod);
    }

    /// <summary>
    /// Bulk load from a server snapshot. Each Array.Copy copies the source's length, so a source
    /// array longer than the local one (256 or 1024) makes Array.Copy throw. A shorter one leaves
    /// the remaining entries holding their previous values.
    /// </summary>
    public void FillCards(GC_DispatchEventList.GC_SearchFriend_Ret.SMDCard card)
    {
        Array.Copy(card.m_Cards, m_Cards, card.m_Cards.Length);
        Array.Copy(card.m_spState, m_spState, card.m_spState.Length);
        Array.Copy(card.m_spExtraPropGearId1, m_spExtraPropGearId1, card.m_spExtraPropGearId1.Length);
        Array.Copy(card.m_spExtraPropGearId2, m_spExtraPropGearId2, card.m_spExtraPropGearId2.Length);
        Array.Copy(card.m_spStarPower, m_spStarPower, card.m_spStarPower.Length);
        Array.Copy(card.m_spChallengeCount, m_spChallengeCount, card.m_spChallengeCount.Length);
        CarScore = card.m_cardScore;
        // Red points and the hint event are refreshed only when the CardOpen bit is set in the
        // player's FunctionOpen flags.
        if (BitOperator.GetBitFlag( GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.CardOpen))
        {
            //红点
            GameManager.gameManager.UpAndRedPointManager.CheckCard();

            CEventManager.Instance.FireEvent(EEventType.eEevent_OnCardBtnHintChanged, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
        }
    }

    /// <summary>
    /// Handles a count update in two modes. A break update only adjusts counts and reports the
    /// surplus. A normal update builds a gain message from the config names, fires the wider set of
    /// events, and refreshes the hint and red points.
    /// </summary>
    public void UpdateCardData(GC_DispatchEventList.GC_Update_Card_Data vMsg)
    {
        if (vMsg.isCardBreak)
        {
            //卡牌突破 不用提示单纯更新数据
            int unUsedCardCount = 0;
            int diff = 0;
            // Loops over cardsId.Count, so cardsAmount must have at least as many entries as
            // cardsId.
            for (int i = 0; i < vMsg.cardsId.Count; i++)
            {
                //卡牌是否突破 突破才有可能有没用的卡牌id返回
                diff = GetCardCount(vMsg.cardsId[i]) - vMsg.cardsAmount[i];
                if (diff > 0)
                    unUsedCardCount += diff;
                //卡片数量
                SetCardCount(vMsg.cardsId[i], vMsg.cardsAmount[i]);
            }

            // Tip 11513 receives the surplus card count and the added score, and appears only when
            // addScore is positive.
            if (vMsg.addScore > 0)
                MessageTipManager.ShowTips(11513, unUsedCardCount, vMsg.addScore);

            CarScore = vMsg.cardScore;
            CEventManager.Instance.FireEvent(EEventType.eEvent_CardScoreUpdate, vMsg.cardScore, vMsg.cardsId, vMsg.cardsAmount);
            //计入卡牌数量变化通知
            CEventManager.Instance.FireEvent(EEventType.eEvent_Card_Break, vMsg.cardsId, vMsg.cardsAmount);
            // Returning here skips the hint event, the red-point check and the Leader_Equip event
            // that the normal path fires.
            return;
        }

        // 卡片数量
        byte[] equantities = new byte[vMsg.cardsAmount.Length];
        Tab_CardBase tcb;
        StringBuilder cardInfoItemSb = new StringBuilder();
        StringBuilder cardInfoUnitedSb = new StringBuilder();
        for (int i = 0; i < vMsg.cardsId.Count; i++)
        {
            tcb = DataInstance<Tab_CardBase>.Instance.GetDataById(vMsg.cardsId[i]);//卡牌配置表查询效率高
            // Cards without a Tab_CardBase row are skipped entirely, including their count update,
            // so their stored count stays unchanged.
            if (tcb != null)
            {
                // Computes the gain as the new amount minus the stored amount, again before
                // SetCardCount replaces the stored value.
                equantities[i] = (byte)(vMsg.cardsAmount[i] - GetCardCount(vMsg.cardsId[i]));//cardsAmount存储获取卡片数量
                if (equantities[i] > 0)
                {
                    string styleColor = UIManager.Get3rdLevelUIColorByQuality(tcb.Quality);
                    // isNoTips suppresses only the gained-item text. Cards whose count is
                    // unchanged are still collected in cardInfoUnitedSb.
                    if (!vMsg.isNoTips)
                    {
                        cardInfoItemSb.Append(styleColor)
                            .Append(tcb.CardName)
                            .Append("[-]")
                            .Append(" x")
                            .Append(equantities[i])
                            .Append(" ");
                    }
                }
                else if (equantities[i] == 0)
                {
                    // A zero gain means the count did not change. Such names feed the
                    // decomposition part of messages 11543 and 11504.
                    cardInfoUnitedSb.Append(tcb.CardName)
                        .Append(" ");
                }

                //卡片数量
                SetCardCount(vMsg.cardsId[i], vMsg.cardsAmount[i]);
            }
        }
        //卡片总评分
        CarScore = vMsg.cardScore;
        //星图激活造成自动分解
        bool bIsParseByLighten = false;
        string cardLightenInfo;
        // Three message choices. With added score and no gained items, 11543 is used and
        // bIsParseByLighten is set, which forces the tip even when isNoTips is set. With added
        // score and gained items, 11504 lists both. Without added score, 11503 lists only the
        // gains.
        if (vMsg.addScore > 0)//发放了卡片分解得所得星点
        {
            if (string.IsNullOrEmpty(cardInfoItemSb.ToString()))
            {
                cardLightenInfo = StrDictionary.GetClientDictionaryString("#{11543}", cardInfoUnitedSb.ToString(), vMsg.addScore);
                bIsParseByLighten = true;
            }
            else
            {
                cardLightenInfo = StrDictionary.GetClientDictionaryString("#{11504}", cardInfoItemSb.ToString(), cardInfoUnitedSb.ToString(), vMsg.addScore);
            }
        }
        else
        {
            cardLightenInfo = StrDictionary.GetClientDictionaryString("#{11503}", cardInfoItemSb.ToString());
        }
        // Also pushes the score into the money pool, passing false so that a positive increase
        // shows a money tip.
        if (vMsg.isSyncCardScore)
        {
            CEventManager.Instance.FireEvent(EEventType.eEvent_ActCardScoreUpdate, vMsg.cardScore);
            UpdateCardScore(vMsg.cardScore, false);
        }
        if (!vMsg.isNoTips || bIsParseByLighten)
        {
            MessageTipManager.ShowTips(cardLightenInfo);
        }
        CEventManager.Instance.FireEvent(EEventType.eEvent_CardScoreUpdate, CarScore, vMsg.cardsId, vMsg.cardsAmount);
        //计入卡牌数量变化通知
        CEventManager.Instance.FireEvent(EEventType.eEvent_Card_Break, vMsg.cardsId, vMsg.cardsAmount);
        CEventManager.Instance.FireEvent(EEventType.eEvent_Leader_Equip, vMsg.cardsId, vMsg.cardsAmount);//卡牌数量变化，更新到领袖装备

        // The hint is computed on the CardGameData held by PlayerDataPool after all count events
        // have fired.
        CEventManager.Instance.FireEvent(EEventType.eEvent_OnCardBtnHintChanged, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
        GameManager.gameManager.UpAndRedPointManager.CheckCard();
        cardInfoItemSb = null;
        cardInfoUnitedSb = null;
    }

    /// <summary>
    /// 更新卡牌积分（通过星点激活和重绘产生卡牌分解导致的）
    /// </summary>
    /// <param name="nSyncCardScore"></param>
    public void UpdateCardScore(int nSyncCardScore, bool bIsNoTip = true)
    {
        
        // Takes the money value before setting the new one, so the difference can be shown. For
        // example, old 100 and sync 130 show a gain of 30. A drop or no change shows nothing. With
        // the default bIsNoTip = true the value is set silently except for the event.
        Obj_MainPlayer vpMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        PlayerData.MONEY vpMoney = GameManager.gameManager.PlayerDataPool.Money;
        int vnTemp = vpMoney.GetMoney_CardScore();
        vpMoney.SetMoney(MONEYTYPE.MONEY_CARD_SCORE, nSyncCardScore);
        CEventManager.Instance.FireEvent(EEventType.eEvent_ActCardScoreUpdate, vpMoney.GetMoney_CardScore());

        if (vpMoney.GetMoney_CardScore() - vnTemp > 0 && !bIsNoTip)
        {
            MessageTipManager.ShowMoneyTips(
                    Utils.GetMoneyName(MONEYTYPE.MONEY_CARD_SCORE),
                    Utils.GetMoneyIcon(MONEYTYPE.MONEY_CARD_SCORE),
                    7, vpMoney.GetMoney_CardScore() - vnTemp);

            // The chat gain message is added only when a main player object exists. The money tip
            // above does not depend on it.
            if (vpMainPlayer != null)
            {
                GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.MT_Money_Gain, MONEYTYPE.MONEY_CARD_SCORE, vpMoney.GetMoney_CardScore() - vnTemp,null);
            }
        }
    }

    /// <summary>
    /// Scans every StarmapBase row and counts those in the given section whose state is lit or
    /// higher. The cost grows with the whole table, not just the chapter.
    /// </summary>
    public int GetLightenedStarPictureListCountByChapterId(int chapterId)
    {
        Tab_StarmapSection ss = DataInstance<Tab_StarmapSection>.Instance.GetDataById(chapterId);
        Dictionary<int, Tab_StarmapBase> starPictures = DataInstance<Tab_StarmapBase>.Instance.GetData();
        int count = 0;
        foreach (KeyValuePair<int, Tab_StarmapBase> sbase in starPictures)
        {
            if (sbase.Value.SectionID == chapterId)
            {
                if (IsLightened(sbase.Value.ID)) count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Returns the section's star pictures in three groups: those that can be lit now, then those
    /// already lit, then the rest. Each group keeps the dictionary's enumeration order.
    /// </summary>
    public List<ListStarPictureInfo> GetStarPictureListByChapterId(int chapterId)
    {
        List<ListStarPictureInfo> starPictures = new List<ListStarPictureInfo>();
        Tab_StarmapSection ss = DataInstance<Tab_StarmapSection>.Instance.GetDataById(chapterId);
        Dictionary<int, Tab_StarmapBase> sbases = DataInstance<Tab_StarmapBase>.Instance.GetData();
        

        ListStarPictureInfo i = new ListStarPictureInfo();
        foreach (Tab_StarmapBase sb in sbases.Values)
        {
            if (sb.SectionID == chapterId)
            {
                i = new ListStarPictureInfo();
                i.m_chapterId = chapterId;
                i.m_starPictureId = sb.ID;
                i.m_name = sb.Name;
                i.m_starPictureBase = sb;
                starPictures.Add(i);
            }
        }

        List<ListStarPictureInfo> sortedStarPictures = new List<ListStarPictureInfo>();

        for (int k = 0; k < starPictures.Count; k++)
        {
            if (starPictures[k].IsCanLighten())
            {
                sortedStarPictures.Add(starPictures[k]);
                // Decrementing k after RemoveAt makes the next pass re-read the same index, which
                // now holds the following element. Without it, every element after a removed one
                // would be skipped.
                starPictures.RemoveAt(k);
                k--;
            }
        }
        for (int j = 0; j < starPictures.Count; j++)
        {
            if (IsLightened(starPictures[j].m_starPictureId))
            {
                sortedStarPictures.Add(starPictures[j]);
                starPictures.RemoveAt(j);
                j--;
            }
        }
        // No increment is needed here, because removing index 0 each time moves the next element
        // into that slot until the list is empty.
        for (int i1 = 0; i1 < starPictures.Count; )
        {
            sortedStarPictures.Add(starPictures[i1]);
            starPictures.RemoveAt(i1);
        }

        return sortedStarPictures;
    }

    public static string GetPropertyNameById(int propertyId)
    {
        // Builds a client dictionary key of the form "#{id}". For example, property 12 looks up
        // "#{12}".
        var name = "#{" + propertyId + "}";
        string clientText = StrDictionary.GetClientDictionaryString(name);
        return clientText;
    }

    public static int GetPropertyIdByName(string sName)
    {
        // A linear reverse lookup that tries ids 0 to 1000 inclusive and returns the first id
        // whose text equals sName, or -1 if none matches.
        const int maxId = 1000;
        for (int i = 0; i <= maxId; i++)
        {
            if (GetPropertyNameById(i) == sName)
                return i;
        }
        return -1;
    }

    public void Lighten(GC_DispatchEventList.GC_StarPicture_Lighten_Ret vMsg)
    {
        // A non-zero result returns before the sound, any state change or any event.
        if (vMsg.result != 0)
            return;//错误

        GameManager.gameManager.SoundManager.PlaySoundEffect(21014);
        // The state is written before the chapter count below, so
        // GetLightenedStarPictureListCountByChapterId already includes this star picture.
        if (vMsg.starPictureId > 0 && vMsg.starPictureId <= Max_StarPicture_Count)
        {
            m_spState[vMsg.starPictureId - 1] = 1;
        }

        // Card counts are updated only when both lists are present. The event below still fires
        // with whatever lists arrived.
        if (vMsg.cardsId != null && vMsg.cardsAmount != null)
        {
            for (int i = 0; i < vMsg.cardsId.Count; i++)
            {
                SetCardCount(vMsg.cardsId[i], vMsg.cardsAmount[i]);
            }
        }

        //自动解构
        CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_Lighten, vMsg.starPictureId, vMsg.cardsId, vMsg.cardsAmount);

        Tab_StarmapBase sb = DataInstance<Tab_StarmapBase>.Instance.GetDataById(vMsg.starPictureId);
        if (sb != null)
        {
            if (sb.IsBattle)
            {
                MessageTipManager.ShowTips(11528, sb.Name); //"成功激活星图{0}！"
                // The open-panel request is recorded only for battle star pictures. Non-battle
                // ones get neither the tip nor the flag.
                ShouldOpenPanel = true;
                OpenPanelForStarPictureId = vMsg.starPictureId;
            }

            Tab_StarmapSection ss = DataInstance<Tab_StarmapSection>.Instance.GetDataById(sb.SectionID);
            // Fires the section's lit count and its MaxStarmap only when the section row exists.
            int count = GetLightenedStarPictureListCountByChapterId(sb.SectionID);
            if (ss != null)
                CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_LightenedInfo, sb.SectionID, count, ss.MaxStarmap);
        }

        CEventManager.Instance.FireEvent(EEventType.eEvent_OnCardBtnHintChanged, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
        GameManager.gameManager.UpAndRedPointManager.CheckCard();
    }

    public void Redraw(GC_DispatchEventList.GC_StarPicture_Redraw_Ret vMsg)
    {
        // A failed result is ignored, as in Lighten.
        if (vMsg.result != 0)
            return;//错误

        GameManager.gameManager.SoundManager.PlaySoundEffect(21015);

        if (vMsg.starPictureId > 0 && vMsg.starPictureId <= Max_StarPicture_Count)
        {
            // Sets the state to 2 regardless of the earlier state. Unlike in Lighten, cardsId is
            // used below without a null check.
            m_spState[vMsg.starPictureId - 1] = 2;
        }

        for (int i = 0; i < vMsg.cardsId.Count; i++)
        {
            SetCardCount(vMsg.cardsId[i], vMsg.cardsAmount[i]);
        }

        // Stores the new star power and gear ids before the events fire, so listeners read the
        // redrawn values.
        UpdateStarPicture(vMsg);

        CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_RedrawStarPictureResponse, vMsg);
        CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_Redraw, vMsg);
        CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_AutoRedraw, vMsg);

        CEventManager.Instance.FireEvent(EEventType.eEvent_OnCardBtnHintChanged, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
        GameManager.gameManager.UpAndRedPointManager.CheckCard();
    }

    /// <summary>
    /// For an in-range id the StarmapBase row must exist, because sb is dereferenced for
    /// IsDoubleAttr. The gear id array needs index 1 only when IsDoubleAttr is set.
    /// </summary>
    private void UpdateStarPicture(GC_DispatchEventList.GC_StarPicture_Redraw_Ret vMsg)
    {
        Tab_StarmapBase sb = DataInstance<Tab_StarmapBase>.Instance.GetDataById(vMsg.starPictureId);
        if (vMsg.starPictureId > 0 && vMsg.starPictureId <= Max_StarPicture_Count)
        {
            int index = vMsg.starPictureId - 1;
            // The cast keeps only the low 8 bits of starPower, so values above 255 are not kept
            // whole.
            m_spStarPower[index] = (byte)vMsg.starPower;
            m_spExtraPropGearId1[index] = vMsg.extraPropertyGearIdArr[0];
            if (sb.IsDoubleAttr)
                m_spExtraPropGearId2[index] = vMsg.extraPropertyGearIdArr[1];
        }
    }

    /// <summary>
    /// Applies the new card counts and announces the challenge, with no result check and no write
    /// to m_spChallengeCount.
    /// </summary>
    public void Challenge(GC_DispatchEventList.GC_StarPicture_Challenge_Ret vMsg)
    {

        for (int i = 0; i < vMsg.cardsId.Count; i++)
        {
            SetCardCount(vMsg.cardsId[i], vMsg.cardsAmount[i]);
        }

        CEventManager.Instance.FireEvent(EEventType.eEvent_Challenge_Card, vMsg.cardsId, vMsg.cardsAmount);
        CEventManager.Instance.FireEvent(EEventType.eEvent_StarPicture_Challenge, vMsg);
        CEventManager.Instance.FireEvent(EEventType.eEvent_OnCardBtnHintChanged, GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint());
        GameManager.gameManager.UpAndRedPointManager.CheckCard();
    }

    public bool IsLightened(int starPictureId)
    {
        // Any state at or above Lighted counts as lit. Ids outside 1..1024 are never lit.
        return starPictureId > 0 && starPictureId <= Max_StarPicture_Count &&
            GetStarPictureState(starPictureId) >= eStarPictureState.Lighted;
    }

    public bool IsRedrawed(int starPictureId)
    {
        // Out-of-range ids read as Unlight through GetStarPictureState, so they are never reported
        // as redrawn.
        return GetStarPictureState(starPictureId) == eStarPictureState.Redraw;
    }

    public eStarPictureState GetStarPictureState(int starPictureId)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return eStarPictureState.Unlight;
        }
        return (eStarPictureState)m_spState[starPictureId - 1];
    }

    /// <summary>
    /// Returns -1 for an out-of-range id, which differs from the 0 stored for an in-range star
    /// picture with no power set.
    /// </summary>
    public int GetStarPower(int starPictureId)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }
        return m_spStarPower[starPictureId - 1];
    }

    public int GetChallengeCount(int starPictureId)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }
        return m_spChallengeCount[starPictureId - 1];
    }

    private int GetExtraPropGearId1(int starPictureId)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }
        return m_spExtraPropGearId1[starPictureId - 1];
    }

    private int GetExtraPropGearId2(int starPictureId)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }
        return m_spExtraPropGearId2[starPictureId - 1];
    }

    public int GetExtraPropGearId(int starPictureId, int index)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }

        // Index 0 reads the first gear array. Any other index, including negative ones, reads the
        // second.
        if (index == 0)
            return m_spExtraPropGearId1[starPictureId - 1];
        else
            return m_spExtraPropGearId2[starPictureId - 1];   
    }

    /// <summary>
    /// Chooses value ranges by star power. Above PowerMax it uses the Attribute*PowerValue minimums
    /// and PowerRandomID, otherwise the Attribute*MinValue minimums and NormalRandomID. Index 0
    /// gives attribute 1. Other indexes give attribute 2 only when IsDoubleAttr is set, and 0
    /// otherwise.
    /// </summary>
    public int GetExtraProperty(int starPictureId, int properIdx)
    {
        if (starPictureId <= 0 || starPictureId > Max_StarPicture_Count)
        {
            return -1;
        }

        // For an in-range id both the StarmapBase row and the chosen StarmapRandom row must exist,
        // because both are dereferenced without checks.
        Tab_StarmapBase sb = DataInstance<Tab_StarmapBase>.Instance.GetDataById(starPictureId);
        Tab_StarmapRandom sr = null;
        int index = starPictureId - 1;
        int diceAttribute;
        int min;
        bool bIsLightByCardN = false;
        if (m_spStarPower[index] > sb.PowerMax)
        {
            bIsLightByCardN = true;
            min = sb.Attribute1PowerValue;
            diceAttribute = sb.PowerRandomID;
        }
        else
        {
            min = sb.Attribute1MinValue;
            diceAttribute = sb.NormalRandomID;
        }
        sr = DataInstance<Tab_StarmapRandom>.Instance.GetDataById(diceAttribute);

        if (properIdx == 0)
            return GetRandomGroupProperty(min, sb.Attribute1MaxValue, sr, GetExtraPropGearId1(starPictureId));

        else if (sb.IsDoubleAttr)
        {
            if (bIsLightByCardN)
                min = sb.Attribute2PowerValue;
            else
                min = sb.Attribute2MinValue;
            return GetRandomGroupProperty(min, sb.Attribute2MaxValue, sr, GetExtraPropGearId2(starPictureId));
        }
        return 0;
    }

    /// <summary>
    /// Splits [min, max] into GroupsNum steps and returns the step selected by groupId. For
    /// example, min 10, max 29 and 4 groups give a step of 5 and the list 15, 20, 25, 29, where the
    /// last 30 is capped to max. groupId 2 then returns 25, and any groupId of 4 or more returns 0.
    /// </summary>
    private int GetRandomGroupProperty(int min, int max, Tab_StarmapRandom sr, int groupId)
    {
        int[] list = new int[sr.GroupsNum];

        //设计文档里的浮动系数
        float inc = CalcOneGroupProperty(min, max, sr.GroupsNum);

        for (int i = 0; i < sr.GroupsNum; i++)
        {
            // Step i reaches min + (i+1)*inc, so the first group is already one step above min.
            int v = Mathf.FloorToInt(min + (i + 1) * inc);
            if (v > max)
                v = max;

            list[i] = v;

            if (list[i] > max)
            {
                list[i] = max;
            }
        }

        if (groupId >= list.Length)
        {
            return 0;
        }

        return list[groupId];
    }

    /// <summary>
    /// Formats as "[1,2,]", adding a comma after every element including the last.
    /// </summary>
    private string ArrayToString(int[] arr)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[");
        for (int i = 0; i < arr.Length; i++)
        {
            sb.Append(arr[i]).Append(",");
        }
        sb.Append("]");
        return sb.ToString();
    }

    /// <summary>
    /// The division runs on ints before the result becomes a float. For example, (30 - 10 + 1) / 4
    /// gives 5, not 5.25. A groupNum of 0 throws DivideByZeroException.
    /// </summary>
    private float CalcOneGroupProperty(int min, int max, int groupNum)
    {
        return (((max - min) + 1) / groupNum);
    }

    /// <summary>
    /// True only when each of the first RequireNum entries has a count above zero, so RequireNum 0
    /// gives true. An entry of -1 reads as count 0, because -1 % CardItemMod is -1, which is out of
    /// range.
    /// </summary>
    public bool IsCardEnoughForStarPicture(Tab_StarmapBase sb)
    {
        if (sb == null)
            return false;

        int requiredCount = 0;
        int ownedCount = 0;
        for (int i = 0; i < sb.RequireNum; i++)
        {
            var cardId = sb.RequireIDList[i];
            requiredCount++;
            if (GetCardCount(cardId) > 0)
                ownedCount++;
        }
        return ownedCount >= requiredCount;
    }

    /// <summary>
    /// False if the card is already owned. Otherwise true when every other required entry, ignoring
    /// -1 entries, is owned, that is, when this card is the last one missing.
    /// </summary>
    public bool IsCardNowNeedForLightenStarPicture(Tab_StarmapBase vStarmapBase, int nCardId)
    {
        if (GetCardCount(nCardId) > 0)
            return false;

        for (int i = 0; i < vStarmapBase.RequireNum; i++)
        {
            if (vStarmapBase.RequireIDList[i] != -1 && vStarmapBase.RequireIDList[i] != nCardId &&
                GetCardCount(vStarmapBase.RequireIDList[i]) <= 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Skips -1 slots and returns on the first unlit star picture whose cards are all owned. A null
    /// section gives false.
    /// </summary>
    public bool IsChapterHasCanLightenStarPictures(Tab_StarmapSection ss)
    {
        if (ss == null)
            return false;
        Tab_StarmapBase sb;
        for (int i = 0; i < ss.StarmapList.Count; i++)
        {
            if (ss.StarmapList[i] != -1)
            {
                sb = DataInstance<Tab_StarmapBase>.Instance.GetDataById(ss.StarmapList[i]);
                if (!IsLightened(ss.StarmapList[i]) && IsCardEnoughForStarPicture(sb))
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Returns true as soon as any section at or below the player's level has a star picture that
    /// can be lit. A missing section table or missing base attributes give false.
    /// </summary>
    public bool CheckCardBtnHint()
    {
        Dictionary<int, Tab_StarmapSection> starmapSection = DataInstance<Tab_StarmapSection>.Instance.GetData();

        if (starmapSection == null)
            return false;

        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr == null)
            return false;


        foreach (var item in starmapSection)
        {
            if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level >= item.Value.UnlockLevel)
            {
                if (IsChapterHasCanLightenStarPictures(item.Value))
                {
                    return true;
                }
            }
        }
        return false;
    }
}

/// <summary>
/// UI row data for one card: id, owned count, quality, and the number of copies chosen for
/// breaking.
/// </summary>
public class ListCardInfo
{
    private int m_id;
    private int m_count;

    private int m_breakNum;
    private byte m_showTipsDelayCounter;

    private CardGameData.eCardQuanlity m_quanlity;

    public ListCardInfo()
    {
        m_id = 0;
        m_count = 0;
        cti = null;
    }

    public CardTableItem cti { get; set; }

    public int Id
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public int Count
    {
        get { return m_count; }
        set { m_count = value; }
    }

    public CardGameData.eCardQuanlity Quanlity
    {
        get { return m_quanlity; }
        set { m_quanlity = value; }
    }

    public bool IsAboutToBreaking { get; set; }

    /// <summary>
    /// Clamps the value to 0..Count. Each attempt above Count bumps a byte counter, and tip 11533
    /// shows only when the old counter value has its low four bits set, that is, on the 16th, 32nd
    /// and later attempts. Because 256 is a multiple of 16, wrapping keeps that cycle.
    /// </summary>
    public int BreakCount
    {
        get { return m_breakNum; }
        set
        {
            m_breakNum = value;
            if (m_breakNum > m_count)
            {
                m_breakNum = m_count;
                if ((m_showTipsDelayCounter++ & 0x0F) == 0x0F)
                    MessageTipManager.ShowTips(11533);//消耗卡牌数量不能超过已有数量
            }

            if (m_breakNum < 0)
                m_breakNum = 0;
        }
    }
}

/// <summary>
/// UI row for one star picture. Its checks always query the CardGameData on PlayerDataPool.
/// </summary>
public class ListStarPictureInfo
{
    public string m_name;
    public int m_chapterId;
    public int m_starPictureId;
    public Tab_StarmapBase m_starPictureBase;

    public ListStarPictureInfo()
    {

    }

    public bool IsCanLighten()
    {
        // A lit star picture can never be lit again, whatever cards are owned.
        if (GameManager.gameManager.PlayerDataPool.CardGameData.IsLightened(m_starPictureId))
            return false;

        return GameManager.gameManager.PlayerDataPool.CardGameData.IsCardEnoughForStarPicture(m_starPictureBase);
    }

    public bool IsCanRedraw()
    {
        //全部激活了才能重绘
        return GameManager.gameManager.PlayerDataPool.CardGameData.IsCardEnoughForStarPicture(m_starPictureBase);
    }


    //获得拥有卡片的种类数量
    public int GetOwenedCardTypes()
    {
        // Counts owned entries among the first RequireNum required ids. A repeated id is counted
        // each time it appears.
        int count = 0;

        CardGameData cgd = GameManager.gameManager.PlayerDataPool.CardGameData;

        for (int i = 0; i < m_starPictureBase.RequireNum; i++)
        {
            var cardId = m_starPictureBase.RequireIDList[i];
            if (cgd.GetCardCount(cardId) > 0)
                count++;
        }
        return count;
    }

    //获得所需卡片的总数
    public int GetMaxCardTypes()
    {
        return m_starPictureBase.RequireNum;
    }
}

/// <summary>
/// Keeps cooldown units in a list with at most one unit per m_nCdId when filled only through
/// FillData. Lookups scan the list linearly.
/// </summary>
public class CCoolDownData
{
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit> m_lstCd;

    public CCoolDownData()
    {
        m_lstCd = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit>();
    }

    /// <summary>
    /// An existing id has its start and duration overwritten in place. An unseen id has the
    /// incoming unit object itself appended, so a repeated id later in lstData updates that same
    /// object.
    /// </summary>
    public void FillData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDCoolDownUnit> lstData)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            bool bNew = true;
            for (int k = 0; k < m_lstCd.Count; k++)
            {
                if (m_lstCd[k].m_nCdId == lstData[i].m_nCdId)
                {
                    bNew = false;
                    m_lstCd[k].m_nCdStartTime = lstData[i].m_nCdStartTime;
                    m_lstCd[k].m_nCdTime = lstData[i].m_nCdTime;
                    break;
                }
            }
            if (bNew)
            {
                m_lstCd.Add(lstData[i]);
            }
        }
    }

    public long GetCdStartTime(int nId)
    {
        for (int i = 0; i < m_lstCd.Count; i++)
        {
            if (m_lstCd[i].m_nCdId == nId)
            {
                return m_lstCd[i].m_nCdStartTime;
            }
        }
        // An unknown id gives start 0, so it reads as no cooldown.
        return (long)0;
    }

    public int GetCdTime(int nId)
    {
        for (int i = 0; i < m_lstCd.Count; i++)
        {
            if (m_lstCd[i].m_nCdId == nId)
            {
                return m_lstCd[i].m_nCdTime;
            }
        }
        return 0;
    }

    public int GetCdTimeElapsed(int nId)
    {
        for (int i = 0; i < m_lstCd.Count; i++)
        {
            if (m_lstCd[i].m_nCdId == nId)
            {
                // Elapsed time is the ServerTimeHelper clock minus the stored start, truncated to
                // int.
                return (int)(ServerTimeHelper.CurServerTime - m_lstCd[i].m_nCdStartTime);
            }
        }
        return 0;
    }

    public int GetCdTimeLeft(int nId)
    {
        for (int i = 0; i < m_lstCd.Count; i++)
        {
            if (m_lstCd[i].m_nCdId == nId)
            {
                // The remaining time can be negative once the cooldown has passed. An unknown id
                // gives 0.
                return m_lstCd[i].m_nCdTime - (int)(ServerTimeHelper.CurServerTime - m_lstCd[i].m_nCdStartTime);
            }
        }
        return 0;
    }

    public bool WhetherOutCd(int nId)
    {
        // True when the remaining time is 0 or less, which includes ids that are not in the list.
        if (GetCdTimeLeft(nId) > 0) return false;
        else return true;
    }

    public void HeartBeatCd()
    {
        // Iterates backwards so that RemoveAt does not shift entries that have not been checked
        // yet. This sweep compares start plus duration with TimeUtility.GetServerMilliseconds().
        for (int i = m_lstCd.Count - 1; i >= 0; i--)
        {
            if (m_lstCd[i].m_nCdStartTime + m_lstCd[i].m_nCdTime < TimeUtility.GetServerMilliseconds())
            {
                m_lstCd.RemoveAt(i);
            }
        }
    }

    public void RemoveCdTime(int nId)
    {
        // Removes only the first unit with this id, then returns.
        for (int i = 0; i < m_lstCd.Count; i++)
        {
            if (m_lstCd[i].m_nCdId == nId)
            {
                m_lstCd.RemoveAt(i);
                return;
            }
        }
    }
}

//赤击赛
public class ChiJiData
{
    /// <summary>
    /// Caches the last decoded rank. The getter overwrites it on every read.
    /// </summary>
    int m_Rank;
    //当前赤击赛的排名，已经经过验证的
    public int Rank
    {
        get
        {
            // The mission value packs day * 100 + rank. For example, 1234507 decodes to day 12345
            // and rank 7, so only ranks 0..99 fit.
            int iValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eChiJiRank);
            int oldday = iValue / 100;
            int newday = TimeCheckHelp.CheckRefreshTime(oldday, ERefreshType.RT_Day);
            // If the refresh check moves the stored day forward, the rank belongs to an earlier
            // period and reads as 0.
            if (oldday != newday)
            {
                m_Rank = 0;
            }
            else
            {
                m_Rank = iValue % 100;
            }
            return m_Rank;
        }
    }
}
