/*
 * Holds per-message chat data in a poolable record, a snapshot of a displayed piece of equipment,
 * and the color tag tables used when text is drawn. ChatInfo instances are filled by one of
 * several Init overloads: from plain arguments, from a JsonData object, or by copying another
 * ChatInfo. Each overload first resets every field through CleanUp, so whatever an overload does
 * not set falls back to the same defaults. ShowItem copies a ChatShowEquip message into its own
 * fields once, in its constructor, and merges trait attribute values from two data tables into one
 * sorted list. ColorManager.InitColor fills static and instance color strings from the client
 * dictionary, and GetAttrColor picks one of those strings for each attribute line.
 */
using UnityEngine;
using System;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using ixlavo.hotfix;

/// <summary>
/// Chat message record meant for reuse through an ObjectPool. InitPool must store the pool before
/// Recycle is called, or Recycle has no pool to return to. A recycled instance is not cleared when
/// it goes back; the next Init call clears it instead.
/// </summary>
public class ChatInfo : IPoolAllocatedObject<ChatInfo> {
    private EChannalType m_Channal;//频道
    private string m_Contents;//内容
    /// <summary>
    /// The list object is kept across reuse and only emptied by CleanUp. Init overloads add entries
    /// to it, but the UrlData setter can swap in a caller's list instead.
    /// </summary>
    private List<GC_DispatchEventList.UrlData> m_UrlData;//URL数据
	/// <summary>
	/// Reset to -1 by CleanUp, and several Init overloads leave it there for messages that have no
	/// sending player.
	/// </summary>
	private long m_lGuid;//发送者GUID
	private string m_Name;//发送者名称
    private int m_Vip;//Vip
    
    private int m_MenPai;//门派信息
    private int m_Level;//等级信息

    // Channal == System
    private bool m_IsMainPlayerSend;//是否自己发送

    // 聊天2.0
    private bool m_AutoSend;// 是否是服务器自动发送
    /// <summary>
    /// -1 after CleanUp and in every overload that takes no send time.
    /// </summary>
    private long m_lSendTime;// 发送时间
    /// <summary>
    /// -1 unless an overload supplies a receiver.
    /// </summary>
    private long m_lRecGuid;// 接收者guid

    // Channal == Team
    private bool m_IsDataTime;//Repeated消息显示时间

    // 语音
    private ulong m_lSoundDataGuid;
    private float m_fSoundDataLength;
    private string m_SoundData;

    // 跨服
    private int m_nWorldId = -1;
    /// <summary>
    /// A non-empty value on a message not sent by the local player makes IsKuaFu true.
    /// </summary>
    private string m_ServerName;
    /// <summary>
    /// -1 when no emotion is given; the JSON overload reads it from the "Emotion" key.
    /// </summary>
    private int m_EmotionId = -1;

    // 头像框， 聊天框
    private int m_HeadPeiShiId;
    private int m_ChatPeiShiId;

    /// <summary>
    /// Set only by InitPool. CleanUp does not touch it, so the pool link survives reuse.
    /// </summary>
    private ObjectPool<ChatInfo> m_Pool;

    /// <summary>
    /// Must run before Recycle, because Recycle dereferences the stored pool.
    /// </summary>
    public void InitPool(ObjectPool<ChatInfo> objPool){
        m_Pool = objPool;
    }

    /// <summary>
    /// Returns this same instance typed as ChatInfo.
    /// </summary>
    public ChatInfo Downcast() {
        return this;
    }

    /// <summary>
    /// Hands the instance back without clearing it. Stale message data stays in place until the
    /// next Init runs CleanUp.
    /// </summary>
    public void Recycle() {
        m_Pool.Recycle(this);
    }

    /// <summary>
    /// Runs CleanUp so a new instance has the same defaults as a recycled one and already owns an
    /// empty UrlData list.
    /// </summary>
    public ChatInfo() {
        CleanUp();
    }

    /// <summary>
    /// 不写在构造函数中，是为了对象池复用
    /// </summary>
    public void CleanUp () {
        m_Channal = EChannalType.Channal_All;
        m_Contents = null;
        // The list is created only once and is cleared afterwards, so reuse keeps one list object.
        // Clear empties whatever list m_UrlData holds at that moment, including one handed in
        // through the UrlData setter.
        if(m_UrlData==null){
            m_UrlData = new List<GC_DispatchEventList.UrlData>();
        }
        m_UrlData.Clear();
        m_lGuid = -1;
        m_Name = null;
        m_Vip = 0;
        m_MenPai = -1;
        m_Level = -1;
        m_IsMainPlayerSend = false;
        m_AutoSend = false;
        m_lRecGuid = -1;
        m_lSendTime = -1;
        m_IsDataTime = false;
        m_lSoundDataGuid = 0;
        m_SoundData = null;
        m_fSoundDataLength = 0;

        m_nWorldId = -1;
        m_ServerName = null;

        m_EmotionId = -1;
        m_HeadPeiShiId = 0;
        m_ChatPeiShiId = 0;
    }

