/*
 * Keeps per-sender caches of received voice clips and of each clip's length and channel, and runs
 * push-to-talk recording through SpeechRecogConnector. BeginSpeech stores the channel, the target
 * and the start time, then starts recognition. EndSpeech measures how long the key was held and
 * either cancels (one second or less) or stops recognition. OnEndOfSpeech later takes the
 * recognizer's JSON result, snapshots and resets the send state, and sends the decoded PCM, the
 * text and the duration to the server. The two dictionaries share a key but are filled
 * independently, and only the clip cache is capped.
 */
using System;
using System.Collections.Generic;
using Shark;
using LitJson;
using UnityEngine;

/// <summary>
/// 对话内容记录容器，目前只是保存了聊天语音。
/// </summary>
class ChatSoundContainer
{
    /// <summary>
    /// 保存已经收到的聊天信息，文字语音文本转换信息保存在这个数据里面（ID是链接服务器的客户端的MyGuid），保留最近20个信息。
    /// </summary>
    Dictionary<UInt64, byte[]> m_dicSoundDataCache = new Dictionary<UInt64, byte[]>();

    /// <summary>
    /// 保存聊天语音数据的长度以及信道
    /// </summary>
    Dictionary<UInt64, ChatSoundInfo> m_dicSoundDataLength = new Dictionary<UInt64, ChatSoundInfo>();

    /// <summary>
    /// 语音信道
    /// </summary>
    EChannalType m_SoundSendChannal;

    /// <summary>
    /// 语音目标ID
    /// </summary>
    Int64 m_SoundSendTarget = -1;

    /// <summary>
    /// 说话开始时间
    /// </summary>
    float m_SpeechBeginTime;

    /// <summary>
    /// 说话持续时间
    /// </summary>	
    float m_SpeechDuration;

    /// <summary>
    /// 正在说话标志
    /// </summary>
    bool m_IsInSpeech;

    /// <summary>
    /// True from BeginSpeech until EndSpeech or CancleSpeech; CleanUp and CleanUpSoundInfo leave it
    /// unchanged.
    /// </summary>
    public bool IsInSpeech
    {
        get { return m_IsInSpeech; }
    }

    /// <summary>
    /// 缓存保存信息的最大数目（m_dicSoundDataCache中，SoundData数据）
    /// </summary>
    const int MaxCacheCount = 20;

    public void CleanUp()
    {
        m_dicSoundDataCache.Clear();
        m_dicSoundDataLength.Clear();
        CleanUpSoundInfo();
    }

    public void CleanUpSoundInfo()
    {
        m_SoundSendChannal = EChannalType.Channal_Null;
        m_SoundSendTarget = -1;
        // Resetting the start to now makes GetSpeechTime read from this point, not from a stale
        // recording.
        m_SpeechBeginTime = Time.time;
        m_SpeechDuration = 0;
    }

    /// <summary>
    /// 向缓存中写聊天语音信息，
    /// </summary>
    /// <param name="nGuid"></param>
    /// <param name="vSoundData"></param>
    public void AddChatSoundData(UInt64 nGuid,byte[] vSoundData)
    {
        // The cap drops the whole cache rather than the oldest entry. At 20 entries an add gives
        // 21; the next add sees 21 > 20, clears, and leaves 1, so up to 21 clips are held.
        if ( m_dicSoundDataCache.Count > MaxCacheCount )
            m_dicSoundDataCache.Clear();
        // Dictionary.Add throws on an existing key, so a repeat id is removed first and its clip
        // is replaced.
        if (m_dicSoundDataCache.ContainsKey(nGuid))
        {
            m_dicSoundDataCache.Remove(nGuid);
        }
        m_dicSoundDataCache.Add(nGuid, vSoundData);
    }

