/*
 * Shows queued tip messages on a fixed pool of four labels taken from the root object's
 * AttributeList. Awake builds the pool and Start marks every label available. Each Update, once
 * 0.5 seconds have passed since the last shown tip, tips are dequeued from the MessageTipManager
 * while free labels remain. UpdateTips moves each label from m_lstAvailable to m_lstUsing,
 * restacks the labels with position tweens and fills the new one; Recycle returns a label to the
 * available list. Equip tips are deduplicated for two seconds through m_dicStr, and the tips-layer
 * open and hide events add or remove the handler that syncs fade speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Games.GlobeDefine;
using Games;

public class MessageTips : ComponentBase
{
    /// <summary>
    /// Pool of four labels filled in Awake from the first four AttributeList objects;
    /// SetMessageTipSpeed walks the same array.
    /// </summary>
    public UILabel[] m_lstLabel;
    public UIAtlas m_PublicAtlas;
    private bool m_bShowBossTips;
    private float m_FixedTime;
    private float m_fLastShowTime;

    public int m_DeltaItem = 15;
    public int m_DeltaBg = 15;
    public int m_AddDelta = 60;
    public int m_DeltaLabel = 20;
    /// <summary>
    /// Color argument handed to ChatTool.SetTextColor when a tip's quality is None.
    /// </summary>
    private string _0xColorCodes = "[ffffffff]";
    /// <summary>
    /// A label should sit in exactly one of these two lists. m_lstUsing is ordered oldest first, so
    /// index 0 is the one RecycleTop frees.
    /// </summary>
    public List<UILabel> m_lstAvailable = new List<UILabel>();
    public List<UILabel> m_lstUsing = new List<UILabel>();
    /// <summary>
    /// Maps an equip tip's message to the Time.time until which repeats of that message are
    /// dropped.
    /// </summary>
    private Dictionary<string, float> m_dicStr = new Dictionary<string, float>();

    public override void Awake()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();

        m_lstLabel = new UILabel[4];
        m_lstLabel[0] = list.m_lstGameObj[0].GetComponent<UILabel>();
        m_lstLabel[1] = list.m_lstGameObj[1].GetComponent<UILabel>();
        m_lstLabel[2] = list.m_lstGameObj[2].GetComponent<UILabel>();
        m_lstLabel[3] = list.m_lstGameObj[3].GetComponent<UILabel>();
        m_PublicAtlas = list.m_lstGameObj[4].GetComponent<UIAtlas>();

        // These assignments override any values set in the inspector.
        m_DeltaItem = 15;
        m_DeltaBg = 15;
        m_AddDelta = 60;
        m_DeltaLabel = 20;

        // The name passed is rootObj.name, so the name check passes and the speed handler is
        // registered right away. Start then fills the available list.
        this.HandleOnEnable(rootObj.name);
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.TipsLayer_Open,
            new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.TipsLayer_Hide,
            new MyEventHandler<string>(HandleOnDisable));
    }

    public override void Dispose()
    {
        // Removes the speed handler before the layer events that could re-add it are dropped.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TipsLayer_Open,
            new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TipsLayer_Hide,
            new MyEventHandler<string>(HandleOnDisable));

        m_lstLabel = null;
        m_PublicAtlas = null;
    }

    private void HandleOnEnable(string str)
    {
        // Events carry a layer name; the handler returns whenever IsEqualObjName rejects it.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.Refresh_MessageTipSpeed, new MyEventHandler(SetMessageTipSpeed));
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.Refresh_MessageTipSpeed, new MyEventHandler(SetMessageTipSpeed));
    }

    private void Start()
    {
        // Every pooled label starts free.
        for (int i = 0; i < m_lstLabel.Length; i++)
        {
            m_lstAvailable.Add(m_lstLabel[i]);
        }

        // The panel's sorting layer is read from the UIPathData.LayerName table.
        rootObj.GetComponent<UIPanel>().sortingLayerName = UIPathData.LayerName[7];
    }

    public override void Update()
    {
        // While loading, nothing is dequeued, so tips wait in the manager's queue.
        if (LoadingWindow.IsLoading)
            return;

        if (MsgTipManager == null)
        {
            Debug.LogError("Message Tip Manager is Null !");
            return;
        }

        if (MsgTipManager.ContainCachedTips())
        {
            // The 0.5 second gate only delays the start of a batch. With the last tip shown at
            // 10.0, nothing happens at 10.4; at 10.6 several tips can be shown in the same frame.
            if (Time.time - m_fLastShowTime > 0.5f)
            {
                // With all four labels busy, the oldest is recycled first so at least one label is
                // free.
                if (m_lstAvailable.Count == 0)
                    RecycleTop();

                do
                {
                    // Stops once the pool is empty; tips still queued are handled on a later
                    // frame.
                    if (m_lstAvailable.Count == 0 )
                        break;
                    CacheTipInfo info = MsgTipManager.DequeueTips();

                    float tempt = 0;
                    if (info.Type == (int)MessageTipManager.TipType.EquipTip)
                    {
                        // If a message is shown at 5.0, its expiry becomes 7.0. The same message
                        // dequeued at 6.0 is dropped: continue jumps to the loop condition and the
                        // dequeued tip is discarded. At 7.5 it shows again, with a new expiry of
                        // 9.5.
                        if (m_dicStr.TryGetValue(info.Message, out tempt))
                        {
                            if (tempt > Time.time )
                                continue;
                            else
                                m_dicStr[info.Message] = Time.time + 2f;
                        }
                        else
                        {
                            m_dicStr.Add(info.Message, Time.time + 2f);
                        }

                        UpdateTips(info);
                    }
                    else
                    {
                        UpdateTips(info);
                    }

                    // Only tips that are actually shown restart the 0.5 second gate.
                    m_fLastShowTime = Time.time;
                } while (MsgTipManager.ContainCachedTips()); 
            }
        }
        else
        {
            // This clears every frame the queue is empty, so the two-second window only suppresses
            // repeats that arrive before the queue drains.
            m_dicStr.Clear();
        }
    }

    private void RecycleTop()
    {
        if (m_lstUsing.Count > 0)
            Recycle(m_lstUsing[0]);
    }

    private void UpdateTips(CacheTipInfo vCacheInfo)
    {
        // Takes the last free label from the pool.
        UILabel label = m_lstAvailable[m_lstAvailable.Count - 1];
        m_lstAvailable.RemoveAt(m_lstAvailable.Count - 1);

        if (m_lstUsing.Count >= 0 && m_lstUsing.Count < 4)
        {
            m_lstUsing.Add(label);

            int i = 0;
            // Labels are restacked from newest to oldest, each 38 units above the one before, and
            // every tween restarts. With three labels in use, the new one moves 0→38, the next
            // 38→76 and the oldest 76→114.
            for (int index = m_lstUsing.Count - 1; index >= 0; index--)
            {
                Vector3 vFrom = i * 38 * new Vector3(0, 1, 0);
                Vector3 vTo = vFrom + new Vector3(0, 38, 0);
                m_lstUsing[index].transform.localPosition = vFrom;
                TweenPosition tweenPos = m_lstUsing[index].transform.GetComponent<TweenPosition>();
                tweenPos.ResetToBeginning();
                tweenPos.from = vFrom;
                tweenPos.to = vTo;
                tweenPos.PlayForward();
                i++;
            }

            // The tip's kind is picked in this order: an icon with a quality other than -1 makes a
            // money tip, else an ItemId above 0 makes an item tip, else a quality of -1 makes a
            // plain text tip.
            if (!string.IsNullOrEmpty(vCacheInfo.ItemIcon) && vCacheInfo.Quality != -1)
            {
                UpdateShowMoneyTips(label, vCacheInfo);
                return;
            }

            if (vCacheInfo.ItemId > 0)
            {
                UpdateShowItemTips(label, vCacheInfo);
                return;
            }

            if (vCacheInfo.Quality == -1)
            {
                UpdateShowTips(label, vCacheInfo);
                return;
            }
        }
        else
        {
            //先让第一个消失  
            RecycleTop();
            return;
        }
    }

    #region Update Tip Infos
    /// <summary>
    /// A plain tip shows text with its background centred and 100 units wider than the text. The
    /// alpha is reset to 1 and the fade tween restarts.
    /// </summary>
    private void UpdateShowTips(UILabel label, CacheTipInfo vCacheInfo)
    {
        UIManager.SetLabel(label, vCacheInfo.Message);
        Transform tf = label.transform.Find("BgIcon");

        if (tf == null)
            return;
        tf.gameObject.SetActive(true);

        tf.localPosition = new Vector3(0, 0, 0);
        UISprite sp = tf.GetComponent<UISprite>();

        if (sp == null)
            return;

        sp.width = label.width + 100;
        label.alpha = 1;
        label.GetComponent<TweenAlpha>().enabled = true;
    }

    private void UpdateShowItemTips(UILabel label, CacheTipInfo vCacheInfo)
    {
        string strMessage = null;

        int itemQlty = -1;
        string itemName = null;
        // Name and display quality come from the ItemId lookup; the tip's own Quality only chooses
        // the format.
        Games.Item.ItemTool.GetItemNameAndQuality(vCacheInfo.ItemId, out itemName, out itemQlty);

        // With None quality the count is signed: Count 5 gives "name +5" and Count -3 gives "name
        // -3". Otherwise the name takes the looked-up quality color and the count reads "x5".
        if(vCacheInfo.Quality == (int)ItemQulityColor.None)
        {
            strMessage = ChatTool.SetTextColor(_0xColorCodes, itemName)
                + " " + (vCacheInfo.Count>0 ? "+"+vCacheInfo.Count.ToString() : vCacheInfo.Count.ToString());
        }
        else
        {
            strMessage = ChatTool.SetTextColor(ColorManager.ItemQualityColor[itemQlty], itemName)
                + " x"+vCacheInfo.Count;
        }
        

        UIManager.SetLabel(label, strMessage); 
        // The text is shifted right by m_DeltaLabel and the icon sits left of it. For a label 200
        // wide, the icon's x is -100 - 15 = -115.
        label.transform.localPosition = new Vector3(m_DeltaLabel, 0, 0);

        Transform tf = label.transform.Find("ItemIcon");

        if (tf == null)
            return;
        tf.localPosition = new Vector3(-label.width / 2 - m_DeltaItem,0,0);
        tf.gameObject.SetActive(true);

        tf = label.transform.Find("BgIcon");

        if (tf == null)
            return;
        tf.gameObject.SetActive(true);

        // Background offset is -m_DeltaBg and its width is the label width plus m_AddDelta: a
        // 200-wide label gives 260.
        tf.localPosition = new Vector3(-m_DeltaBg, 0, 0);
        UISprite sp = tf.GetComponent<UISprite>();

        if (sp == null)
            return;

        sp.width = label.width + m_AddDelta;
        label.alpha = 1;
        label.GetComponent<TweenAlpha>().enabled = true;
    }

    /// <summary>
    /// Laid out like item tips, but the name comes from Message, the color from the tip's own
    /// Quality index, and the icon sprite from ItemIcon in m_PublicAtlas.
    /// </summary>
    private void UpdateShowMoneyTips(UILabel label, CacheTipInfo vCacheInfo)
    {
        string tempStr = null;
        if (vCacheInfo.Quality == (int)ItemQulityColor.None)
        {
            tempStr = "[" + _0xColorCodes[vCacheInfo.Quality - 1].ToString() + "]" + vCacheInfo.Message + "["
                    + _0xColorCodes[_0xColorCodes.Length - 1] + "] " + (vCacheInfo.Count > 0 ? "+"+vCacheInfo.Count : vCacheInfo.Count.ToString());
        }
        else
        {
            tempStr 
                = "[" + _0xColorCodes[vCacheInfo.Quality - 1].ToString() + "]" 
                + vCacheInfo.Message + "["
                + _0xColorCodes[_0xColorCodes.Length - 1] + "] x" + vCacheInfo.Count;
        }

        string strMessage = null;
        if(vCacheInfo.Quality == (int)ItemQulityColor.None)
        {
            strMessage = ChatTool.SetTextColor(_0xColorCodes, vCacheInfo.Message) 
                + " " + (vCacheInfo.Count > 0 ? "+" + vCacheInfo.Count : vCacheInfo.Count.ToString());
        }
        else
        {
            strMessage = ChatTool.SetTextColor(ColorManager.ItemQualityColor[vCacheInfo.Quality], vCacheInfo.Message) +
                " x" + vCacheInfo.Count;
        }

        UIManager.SetLabel(label, strMessage);


        label.transform.localPosition = new Vector3(m_DeltaLabel, 0, 0);


        Transform tf = label.transform.Find("ItemIcon");

        if (tf == null)
            return;
        tf.localPosition = new Vector3(-label.width / 2 - m_DeltaItem, 0, 0);
        UISprite sp = tf.GetComponent<UISprite>();

        if (sp == null)
            return;

        sp.atlas = m_PublicAtlas;
        UIManager.SetSprite(sp, vCacheInfo.ItemIcon);

        tf.gameObject.SetActive(true);

        tf = label.transform.Find("BgIcon");

        if (tf == null)
            return;
        tf.gameObject.SetActive(true);

        tf.localPosition = new Vector3(-m_DeltaBg, 0, 0);
        sp = tf.GetComponent<UISprite>();

        if (sp == null)
            return;

        sp.width = label.width + m_AddDelta;
        label.alpha = 1;
        label.GetComponent<TweenAlpha>().enabled = true;
    }

    #endregion

    public void Recycle(UILabel vLbl)
    {
        // Clears the text, the icon sprite and the child visibility so a reused label shows
        // nothing left over from its last tip.
        vLbl.text = "";

        Transform tf = vLbl.transform.Find("ItemIcon");
        if (tf != null)
        {
            UISprite sp = tf.GetComponent<UISprite>();

            if (sp != null)
            {
                UIManager.SetSprite(sp, null);
            }

            tf.gameObject.SetActive(false);
        }

        tf = vLbl.transform.Find("BgIcon");
        if (tf != null)
        {
            tf.gameObject.SetActive(false);
        }

        // Moves the label back to the free pool; the using list keeps the order of the labels that
        // remain.
        m_lstUsing.Remove(vLbl);
        m_lstAvailable.Add(vLbl);

        // Tweens and position are zeroed and the position tween is disabled, so the next
        // UpdateTips restarts the label from the origin.
        TweenPosition tweenPos = vLbl.GetComponent<TweenPosition>();
        tweenPos.ResetToBeginning();
        tweenPos.from = Vector3.zero;
        tweenPos.to = Vector3.zero;
        tweenPos.enabled = false;

        vLbl.GetComponent<TweenAlpha>().ResetToBeginning();
        vLbl.transform.localPosition = Vector3.zero;
    }

    private void SetMessageTipSpeed()
    {
        // Raised by Refresh_MessageTipSpeed, this sets the fade duration of every pooled label to
        // the manager's TipsIntervalTime.
        for (int i = 0; i < m_lstLabel.Length; i++)
        {
            m_lstLabel[i].GetComponent<TweenAlpha>().duration = MsgTipManager.TipsIntervalTime;
        }
    }

    /// <summary>
    /// Read through GameManager on each access; Update checks it for null before use.
    /// </summary>
    private MessageTipManager MsgTipManager
    {
        get
        {
            return GameManager.gameManager.MessagtTipManager;
        }
    }

}