    /// <summary>
    /// General overload for player messages. urlData entries are added to the owned list rather
    /// than stored as a reference, and a null urlData leaves the list empty. The sound fields keep
    /// their CleanUp values (guid 0, data null), so IsSoundChat is false afterwards. IsDataTime is
    /// forced false.
    /// </summary>
    public void Init(EChannalType type, string contents, List<GC_DispatchEventList.UrlData> urlData,
                     long lGuid, string name, int vip, int menPai,int nLevel,
                     bool isMainPlayerSend, bool autoSend = false,
                     long lRecGuid = -1, long lSendTime = -1,
                     int nWorldId = -1, string strServerName = null,
                     int nHeadId = -1, int nChatId = -1, int nEmotionId = -1)
    {
        CleanUp();
        m_Channal = type;
		m_Contents = contents;
        if (urlData != null)
        {
            m_UrlData.AddRange(urlData);
        }
		m_lGuid = lGuid;
		m_Name = name;
        m_Vip = vip;
        m_MenPai = menPai;
        m_Level = nLevel;
        m_IsMainPlayerSend = isMainPlayerSend;
        m_AutoSend = autoSend;
        m_lRecGuid = lRecGuid;
        m_lSendTime = lSendTime;
        m_IsDataTime = false;

        m_nWorldId = nWorldId;
        m_ServerName = strServerName;
        m_HeadPeiShiId = nHeadId;
        m_ChatPeiShiId = nChatId;
        m_EmotionId = nEmotionId;
    }
    
    /// <summary>
    /// Restores a message from JSON. Only Contents, UrlData, Name and SoundData are checked for a
    /// null value first. Every other key is read, turned into a string and converted, so an
    /// unconvertible value throws a FormatException out of the conversion call. WorldId, ServerName
    /// and both PeiShi ids are not read and keep their CleanUp values.
    /// </summary>
    public void Init(JsonData vData){
        CleanUp();
        m_Channal = (EChannalType)Convert.ToInt32(vData["Channal"].ToString());
        if(vData["Contents"]!=null)
            m_Contents = vData["Contents"].ToString();
        if(vData["UrlData"]!=null){
            string strUrl = vData["UrlData"].ToString();
            // UrlData is stored as one string and is parsed back into entries by
            // ChatTool.GetUrlDataFromString.
            m_UrlData.AddRange(ChatTool.GetUrlDataFromString(strUrl));
        }
        m_lGuid = Convert.ToInt64(vData["Guid"].ToString());
        if(vData["Name"]!=null)
            m_Name = vData["Name"].ToString();
        m_IsMainPlayerSend = Convert.ToBoolean(vData["IsMainPlayerSend"].ToString());
        m_AutoSend = Convert.ToBoolean(vData["AutoSend"].ToString());
        m_lRecGuid = Convert.ToInt64(vData["RecGuid"].ToString());
        m_lSendTime = Convert.ToInt64(vData["SendTime"].ToString());
        m_IsDataTime = Convert.ToBoolean(vData["IsDataTime"].ToString());
        m_lSoundDataGuid = Convert.ToUInt64(vData["SoundDataGuid"].ToString());
        if(vData["SoundData"]!=null)
            m_SoundData = vData["SoundData"].ToString();
        // float.Parse follows the current culture's decimal separator.
        m_fSoundDataLength = float.Parse(vData["SoundDataLength"].ToString());
        m_Level = Convert.ToInt32(vData["Level"].ToString());
        m_MenPai = Convert.ToInt32(vData["MenPai"].ToString());
        m_Vip = Convert.ToInt32(vData["Vip"].ToString());
        m_EmotionId = Convert.ToInt32(vData["Emotion"].ToString());
    }