    /// <summary>
    /// 得到聊天语音数据
    /// </summary>
    /// <param name="nGuid"></param>
    /// <returns></returns>
    public byte[] GetChatSoundData(UInt64 nGuid)
    {
        // Returns null for an unknown id, including ids lost to the cache clear in
        // AddChatSoundData.
        if (!m_dicSoundDataCache.ContainsKey(nGuid))
        {
            return null;
        }
        return m_dicSoundDataCache[nGuid];
    }

    /// <summary>
    /// 添加聊天语音长度
    /// </summary>
    /// <param name="nGuid"></param>
    /// <param name="fSoundDataLength"></param>
    public void AddChatSoundDataLength(UInt64 nGuid, float fSoundDataLength,EChannalType type)
    {
        // ChatSoundInfo is a class, so the existing entry is updated in place and any held
        // reference sees the new length and channel.
        if (m_dicSoundDataLength.ContainsKey(nGuid))
        {
            m_dicSoundDataLength[nGuid].ResetSoundInfo(fSoundDataLength, type);
            return;
        }
        m_dicSoundDataLength.Add(nGuid, new ChatSoundInfo(fSoundDataLength,type));
    }

    /// <summary>
    /// 得到聊天语音长度
    /// </summary>
    /// <param name="nGuid"></param>
    /// <returns></returns>
    public float GetChatSoundDataLength(UInt64 nGuid)
    {
        if (!m_dicSoundDataLength.ContainsKey(nGuid))
        {
            // -1 marks an id with no recorded length, since a real duration is not negative.
            return -1f;
        }
        return m_dicSoundDataLength[nGuid].SoundLength;
    }

    /// <summary>
    /// 获取消息发送的频道
    /// </summary>
    /// <param name="nGuid"></param>
    /// <returns></returns>
    public EChannalType GetChatSoundDataChannal(UInt64 nGuid)
    {
        if (!m_dicSoundDataLength.ContainsKey(nGuid))
        {
            return EChannalType.Channal_Null;
        }
        return m_dicSoundDataLength[nGuid].ChannalType;
    }

    /// <summary>
    /// 是否有录制权限
    /// </summary>
    public bool IsRecordPermission()
    {
        return SpeechRecogConnector.Instence.isRecordPermissionGranted();
    }

    /*===================================================================
                            语音输入功能
     ==================================================================*/

    /// <summary>
    /// 开始说话
    /// </summary>
    /// <param name="channal"></param>
    public void BeginSpeech(EChannalType channal,Int64 lTarget)
    {
        m_SoundSendChannal  = channal;
        m_SoundSendTarget   = lTarget;
        m_SpeechBeginTime   = Time.time;
        m_IsInSpeech        = true;


        // The config row is looked up by the channel's integer value; without a row the recognizer
        // keeps whatever volume limit it had before.
        var config          = DataInstance<Tab_ChatLimit>.Instance.GetDataById((int)channal);
        if ( config != null )
        {
            SpeechRecogConnector.Instence.setHighVolLimit(config.HighVolLimit);
        }

        // 开始语音输入
        SpeechRecogConnector.Instence.startSpeech();
    }

    /// <summary>
    /// 结束说话 判断说话第一秒
    /// </summary>
    public bool EndSpeech()
    {
        m_IsInSpeech                    = false;
        // Measured with Time.time. For example, a start at 10.0 and a release at 10.8 gives 0.8,
        // which is cancelled below.
        m_SpeechDuration                = Time.time - m_SpeechBeginTime;

        if (m_SpeechDuration <= 1.0f)
        {
            // CancleSpeech zeroes m_SpeechDuration, so a late OnEndOfSpeech for this attempt
            // returns at its first check.
            CancleSpeech(); // 不足1秒取消语音
            return false;
        }

        //结束语音输入
        SpeechRecogConnector.Instence.stopSpeech();

        return true;
    }

    /// <summary>
    /// 取消说话
    /// </summary>
    public void CancleSpeech()
    {
        m_IsInSpeech = false;
        CleanUpSoundInfo();

        //取消语音输入。
        SpeechRecogConnector.Instence.cancelSpeech();
    }

