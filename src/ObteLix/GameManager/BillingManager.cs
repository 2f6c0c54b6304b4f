/*
 * Keeps a saved set of payment callbacks that await server verification, keyed by order id.
 * BillingCallBack records a callback, sends it to the game server and saves the set to player
 * preferences. OnBillingCallbackRet drops the entry once the server answers and saves again. On
 * login the saved set is reloaded and each entry is sent again, so callbacks that never got an
 * answer are retried. The other methods forward payment verification, order id requests and
 * tracking points to the network or the channel connector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ObteLix.GameManager.BillingManager;

public partial class BillingManager : Singleton<BillingManager>
{
    /// <summary>
    /// Dictionary.Add throws when the order id is already pending, and then nothing is sent or
    /// saved for this call.
    /// </summary>
    public void BillingCallBack(long lOrderId, int nChannelType, string channelParams)
    {
        // 记录
        m_BillingUnits.Add(lOrderId, new BillingUnit(lOrderId, (int)nChannelType, channelParams));
        // 回调GameServer，发验证请求
        SendBillingCallbackMsg(lOrderId, (int)nChannelType, channelParams);
        // 保存到配置文件
        SaveBillingCallback();
    }

    void SendBillingCallbackMsg(long lOrderId, int nChannelType, string channelParams)
    {
        var msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BillingCallback_Ask();
        msg.ChannelParams = channelParams;
        msg.ChannelType = (int)nChannelType;
        msg.OrderId = lOrderId;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// An unknown order id changes nothing, but the set is still saved.
    /// </summary>
    public void OnBillingCallbackRet(long lOrderId)
    {
        // 回收
        if (m_BillingUnits.ContainsKey(lOrderId))
            m_BillingUnits.Remove(lOrderId);
        // 保存到配置文件
        SaveBillingCallback();
    }

    /// <summary>
    /// Rewrites the whole preference value as one JSON object. Its keys are the order ids as
    /// strings, and each value holds the three unit fields.
    /// </summary>
    void SaveBillingCallback()
    {
        var json = new LitJson.JsonData();

        var iter = m_BillingUnits.Values.GetEnumerator();
        while(iter.MoveNext())
        {
            var unit = iter.Current;
            var data = new LitJson.JsonData();
            data["orderid"] = unit.OrderId;
            data["channelType"] = unit.ChannelType;
            data["channelparams"] = unit.ChannelParams;
            json[unit.OrderId.ToString()] = data;
        }

        PlayerPreferenceData.BillingCallback = json.ToJson();
    }

    /// <summary>
    /// Replaces the in-memory set with the saved one. A null or empty preference leaves the set
    /// empty.
    /// </summary>
    void LoadBillingCallbackData()
    {
        m_BillingUnits.Clear();
        var jsonStr = PlayerPreferenceData.BillingCallback;
        if (null != jsonStr && false == jsonStr.Equals(string.Empty))
        {
            var json = LitJson.JsonMapper.ToObject(jsonStr);
            // Entries are read by position, not by key. If an order id repeats, the first entry is
            // kept.
            for (int i=0; i < json.Count; i++)
            {
                var orderid = Convert.ToInt64(json[i]["orderid"].ToString());
                var channelType = Convert.ToInt32(json[i]["channelType"].ToString());
                var channelparams = json[i]["channelparams"].ToString();
                var unit = new BillingUnit(orderid, channelType, channelparams);
                Debug.Log(orderid);
                if(false == m_BillingUnits.ContainsKey(orderid))
                    m_BillingUnits.Add(orderid, unit);
            }
        }
    }

    /// <summary>
    /// Call this before new callbacks arrive, because the reload clears any entries added earlier.
    /// </summary>
    public void InitBillingOnLogin()
    {
        LoadBillingCallbackData();
        // 请求所所有回调数据
        var iter = m_BillingUnits.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            var unit = iter.Current;
            SendBillingCallbackMsg(unit.OrderId, unit.ChannelType, unit.ChannelParams);
        }
    }

    /// <summary>
    /// Only orderId is used; result and productId are ignored.
    /// </summary>
    public void RemovePaymentRecord(int result, string productId, string orderId)
    {
        ChanConnector.RemovePaymentRecord(orderId);
    }

    public void RequestPaymentVerify(string productId, string orderId, string receipt, int platformId)
    {
        var msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_PaymentVerify_Ask();
        msg.ProductId = productId;
        msg.OrderId = orderId;
        msg.ReceiptData = receipt;
        msg.PlatformId = platformId;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    public void BatchPaymentVerify()
    {
        ChanConnector.BatchPaymentVerify();
    }

    public void RequestOrderId()
    {
        var msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeOrderId_Ask();
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    public void SetOrderId(string orderId)
    {
        ChanConnector.YSDKSetOrderId(orderId);
    }

    public void OppoPrintPoint(Shark.EOppoPrintType type)
    {
        var msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OppoPrintPoint_Ask();
        msg.Type = (int)type;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }
    /// <summary>
    /// Holds the callbacks awaiting a server reply. The saved preference is rewritten to match it
    /// after each add or remove.
    /// </summary>
    Dictionary<long, BillingUnit> m_BillingUnits = new Dictionary<long, BillingUnit>();
}