    /// <summary>
    /// Copies another message. Each UrlData entry is passed through ChatTool.CloneUrlData before it
    /// is added, unlike the other overloads, which add the caller's entries directly. IsDataTime
    /// comes from bIsDataTime rather than from the source. Passing this same instance as vChatInfo
    /// copies nothing useful: CleanUp runs first, empties the shared list and resets every field
    /// before they are read.
    /// </summary>
    public void Init(ChatInfo vChatInfo,bool bIsDataTime = false){
        CleanUp();
        m_Channal = vChatInfo.Channal;
        m_Contents = vChatInfo.Contents;
        for(int i=0;i<vChatInfo.UrlData.Count;i++){
            m_UrlData.Add(ChatTool.CloneUrlData(vChatInfo.UrlData[i]));
        }
        m_lGuid = vChatInfo.Guid;
        m_Name = vChatInfo.Name;
        m_MenPai = vChatInfo.MenPai;
        m_Level = vChatInfo.Level;
        m_IsMainPlayerSend = vChatInfo.IsMainPlayerSend;
        m_AutoSend = vChatInfo.AutoSend;
        m_lRecGuid = vChatInfo.RecGuid;
        m_lSendTime = vChatInfo.SendTime;
        m_lSoundDataGuid = vChatInfo.SoundDataGuid;
        m_SoundData = vChatInfo.SoundData;
        m_fSoundDataLength = vChatInfo.SoundDataLength;
        m_IsDataTime = bIsDataTime;
        m_Vip = vChatInfo.Vip;

        m_nWorldId = vChatInfo.WorldId;
        m_ServerName = vChatInfo.ServerName;

        m_HeadPeiShiId = vChatInfo.HeadPeiShiId;
        m_ChatPeiShiId = vChatInfo.ChatPeiShiId;

        m_EmotionId = vChatInfo.EmotionId;
    }

    // 新手引导的聊天框
    public void Init(string contents,bool ismessage,List<GC_DispatchEventList.UrlData> urlData = null){
        CleanUp();
        m_Channal = ismessage ? EChannalType.Channal_Mesage : 
                                EChannalType.Channal_Null;
        m_Contents = contents;
        if (urlData != null)
        {
            m_UrlData.AddRange(urlData);
        }

        m_lGuid = -1;
        m_Name = "";
        m_IsMainPlayerSend = false;
        m_AutoSend = false;
    }

    /// <summary>
    /// Minimal overload: only channel, contents, name and URL entries are set. Guid, level and the
    /// other fields keep the values CleanUp gave them, for example Guid -1.
    /// </summary>
    public void Init(EChannalType type,string contents,string name = null, List<GC_DispatchEventList.UrlData> url = null) {
        CleanUp();
        this.m_Channal = type;
        this.m_Contents = contents;
        this.m_Name = name;
        this.m_IsDataTime = false;
        if (url != null) {
            this.m_UrlData.AddRange(url);
        }
    }

    /// <summary>
    /// Overload without URL entries. It requires a receiver guid and a send time, and it always
    /// sets AutoSend to true.
    /// </summary>
    public void Init(EChannalType type, string contents,long lGuid, string name, int vip, int menPai, int nLevel,
                    bool isMainPlayerSend, long lRecGuid, long lSendTime,
                    int nWorldId = -1, string strServerName = null,
                    int nHeadId = -1, int nChatId = -1, int nEmotionId = -1)
    {
        CleanUp();
        m_Channal = type;
        m_Contents = contents;
        m_lGuid = lGuid;
        m_Name = name;
        m_Vip = vip;
        m_MenPai = menPai;
        m_Level = nLevel;
        m_IsMainPlayerSend = isMainPlayerSend;
        m_lRecGuid = lRecGuid;
        m_lSendTime = lSendTime;
        m_AutoSend = true; //私聊不得不先设true
        m_IsDataTime = false;

        m_nWorldId = nWorldId;
        m_ServerName = strServerName;
        m_HeadPeiShiId = nHeadId;
        m_ChatPeiShiId = nChatId;
        m_EmotionId = nEmotionId;
    }

    /// <summary>
    /// Voice message overload. IsSoundChat is true when lSoundDataGuid is above 0 or vSoundData is
    /// non-null. WorldId and ServerName are not taken, so ServerName stays null and IsKuaFu is
    /// false. EmotionId stays -1 and AutoSend stays false.
    /// </summary>
    public void Init(EChannalType type, string contents,long lGuid, string name, int vip, int menPai, int nLevel,
                    bool isMainPlayerSend,long lSendTime, ulong lSoundDataGuid,float fSoundDataLength,string vSoundData = null,
                    long lRecGuid = -1,
                    int nHeadId = -1, int nChatId = -1)
    {
        CleanUp();
        m_Channal = type;
        m_Contents = contents;
        m_lGuid = lGuid;
        m_Name = name;
        m_Vip = vip;
        m_MenPai = menPai;
        m_Level = nLevel;
        m_IsMainPlayerSend = isMainPlayerSend;
        m_lSendTime = lSendTime;
        m_lSoundDataGuid = lSoundDataGuid;
        m_SoundData = vSoundData;
        m_fSoundDataLength = fSoundDataLength;
        m_lRecGuid = lRecGuid;
        m_HeadPeiShiId = nHeadId;
        m_ChatPeiShiId = nChatId;
    }

