/*
 * Tracks which accessories (佩饰) the player owns and which head and chat accessory is currently
 * equipped. Add, Change and Discharge only check that the ID has a Tab_PeiShiCompoundBase row and
 * then send a CG_Peishi_Ask; none of them changes local state. The matching On* handlers update
 * the owned list and current IDs, then fire the head or chat update event. A row's category is
 * Type / 100, where 1 is head and 2 is chat, and -1 means nothing is equipped. The static helpers
 * draw an accessory ID onto a UISprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

/// <summary>
/// 名片系统，佩饰数据定义
/// </summary>
public class PeiShiDatacs
{
    /// <summary>
    /// -1 means no head accessory; the constructor and OnDischargePeiShiUnit set it.
    /// </summary>
    private int                     m_CurHeadPeiShiID;
    public int CurHeadPeiShiID
    {
        get { return m_CurHeadPeiShiID; }
    }
    private int m_CurChatPeiShiID;
    public int CurChatPeiShiID
    {
        get { return m_CurChatPeiShiID; }
    }
    /// <summary>
    /// Only cleared and appended, never reassigned, so the list GetPeiShiList returns keeps
    /// reflecting later fills and adds.
    /// </summary>
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> m_PeiShiList;

    public PeiShiDatacs()
    {
        m_CurHeadPeiShiID = -1;
        m_CurChatPeiShiID = -1;
        m_PeiShiList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData>();
    }

    /// <summary>
    /// 根据已获得的佩饰列表，填充数据
    /// </summary>
    public void FillPeiShiData(int nHeadId, int nChatId, List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> vList)
    {
        m_CurHeadPeiShiID = nHeadId;
        m_CurChatPeiShiID = nChatId;

        // The list is cleared before the null check, so a null or empty vList leaves it empty
        // rather than keeping old entries. The IDs above are stored without checking that they are
        // in the list.
        m_PeiShiList.Clear();
        if (vList != null && vList.Count > 0)
        {
            m_PeiShiList.AddRange(vList);
        }
    }
    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> GetPeiShiList()
    {
        return m_PeiShiList;
    }
    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> GetHeadList()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> ret = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData>();
        for (int i=0; i< m_PeiShiList.Count; i++)
        {
            var data = m_PeiShiList[i];
            var tabData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(data.Id);
            // Integer division picks the category, so Type 105 gives 1 (head) and 205 gives 2
            // (chat); units with no table row are skipped.
            if (tabData != null && tabData.Type / 100 == 1)
            {
                ret.Add(data);
            }
        }
        return ret;
    }
    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> GetChatList()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData> ret = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData>();
        for (int i = 0; i < m_PeiShiList.Count; i++)
        {
            var data = m_PeiShiList[i];
            var tabData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(data.Id);
            // Same filter as GetHeadList with category 2; each call builds a new list.
            if (tabData != null && tabData.Type / 100 == 2)
            {
                ret.Add(data);
            }
        }
        return ret;
    }

    public void AddNewPeiShiUnit(int nId, long lItemGuid)
    {
        // Unknown IDs are dropped silently and no request is sent.
        var tabData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask cmd = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask();
        // 0 marks an add request, 1 a change and 2 a discharge, as set by the three senders; only
        // the add carries the item GUID.
        cmd.OptType = 0;
        cmd.ID = nId;
        cmd.ItemGuid = lItemGuid;
        NetworkSystem.Instance.SendMessage(cmd);
    }
    public void ChangePeiShiUnit(int nId)
    {
        Tab_PeiShiCompoundBase tab = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask cmd = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask();
        cmd.OptType = 1;
        cmd.ID = nId;
        NetworkSystem.Instance.SendMessage(cmd);
    }
    public void DischargePeiShiUnit(int nId)
    {
        Tab_PeiShiCompoundBase tab = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask cmd = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask();
        cmd.OptType = 2;
        cmd.ID = nId;
        NetworkSystem.Instance.SendMessage(cmd);
    }

    /// <summary>
    /// 服务器返回，佩饰数据接收
    /// </summary>
    public void OnAddPeiShiUnit(int nId, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPeiShiUnitData vUnit)
    {
        // An ID with no table row is ignored, so neither the list nor any event changes.
        Tab_PeiShiCompoundBase tab = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }

        // Prevents a duplicate entry when the same ID is added again. The unit is appended before
        // the event fires, so a listener rebuilding its list on a first add finds it.
        if (!IsContains(nId))
        {
            m_PeiShiList.Add(vUnit);
        }

        // A category other than 1 or 2 still adds the unit but changes no current ID and fires no
        // event.
        switch (tab.Type / 100)
        {
            case 1:
                m_CurHeadPeiShiID = nId;
                OnHeadUpdateEvent();
                break;
            case 2:
                m_CurChatPeiShiID = nId;
                OnChatUpdateEvent();
                break;
        }
    }
    public void OnChangePeiShiUnit(int nId)
    {
        Tab_PeiShiCompoundBase tab = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        // A change only applies to an owned ID; unowned IDs are ignored and no event fires.
        if (IsContains(nId))
        {
            switch (tab.Type / 100)
            {
                case 1:
                    m_CurHeadPeiShiID = nId;
                    OnHeadUpdateEvent();
                    break;
                case 2:
                    m_CurChatPeiShiID = nId;
                    OnChatUpdateEvent();
                    break;
            }
        }
    }
    public void OnDischargePeiShiUnit(int nId)
    {
        Tab_PeiShiCompoundBase tab = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tab == null)
        {
            return;
        }
        if (IsContains(nId))
        {
            // Resets the slot of nId's category to -1 rather than removing the unit, so it stays
            // owned and can be re-equipped later.
            switch (tab.Type / 100)
            {
                case 1:
                    m_CurHeadPeiShiID = -1;
                    OnHeadUpdateEvent();
                    break;
                case 2:
                    m_CurChatPeiShiID = -1;
                    OnChatUpdateEvent();
                    break;
            }
        }
    }
    /// <summary>
    /// A linear scan by Id, used to stop OnAddPeiShiUnit from adding duplicates and to gate change
    /// and discharge.
    /// </summary>
    public bool IsContains(int nId)
    {
        for (int i=0; i<m_PeiShiList.Count; i++)
        {
            if (m_PeiShiList[i].Id == nId)
            {
                return true;
            }
        }
        return false;
    }

    public static void SetPeiShi_Head(UISprite vIcon, int nId)
    {
        Tab_PeiShiCompoundBase tabData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        // An ID with no row, such as the -1 used for an empty slot, hides the icon.
        if (tabData == null)
        {
            vIcon.gameObject.SetActive(false);
            return;
        }
        vIcon.gameObject.SetActive(true);
        vIcon.spriteName = tabData.Icon;
    }
    public static void SetPeiShi_Chat(UISprite vIcon, int nId, bool bIsRight)
    {
        // The chat icon is always shown; when there is no row, the default bubble sprite is chosen
        // by side.
        vIcon.gameObject.SetActive(true);
        Tab_PeiShiCompoundBase tabData = DataInstance<Tab_PeiShiCompoundBase>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            if (bIsRight)
            {
                vIcon.spriteName = "Chat_01";
            }
            else
            {
                vIcon.spriteName = "Chat_00";
            }
        }
        else
        {            
            vIcon.spriteName = tabData.Icon;
        }
    }

    public void OnHeadUpdateEvent()
    {
        // Fired after the current ID is updated, so listeners reading CurHeadPeiShiID see the new
        // value.
        CEventManager.Instance.FireEvent(EEventType.EEventType_OnHeadDataUpdate);
    }
    public void OnChatUpdateEvent()
    {
        // Raised the same way for the chat slot after CurChatPeiShiID changes.
        CEventManager.Instance.FireEvent(EEventType.EEventType_OnChatDataUpdate);
    }
}