    /// <summary>
    /// 获取已说话时间
    /// </summary>
    public float GetSpeechTime()
    {
        // Only meaningful while speaking; after a reset it counts from the time of the reset.
        return Time.time - m_SpeechBeginTime;
    }

    /// <summary>
    /// 语音输入接口会调用上一个传下来的接收数据。
    /// </summary>
    public void OnEndOfSpeech(string jsonStr)
    {
        // Because CleanUpSoundInfo below zeroes the duration, any further callback after one send
        // is also ignored until the next EndSpeech.
        if (m_SpeechDuration <= 1.0f)
        {
            return; // 不足1秒不发送语音
        }

        // Copies are taken because CleanUpSoundInfo on the next line wipes these fields before the
        // message is built.
        var tmpSendChannal          = m_SoundSendChannal;
        var tmpSendTarget           = m_SoundSendTarget;
        var tmpSpeechDuration       = m_SpeechDuration;

        CleanUpSoundInfo();

        //抛出/隐藏界面样式：隐藏说话界面
        CEventManager.Instance.FireEvent(EEventType.OnShowChatSoundControlPanel);

        // 语音参数错误
        if (string.IsNullOrEmpty(jsonStr))
        {
            MessageTipManager.ShowTips(2211);
            return;
        }

        // 无效信道不发送
        if (tmpSendChannal == EChannalType.Channal_Null)
        {
            return;
        }

        // Keys are checked through IDictionary.Contains before indexing, and a non-object result
        // stops without sending.
        JsonData resultJsonObj = JsonMapper.ToObject(jsonStr);
        var resultDictionaryObj = resultJsonObj as System.Collections.IDictionary;
        if (resultDictionaryObj == null)
            return;

        byte[] pcmContent       = null;
        if (resultDictionaryObj.Contains("pcmContentStr"))
        {
            // The recognizer returns the audio as Base64 text, which is decoded into the raw byte
            // payload.
            pcmContent          = Convert.FromBase64String((string)resultJsonObj["pcmContentStr"]);
            
        }
        if (null== pcmContent)
        {
            return;
        }
     
        // If "sentenceTxt" is missing, the text stays null and the voice message is still sent.
        string textContent      = null;
        if (resultDictionaryObj.Contains("sentenceTxt"))
        {
           
            textContent=(string)resultJsonObj["sentenceTxt"];
            // For channel id "1000" the recognized text is replaced with four spaces, so no text
            // goes out.
            if (ChanConnector.GetChannelId() == "1000")
            {
                textContent = "    ";
            }
           
        }

        if (ChanConnector.GetChannelId() != "1000")//十五测试渠道不发文本
        {
            //检查过滤名字
            CEventManager.Instance.FireEvent<string>(EEventType.GmLanguageInputChat, textContent);
        }

        // 给服务器发送聊天消息
        var msg                 = new GC_DispatchEventList.CG_ChatSoundMsg_Ask();
        msg.Channal             = (Int32)tmpSendChannal;
        msg.Message             = textContent;
        msg.Sound               = pcmContent;
        // This is the hold duration measured in EndSpeech, in seconds, not the byte length of the
        // PCM data.
        msg.SoundDataLength     = tmpSpeechDuration;
        msg.TargetId            = tmpSendTarget;
        NetworkSystem.Instance.SendMessage(msg);
    }
}

/// <summary>
/// A mutable length-and-channel record; the constructor calls ResetSoundInfo, so creating an entry
/// and updating one set the fields the same way.
/// </summary>
public class ChatSoundInfo
{
    public float SoundLength;
    public EChannalType ChannalType;

    public ChatSoundInfo(float lLength, EChannalType type)
    {
        ResetSoundInfo(lLength, type);
    }

    public void ResetSoundInfo(float lLength, EChannalType type)
    {
        SoundLength = lLength;
        ChannalType = type;
    }
}