    public int HeadPeiShiId {
        get {
            return m_HeadPeiShiId;
        }
    }

    public int ChatPeiShiId {
        get {
            return m_ChatPeiShiId;
        }
    }

    public int EmotionId {
        get {
            return m_EmotionId;
        }
    }

    public EChannalType Channal {
        set {
            m_Channal = value;
        }
        get {
            return m_Channal;
        }
    }

    public string Contents {
        set {
            m_Contents = value;
        }
        get {
            return m_Contents;
        }
    }

    public long Guid {
        get {
            return m_lGuid;
        }
        set {
            m_lGuid = value;
        }
    }

    public string Name
    {
        set
        {
            m_Name = value;
        }
        get
        {
            return m_Name;
        }
    }

    public int Vip
    {
        set {
            m_Vip = value;
        }
        get {
            return m_Vip;
        }
    }

    public string HeadInfo {
        get {
            return "";
        }
    }

    public int Level {
        get {
            return m_Level;
        }
    }

    public bool IsMainPlayerSend {
        get {
            return m_IsMainPlayerSend;
        }
        set {
            m_IsMainPlayerSend = value;
        }
    }

    public bool IsDataTime {
        get {
            return m_IsDataTime;
        }
    }

    /// <summary>
    /// The setter replaces the owned list, so a later CleanUp clears the list that was passed in.
    /// </summary>
    public List<GC_DispatchEventList.UrlData> UrlData {
        get {
            return m_UrlData;
        }
        set {
            m_UrlData = value;
        }
    }

    public bool AutoSend {
        set {
            m_AutoSend = value;
        }
        get {
            return m_AutoSend;
        }
    }

    public long SendTime {
        set {
            m_lSendTime = value;
        }
        get {
            return m_lSendTime;
        }
    }

    public long RecGuid {
        get {
            return m_lRecGuid;
        }
    }

    public int MenPai {
        get {
            return m_MenPai;
        }
    }

    public ulong SoundDataGuid {
        get {
            return m_lSoundDataGuid;
        }
    }

    public string SoundData {
        get {
            return m_SoundData;
        }
    }

    public int WorldId {
        get {
            return m_nWorldId;
        }
    }

    public string ServerName {
        get {
            return m_ServerName;
        }
    }

    public float SoundDataLength {
        get {
            return m_fSoundDataLength;
        }
    }

    /// <summary>
    /// Example: guid 0 with SoundData "x" is true, and guid 0 with SoundData null is false.
    /// </summary>
    public bool IsSoundChat {
        get {
            return m_lSoundDataGuid > 0 || m_SoundData != null;
        }
    }

    /// <summary>
    /// True only for another player's message with a server name. The local player's own messages
    /// never count here, whatever their server name.
    /// </summary>
    public bool IsKuaFu {
        get {
            return !m_IsMainPlayerSend && !string.IsNullOrEmpty(m_ServerName);
        }
    }
}

/// <summary>
/// Display snapshot of one equipment piece, filled entirely by its constructor. Most members are
/// read-only afterwards.
/// </summary>
public class ShowItem
{
    /// <summary>
    /// Optional message fields are copied only when their Specified flag is set. Otherwise GodLevel
    /// and TattooLevel become -1, EquipQHLevel 0, and LingGongCSId, LingYuCSId, Id, XingHunLevel
    /// and TeZhiAllStrengthLvl keep 0. Equip stays null when the message carries none.
    /// </summary>
    public ShowItem(GC_DispatchEventList.GC_SearchFriend_Ret.ChatShowEquip vEquip)
    {
        if (null != vEquip.Equip)
        {
            m_Equip = new CItem(vEquip.Equip);
        }
        m_GodLevel = vEquip.GodEquipLevelSpecified ? vEquip.GodEquipLevel : -1;
        m_Diamond = null != vEquip.EquipInlayUnit ? vEquip.EquipInlayUnit : null;
        m_TattooLevel = vEquip.TattooLevelSpecified ? vEquip.TattooLevel : -1;
        m_EquipQHLevel = vEquip.EquipQHLevelSpecified ? vEquip.EquipQHLevel : 0;
        m_VipLvl = vEquip.VipLvl;
        m_Component = vEquip.Component;

        // Non-positive owner levels are ignored, so OnwerLevel stays at its initial 0.
        if (vEquip.OwnerLevel > 0)
        {
            OnwerLevel = vEquip.OwnerLevel;
        }

        // Stays null when the source is null or empty, so readers of XiLianAttrList must check for
        // null. The same holds for EquipSuitDataList and TeZhiList.
        if (null != vEquip.XiLianAttrList && vEquip.XiLianAttrList.Count > 0)
        {
            m_XiLianAttrList = new List<int>();
            m_XiLianAttrList.AddRange(vEquip.XiLianAttrList);
        }

        if (null != vEquip.EquipSuitDataList &&
            vEquip.EquipSuitDataList.Count > 0)
        {
            // One inner list is built per suit entry, keeping the message order of the suits.
            m_EquipSuitDataList = new List<List<Games.Item.EquipSetStone>>();
            for (int i = 0; i < vEquip.EquipSuitDataList.Count; ++i)
            {
                List<Games.Item.EquipSetStone> kList = new List<Games.Item.EquipSetStone>();
                var kAData = vEquip.EquipSuitDataList[i];
                for (int j = 0; j < kAData.SuitStoneList.Count; ++j)
                {
                    var kSData = kAData.SuitStoneList[j];
                    Games.Item.EquipSetStone kSetStone = new Games.Item.EquipSetStone(kSData.ItemId, kSData.Level);
                    kList.Add(kSetStone);
                }
                // Sorts stones by level, highest first: levels 3, 5, 1 become 5, 3, 1.
                kList.Sort((Games.Item.EquipSetStone holeLeft, Games.Item.EquipSetStone holeRight) =>
                    { return holeRight.Level - holeLeft.Level; });
                m_EquipSuitDataList.Add(kList);
            }
        }

        if (null != vEquip.GhostUnit)
        {
            m_GhostUnit = vEquip.GhostUnit;
        }

        if (vEquip.LingGongCSIdSpecified)
        {
            LingGongCSId = vEquip.LingGongCSId;
        }

        if (vEquip.LingYuCSIdSpecified)
        {
            LingYuCSId = vEquip.LingYuCSId;
        }

        if (vEquip.ShenShouItem != null)
        {
            m_ShenShouItem = vEquip.ShenShouItem;
        }
        if (vEquip.IdSpecified)
        {
            m_Id = vEquip.Id;
        }
        if (vEquip.XingHunLevelSpecified)
        {
            m_XingHunLevel = (int)vEquip.XingHunLevel;
        }
        if (vEquip.AllTeZhiStrengthLvlSpecified)
        {
            m_TeZhiAllStrengthLvl = (int)vEquip.AllTeZhiStrengthLvl;
        }
        // Builds the trait list only when both the trait item list and the strengthen list are
        // non-empty. Attribute values from each item's base row and its level-up row are summed
        // per attribute id, and id -1 is skipped. Items with no Tab_XingHunItemBase row add
        // nothing.
        if (null != vEquip.TeZhiItemList && vEquip.TeZhiItemList.Count > 0 &&
            null != vEquip.TeZhiStrengthList && vEquip.TeZhiStrengthList.Count > 0)
        {
            m_TeZhiList = new List<XingHunData.TeZhiAttr>();
            List<XingHunData.TeZhiAttr> kList = new List<XingHunData.TeZhiAttr>();
            Dictionary<int, int> kDic = new Dictionary<int, int>();
            int nId = -1;
            int nAttrValue = -1;
            for (int i = 0; i < vEquip.TeZhiItemList.Count; ++i)
            {
                var rTeZhi = vEquip.TeZhiItemList[i];
                Tab_XingHunItemBase kItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(rTeZhi.Id);
                if (null != kItemBase)
                {
                    for (int j = 0; j < kItemBase.AttrIdList.Count; ++j)
                    {
                        nId = kItemBase.AttrIdList[j];
                        nAttrValue = kItemBase.AttrValueList[j];
                        if (nId != -1)
                        {
                            if (kDic.ContainsKey(nId))
                            {
                                kDic[nId] += nAttrValue;
                            }
                            else
                            {
                                kDic[nId] = nAttrValue;
                            }
                        }
                        
                    }

                    // Picks the strengthen entry whose Component equals the item's. If several
                    // match, the last one wins. If none match, the fresh instance made here is
                    // used with its own Level.
                    var rStrengthData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiStrengthenData();
                    for (int k = 0; k < vEquip.TeZhiStrengthList.Count; ++k)
                    {
                        if (vEquip.TeZhiStrengthList[k].Component == kItemBase.Component)
                        {
                            rStrengthData = vEquip.TeZhiStrengthList[k];
                        }
                    }
                    if (null != rStrengthData)
                    {
                        int nLevel = 0;
                        // Caps the level at the row's MaxLevel, so a level of 12 with MaxLevel 10
                        // uses 10.
                        if (rStrengthData.Level > kItemBase.MaxLevel)
                        {
                            nLevel = kItemBase.MaxLevel;
                        }
                        else
                        {
                            nLevel = (int)rStrengthData.Level;
                        }
                        // Level-up row id is Component * 1000 + level. For example, component 3 at
                        // level 7 looks up 3007. A missing row adds nothing.
                        var rLevelUp = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById((int)(kItemBase.Component * 1000 + nLevel));
                        if (null != rLevelUp)
                        {
                            for (int j = 0; j < rLevelUp.AttrIdList.Count; ++j)
                            {
                                nId = rLevelUp.AttrIdList[j];
                                nAttrValue = rLevelUp.AttrValueList[j];
                                if (nId != -1)
                                {
                                    if (kDic.ContainsKey(nId))
                                    {
                                        kDic[nId] += nAttrValue;
                                    }
                                    else
                                    {
                                        kDic[nId] = nAttrValue;
                                    }
                                }

                            }
                        }
                    }

                }
            }
            // Flattens the summed totals into a list. Example: the base row gives attr 5:+10 and
            // 2:+3, and the level-up row gives 5:+4. That yields {5:14, 2:3}, which the sort below
            // turns into [2:3, 5:14].
            var it = kDic.GetEnumerator();
            while(it.MoveNext())
            {
                nId = it.Current.Key;
                nAttrValue = it.Current.Value;
                XingHunData.TeZhiAttr kAttr = new XingHunData.TeZhiAttr();
                kAttr.AttrId = nId;
                kAttr.AttrValue = nAttrValue;
                kList.Add(kAttr);
            }
            it.Dispose();

            // Orders entries by ascending AttrId, because dictionary enumeration order is not
            // defined.
            kList.Sort((XingHunData.TeZhiAttr left, XingHunData.TeZhiAttr right) =>
            {
                return left.AttrId - right.AttrId;
            });

            m_TeZhiList = kList;
        }

        // Copied unconditionally, unlike the flagged fields above.
        m_ShouHuLimit = vEquip.ShouHuLimit;
    }

    /// <summary>
    /// 领宫秘传物性Id
    /// </summary>
    public int LingGongCSId { get; set; }

    /// <summary>
    /// 领域秘传物性Id
    /// </summary>
    public int LingYuCSId { get; set; }

    public long ShouHuLimit
    {
        get {
            return m_ShouHuLimit;
        }
    }

    public int Componet {
        get {
            return m_Component;
        }
    }

    public List<int> XiLianAttrList {
        get {
            return m_XiLianAttrList;
        }
    }

    public List<List<Games.Item.EquipSetStone>> EquipSuitDataList {
        get {
            return m_EquipSuitDataList;
        }
    }

    public CItem Equip {
        get {
            return m_Equip;
        }
        set {
            m_Equip = value;
        }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit GhostUnit {
        get {
            return m_GhostUnit;
        }
    }

    public int GodLevel {
        get {
            return m_GodLevel;
        }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit  Diamond {
        get {
            return m_Diamond;
        }
    }

    public int TattooLevel {
        get {
            return m_TattooLevel;
        }
        set {
            m_TattooLevel = value;
        }
    }

    public int EquipQHLevel {
        get {
            return m_EquipQHLevel;
        }
        set {
            m_EquipQHLevel = value;
        }
    }

    public int VipLvl {
        get {
            return m_VipLvl;
        }
        set {
            m_VipLvl = value;
        }
    }

    public int OnwerLevel {
        get {
            return m_OwnerLevel;
        }
        set {
            m_OwnerLevel = value;
        }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem ShenShouItem
    {
        get
        {
            return m_ShenShouItem;
        }
    }

    public int Id
    {
        get {
            return m_Id;
        }
    }

    public int XingHunLevel
    {
        get
        {
            return m_XingHunLevel;
        }
    }

    public int TeZhiAllStrengthLvl
    {
        get {
            return m_TeZhiAllStrengthLvl;
        }
    }

    public List<XingHunData.TeZhiAttr> TeZhiList
    {
        get {
            return m_TeZhiList;
        }
    }

    private CItem m_Equip;
    private int m_GodLevel;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipInlayUnit m_Diamond;
    private int m_TattooLevel;
    private int m_EquipQHLevel;
    private int m_VipLvl;
    private long m_ShouHuLimit;

    /// <summary>
    /// Stays 0 unless the message carries a positive owner level.
    /// </summary>
    private int m_OwnerLevel = 0;
    private int m_Id;
    private int m_XingHunLevel;
    private int m_TeZhiAllStrengthLvl;

    private List<XingHunData.TeZhiAttr> m_TeZhiList;

    private List<int> m_XiLianAttrList; // 洗练属性表
    private List<List<Games.Item.EquipSetStone>> m_EquipSuitDataList;

    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipFuLingUnit m_GhostUnit;// 附灵数据

    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_ShenShouItem;
    private int m_Component;
}

public partial class ColorManager
{
    /// <summary>
    /// Wraps each client dictionary string in square brackets, so a looked-up value X is stored as
    /// "[X]". The static arrays are sized from the matching GlobeVar arrays, which keeps every
    /// index in range. This is an instance method that writes the static fields, so it must run
    /// before any of them are read. Until then the array entries are null and the single strings
    /// are empty.
    /// </summary>
    public void InitColor()
    {
        for (int i = 0; i < GlobeVar.ItemQualityColor.Length; i++)
        {
            ItemQualityColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.ItemQualityColor[i]) + "]";
        }

        for (int i = 0; i < GlobeVar.ChatItemQualityColor.Length; i++)
        {
            ChatItemQualityColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.ChatItemQualityColor[i]) + "]";
        }

        for (int i = 0; i < GlobeVar.UINeedGoldColor.Length; i++)
        {
            UINeedGoldColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.UINeedGoldColor[i]) + "]";
        }

        for (int i = 0; i < GlobeVar.UIItemNumColor.Length; i++)
        {
            UIItemNumColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.UIItemNumColor[i]) + "]";
        }

        // EquipSetNameColor and EquipSetAttrColor use the same key, so they hold equal tags.
        EquipSetNameColor = "[" + StrDictionary.GetClientDictionaryString("#{3719}") + "]";
        EquipSetGrayColor = "[" + StrDictionary.GetClientDictionaryString("#{3720}") + "]";
        EquipSetAttrColor = "[" + StrDictionary.GetClientDictionaryString("#{3719}") + "]";

        EquipSetStoneColor_0 = "[" + StrDictionary.GetClientDictionaryString("#{3702}") + "]";
        EquipSetStoneColor_1 = "[" + StrDictionary.GetClientDictionaryString("#{3703}") + "]";
        EquipSetStoneColor_2 = "[" + StrDictionary.GetClientDictionaryString("#{3704}") + "]";
        EquipSetStoneColor_3 = "[" + StrDictionary.GetClientDictionaryString("#{3705}") + "]";
        EquipSetStoneColor_4 = "[" + StrDictionary.GetClientDictionaryString("#{3707}") + "]";
        EquipSetStoneColor_5 = "[" + StrDictionary.GetClientDictionaryString("#{3706}") + "]";

        for (int i = 0; i < GlobeVar.ChatURLColor.Length; i++)
        {
            ChatURLColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.ChatURLColor[i]) + "]";
        }
        ChatLabelColor = "[" + StrDictionary.GetClientDictionaryString("#{3722}") + "]";

        for (int i = 0; i < GlobeVar.UITextColor.Length; i++)
        {
            UITextColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.UITextColor[i]) + "]";
        }

        for (int i = 0; i < GlobeVar.ChannalColor.Length; i++)
        {
            ChannalColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.ChannalColor[i]) + "]";
        }

        for (int i = 0; i < GlobeVar.ChatNameColor.Length; i++)
        {
            ChatNameColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.ChatNameColor[i]) + "]";
        }

        MainChatNameColor = "[" + StrDictionary.GetClientDictionaryString("#{3733}") + "]";

        for (int i = 0; i < GlobeVar.GuildBattleCampColor.Length; i++)
        {
            GuildBattleCampColor[i] = "[" + StrDictionary.GetClientDictionaryString(GlobeVar.GuildBattleCampColor[i]) + "]";
        }

        // These four entries are what both GetAttrColor overloads choose from.
        m_vecStrAttrColor[0] = "[" + StrDictionary.GetClientDictionaryString("#{3702}") + "]";//White
        m_vecStrAttrColor[1] = "[" + StrDictionary.GetClientDictionaryString("#{3703}") + "]";//Green
        m_vecStrAttrColor[2] = "[" + StrDictionary.GetClientDictionaryString("#{3707}") + "]";//Orange
        m_vecStrAttrColor[3] = "[" + StrDictionary.GetClientDictionaryString("#{3713}") + "]";//Violet
        
    }
    /// <summary>
    /// nIdx is a zero-based attribute index, shifted to one-based and compared with the star count.
    /// Lines within the star count get entry 2 when the item is gold quality and the line is the
    /// first one, and entry 1 otherwise. Lines beyond the star count get entry 1 for gold quality
    /// and entry 0 otherwise. Example for gold quality with 2 stars: index 0 gives entry 2, index 1
    /// gives entry 1, index 2 gives entry 1. For non-gold quality, index 2 gives entry 0.
    /// </summary>
    public string GetAttrColor(int nQualuty, int nStarCount, int nIdx)
    {
        var strRet = m_vecStrAttrColor[0];
        ++nIdx;
        if (nStarCount >= nIdx)
        {
            if (nQualuty == (int)EItemQuality.ITEM_QUALITY_GOLD && nIdx == 1)
            {
                strRet = m_vecStrAttrColor[2];
            }
            else
            {
                strRet = m_vecStrAttrColor[1];
            }
        }
        else
        {
            if (nQualuty == (int)EItemQuality.ITEM_QUALITY_GOLD)
            {
                strRet = m_vecStrAttrColor[1];
            }
        }
        return strRet;
    }

    /// <summary>
    /// Same rules as the overload above, but reads the star count and quality from vItem. Changes
    /// to one overload must be repeated in the other.
    /// </summary>
    public string GetAttrColor(CItem vItem, int nIdx)
    {
        var strRet = m_vecStrAttrColor[0];
        ++nIdx;
        if (vItem.StartCount >= nIdx)
        {
            if (vItem.GetQuality() == (int)EItemQuality.ITEM_QUALITY_GOLD && nIdx == 1)
            {
                strRet = m_vecStrAttrColor[2];
            }
            else
            {
                strRet = m_vecStrAttrColor[1];
            }
        }
        else
        {
            if (vItem.GetQuality() == (int)EItemQuality.ITEM_QUALITY_GOLD)
            {
                strRet = m_vecStrAttrColor[1];
            }
        }
        return strRet;
    }
    /// <summary>
    /// Per instance, unlike the static tables, so GetAttrColor returns null unless InitColor ran on
    /// this same instance.
    /// </summary>
    string[] m_vecStrAttrColor = new string[4];
    /// <summary>
    /// Sized once when the class is initialized, from the GlobeVar arrays that InitColor loops
    /// over.
    /// </summary>
    public static string[] ItemQualityColor = new string[GlobeVar.ItemQualityColor.Length];
    public static string[] ChatItemQualityColor = new string[GlobeVar.ChatItemQualityColor.Length];
    public static string[] UINeedGoldColor = new string[GlobeVar.UINeedGoldColor.Length];
    public static string[] UIItemNumColor = new string[GlobeVar.UIItemNumColor.Length];

    public static string EquipSetNameColor = "";
    public static string EquipSetGrayColor = "";
    public static string EquipSetAttrColor = "";
    public static string EquipSetStoneColor_0 = "";
    public static string EquipSetStoneColor_1 = "";
    public static string EquipSetStoneColor_2 = "";
    public static string EquipSetStoneColor_3 = "";
    public static string EquipSetStoneColor_4 = "";
    public static string EquipSetStoneColor_5 = "";

    public static string[] ChatURLColor = new string[GlobeVar.ChatURLColor.Length];
    public static string ChatLabelColor = "";

    public static string[] UITextColor = new string[GlobeVar.UITextColor.Length];
    public static string[] ChannalColor = new string[GlobeVar.ChannalColor.Length];

    public static string[] ChatNameColor = new string[GlobeVar.ChatNameColor.Length];
    public static string MainChatNameColor = "";

    public static string[] GuildBattleCampColor = new string[GlobeVar.GuildBattleCampColor.Length];
}
