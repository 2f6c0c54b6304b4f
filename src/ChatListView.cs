/*
 * Keeps a capped, pooled list of NGUI chat message nodes under this object and lays them out
 * vertically. AddList feeds each ChatInfo through Add. Add trims the list to MaxNum or WrapMaxNum,
 * reuses a parked node of the matching MsgNodeType from m_ViewNodeCache or builds one from the
 * prefab chosen by CreateMsgNode's routing, measures it, and puts it at the front or back of
 * lstItems. Resposition then assigns positions in list order, AddStepList inserts a batch without
 * trimming, and ResetView parks every shown node back in the cache. ChatUIWindow is set only while
 * AddList runs and selects the Roll style for ordinary messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 扩展：加了多种聊天类型
/// </summary>
public class ChatListView : ComponentBase
{
    public int itemSize = 100;
    /// <summary>
    /// Sign applied to each step in Resposition: DOWN (-1) stacks nodes toward negative y, UP (+1)
    /// toward positive y.
    /// </summary>
    public MoveDirection Direction = MoveDirection.DOWN;
    public GameObject MsgNodeRightPrefab;
    public GameObject MsgNodeLeftPrefab;
    public GameObject MsgNodeRollPrefab;
    public GameObject MsgNodeChannalPrefab;
    public GameObject MsgNodeSystemPrefab;
    public GameObject MsgNodeTimePrefab;
    public GameObject MsgNodeSoundLeftPrefab;
    public GameObject MsgNodeSoundRightPrefab;
    public GameObject MsgNodeFriendLeftPrefab;
    public GameObject MsgNodeFriendRightPrefab;

    /// <summary>
    /// Cap on lstItems used by Add when no wrap is requested; WrapMaxNum is the cap when bNeedWrap
    /// is true. Once the count reaches the cap, one node is parked before each new one is added.
    /// </summary>
    public int MaxNum = 100;
    public int WrapMaxNum = 20;

    public UIScrollView ScrollView;
    /// <summary>
    /// Parent for parked, inactive nodes; AddNodeToCache finds or creates it lazily as a child
    /// named ChatGameObjectRoot of this object's parent.
    /// </summary>
    public Transform UnUseGameObjectRoot;
    /// <summary>
    /// Nodes currently shown, in layout order from the first position outward.
    /// </summary>
    public LinkedList<ViewNode> lstItems = new LinkedList<ViewNode>();
    /// <summary>
    /// Only y is read: it is the vertical gap added after each node in Resposition and GetHeight.
    /// </summary>
    public Vector2 Space = Vector2.zero;

    public bool IsUseWrap = false;
    /// <summary>
    /// Horizontal offset: Left nodes sit at x = -Showing and Right nodes at x = +Showing.
    /// </summary>
    public int Showing = 0;
    /// <summary>
    /// End of lstItems that AddList inserts at; Add trims from the other end, and Resposition's
    /// offset rule depends on it.
    /// </summary>
    public InsertPosition Insert = InsertPosition.FRONT;
    /// <summary>
    /// Pool of parked nodes per type, filled by AddNodeToCache and drained first-in first-out by
    /// GetNodeByType.
    /// </summary>
    Dictionary<MsgNodeType, List<ViewNode>> m_ViewNodeCache = new Dictionary<MsgNodeType, List<ViewNode>>();
    /// <summary>
    /// Non-null only while AddList runs; when set, ordinary chat messages get Roll nodes and labels
    /// receive this window.
    /// </summary>
    ChatWindow ChatUIWindow = null;
    /// <summary>
    /// Set by AddList when the first message of a batch is a stall or system-tips channel, and
    /// cleared only by InitAttr or Dispose. While set, Resposition hands layout to a UITable on
    /// this object and GetHeight uses the table's padding.
    /// </summary>
    bool m_IsAutoResetPosition = false;

    /// <summary>
    /// One displayed or pooled message: its instantiated transform, the type that decides which
    /// cache list it returns to, its measured widget bounds, and its horizontal placement.
    /// </summary>
    public class ViewNode
    {
        public Transform transform;
        public MsgNodeType NodeType;
        public Vector3 size = Vector3.zero;
        public ELayout Layout = ELayout.Center;
    }

    public enum ELayout
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum InsertPosition
    {
        FRONT,
        BACK,
    }

    public enum MoveDirection
    {
        DOWN = -1,
        UP = 1
    }

    /// <summary>
    /// Keys of the node cache; Awake creates a list for each value from Left up to Emotion, so
    /// Invalid and Count have none and nodes of those types are never pooled.
    /// </summary>
    public enum MsgNodeType
    {
        Invalid = 0,
        Left = 1,
        Right = 2,
        Roll = 3,
        Channal = 4,    //频道分隔符
        System = 5,     //系统消息
        Time = 6,       //时间
        SoundLeft = 7,  //他人发的语音
        SoundRight = 8, //自己发的语音
        Emotion = 9,    //表情
        Count = 10
    }

    public override void Awake()
    {
        InitAttr();
        // InitAttr replaces m_ViewNodeCache with an empty dictionary, so the per-type lists must
        // be added after it runs.
        for (int i = (int)MsgNodeType.Left; i < (int)MsgNodeType.Count; i++)
        {
            m_ViewNodeCache.Add((MsgNodeType)i, new List<ViewNode>());
        }
    }

    /// <summary>
    /// Drops the references the component holds; lstItems and the cache become null, so no Add,
    /// ResetView or Resposition call may follow unless InitAttr runs again.
    /// </summary>
    public override void Dispose()
    {
        MsgNodeRightPrefab = null;
        MsgNodeLeftPrefab = null;
        MsgNodeRollPrefab = null;
        MsgNodeChannalPrefab = null;
        MsgNodeSystemPrefab = null;
        MsgNodeTimePrefab = null;
        MsgNodeSoundLeftPrefab = null;
        MsgNodeSoundRightPrefab = null;
        MsgNodeFriendLeftPrefab = null;
        MsgNodeFriendRightPrefab = null;
        ScrollView = null;
        lstItems = null;
        ChatUIWindow = null;
        m_IsAutoResetPosition = false;
        m_ViewNodeCache = null;
    }

    private void InitAttr()
    {
        // Prefabs come from the AttributeList on rootObj by fixed index 0 to 9, in the order of
        // the fields assigned below. The scroll view is taken from the parent, so this object must
        // sit directly under a UIScrollView.
        AttributeList list = rootObj.GetComponent<AttributeList>();

        // 设定各种节点缺省图片
        MsgNodeRightPrefab = list.m_lstGameObj[0];
        MsgNodeLeftPrefab = list.m_lstGameObj[1];
        MsgNodeRollPrefab = list.m_lstGameObj[2];
        MsgNodeChannalPrefab = list.m_lstGameObj[3];
        MsgNodeSystemPrefab = list.m_lstGameObj[4];
        MsgNodeTimePrefab = list.m_lstGameObj[5];
        MsgNodeSoundLeftPrefab = list.m_lstGameObj[6];
        MsgNodeSoundRightPrefab = list.m_lstGameObj[7];
        MsgNodeFriendLeftPrefab = list.m_lstGameObj[8];
        MsgNodeFriendRightPrefab = list.m_lstGameObj[9];


        // 父物体必须含有UIScrollView 组建
        ScrollView = rootTransform.parent.GetComponent<UIScrollView>();
        lstItems = new LinkedList<ViewNode>();
        ChatUIWindow = null;

        m_IsAutoResetPosition = false;
        m_ViewNodeCache = new Dictionary<MsgNodeType, List<ViewNode>>();
    }

    #region interface
    /// <summary>
    /// Only copies the layout settings; nodes already in lstItems keep their positions until the
    /// next Resposition.
    /// </summary>
    public void Init(int nItemSize,
                                       bool bIsUseWrap,
                                       MoveDirection eDir,
                                       int nMaxNum,
                                       int nWrapMaxNum,
                                       int nShowing,
                                       InsertPosition ePos,
                                       Vector2 space)
    {
        itemSize = nItemSize;
        IsUseWrap = bIsUseWrap;
        Direction = eDir;
        MaxNum = nMaxNum;
        WrapMaxNum = nWrapMaxNum;
        Showing = nShowing;
        Insert = ePos;
        Space = space;
    }

    /// <summary>
    /// 添加聊天信息
    /// </summary>
    /// <param name="list">聊天信息，必须传入ChatInfo</param>
    public void AddList(List<ChatInfo> list, ChatWindow chatWindow = null, bool bNeedWrap = false)
    {
        // An empty or null batch leaves ChatUIWindow and the layout untouched.
        if (list == null || list.Count <= 0)
        {
            return;
        }

        ChatUIWindow = chatWindow;

        // Only the first message is checked, so one stall or system-tips message at the head of a
        // batch turns on UITable layout for this view from then on.
        if (list[0].Channal == Shark.EChannalType.ECT_STALL 
            || list[0].Channal == Shark.EChannalType.ECT_SYSTEM_TIPS)
        {
            m_IsAutoResetPosition = true;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // Each call may park an old node, so a batch longer than the cap leaves only the
                // messages added last.
                Add(list[i], Insert, bNeedWrap);
            }
        }

        // Positions are assigned once for the whole batch rather than once per message.
        Resposition();

        ChatUIWindow = null;
    }

    /// <summary>
    /// 添加聊天信息
    /// </summary>
    /// <param name="chat">聊天信息，必须传入ChatInfo</param>
    void Add(ChatInfo chat, InsertPosition insertPosition, bool bNeedWrap)
    {
        if (chat == null)
        {
            return;
        }
        ViewNode node = null;
        // Trim before adding. For example, with MaxNum 100 and 100 nodes, a FRONT insert parks the
        // last node and a BACK insert parks the first, so the list stays at 100. Only one node is
        // removed per call, so a list already above the cap stays above it.
        if (lstItems.Count >= (bNeedWrap ? WrapMaxNum : MaxNum))
        {
            if (insertPosition == InsertPosition.BACK)
            {
                AddNodeToCache(lstItems.First.Value);
                lstItems.RemoveFirst();
            }
            else
            {
                AddNodeToCache(lstItems.Last.Value);
                lstItems.RemoveLast();
            }
        }
        // 如果有可以用的对象，则缓存池中取出
        node = GetNodeByType(chat);
       // A pooled node keeps its prefab and label component, so only its contents are refreshed;
       // otherwise a new node is instantiated.
       if (node == null)
       {
           node = CreateMsgNode(chat);
       }
       else
       {
            ResetLabelContents(node.transform.gameObject, chat);
       }

        // CreateMsgNode returns a node without a transform when instantiation failed; such a node
        // is not added to the list.
        if (node.transform == null)
        {
            return;
        }
        Transform trans = node.transform;
        trans.parent = rootTransform;
        NGUITools.SetLayer(trans.gameObject, rootObj.layer);
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
        // The node is measured at the origin with identity rotation and unit scale, so size
        // reflects only the node's own widgets; Resposition then uses size.y as the node's height.
        trans.localPosition = Vector3.zero;
        node.size = NGUIMath.CalculateRelativeWidgetBounds(trans).size;
		if (insertPosition == InsertPosition.BACK)
        {
            lstItems.AddLast(node);
        }
        else
        {
            lstItems.AddFirst(node);
        }
    }

    /// <summary>
    /// Adds a batch without trimming to the cap and without setting ChatUIWindow, which AddList
    /// clears when it finishes, so these nodes never take the Roll style. Iterating from the end
    /// keeps source order for FRONT: for [A,B], B is added at the front and then A, giving A,B. For
    /// BACK the same loop appends B then A, so the batch appears reversed.
    /// </summary>
    public void AddStepList(List<ChatInfo> list, InsertPosition position)
    {
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i] != null)
            {
                ViewNode node = null;
             
                // 如果有可以用的对象，则缓存池中取出
                node = GetNodeByType(list[i]);

                //没有或者不可用，则创建一个
                if (node == null)
                {
                    node = CreateMsgNode(list[i]);
                }
                else
                {
                    ResetLabelContents(node.transform.gameObject, list[i]);
                }

                Transform trans = node.transform;
                trans.parent = rootTransform;
                NGUITools.SetLayer(trans.gameObject, rootObj.layer);
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.zero;
                node.size = NGUIMath.CalculateRelativeWidgetBounds(trans).size;
                if (position == InsertPosition.BACK)
                {
                    lstItems.AddLast(node);
                }
                else
                {
                    lstItems.AddFirst(node);
                }
            }
        }
        Resposition();
    }

    /// <summary>
    /// Parks every shown node in the cache and empties the list; nodes whose type has no cache list
    /// are only removed from lstItems. The new caps apply to later Add calls.
    /// </summary>
    public void ResetView(int nMax, int nWrapMax)
    {
        LinkedList<ViewNode>.Enumerator iter = lstItems.GetEnumerator();

        while (iter.MoveNext())
        {
            AddNodeToCache(iter.Current);
        }

        lstItems.Clear();
        MaxNum = nMax;
        WrapMaxNum = nWrapMax;
    }

    #endregion

    #region private function

    /// <summary>
    /// Pools a node under its type, then hides it under ChatGameObjectRoot. A node whose type has
    /// no cache list returns before any of this, so it stays where it is.
    /// </summary>
    private void AddNodeToCache(ViewNode node)
    {
        if (!m_ViewNodeCache.ContainsKey(node.NodeType))
        {
            return;
        }

        m_ViewNodeCache[node.NodeType].Add(node);

        if (UnUseGameObjectRoot == null)
        {
            UnUseGameObjectRoot = rootTransform.parent.Find("ChatGameObjectRoot");
            if (UnUseGameObjectRoot == null)
            {
                GameObject go = new GameObject("ChatGameObjectRoot");
                go.transform.parent = rootTransform.parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                UnUseGameObjectRoot = go.transform;
            }
        }

        SoundChatLabel label = ComponetFactory.Inst.GetComponent<SoundChatLabel>(node.transform.gameObject);
        if (label != null)
        {
            label.SetActiveFalse();
        }
        node.transform.parent = UnUseGameObjectRoot;
        node.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the oldest parked node of a type (index 0), or returns null when none is parked.
    /// </summary>
    private ViewNode GetNodeByType(MsgNodeType vType)
    {
        ViewNode node = null;
        if (m_ViewNodeCache.ContainsKey(vType))
        {
            if (m_ViewNodeCache[vType].Count > 0)
            {
                node = m_ViewNodeCache[vType][0];
                m_ViewNodeCache[vType].RemoveAt(0);
            }
        }

        return node;
    }

    /// <summary>
    /// Maps a message to a cache type in priority order: time stamp, then stall, system-tips or
    /// NPC-info channels (split by GetSystemNode), then any message while a ChatWindow is set, then
    /// a sender without a Guid or name, then sound, then self-sent or other. A null result sends
    /// the caller to CreateMsgNode.
    /// </summary>
    private ViewNode GetNodeByType(ChatInfo chat)
    {
        ViewNode node = null;
        if (chat.IsDataTime)
        {
            node = GetNodeByType(MsgNodeType.Time);
        }
        else if (chat.Channal == Shark.EChannalType.ECT_STALL 
            || chat.Channal == Shark.EChannalType.ECT_SYSTEM_TIPS
            || chat.Channal == Shark.EChannalType.ECT_NPC_INOF)
        {
            node = GetSystemNode(chat.Channal == Shark.EChannalType.ECT_SYSTEM_TIPS);
        }
        else if (ChatUIWindow != null)
        {
            node = GetNodeByType(MsgNodeType.Roll);
        }
        else if (chat.Guid < 0 || string.IsNullOrEmpty(chat.Name))
        {
            node = GetNodeByType(MsgNodeType.Channal);
        }
        else if (chat.IsSoundChat)
        {
            if (chat.IsMainPlayerSend)
            {
                node = GetNodeByType(MsgNodeType.SoundRight);
            }
            else
            {
                node = GetNodeByType(MsgNodeType.SoundLeft);
            }
        }
        else if (chat.IsMainPlayerSend)
        {
            node = GetNodeByType(MsgNodeType.Right);
        }
        else
        {
            node = GetNodeByType(MsgNodeType.Left);
        }

        return node;
    }

    /// <summary>
    /// Stall and system-tips nodes are both cached as System. They are told apart by whether the
    /// pooled object carries a MyChatLabel, which CreateFriendSysMsgNode gives tips nodes, while
    /// generateSystemNode gives the others a SystemChatLabel. Returns and removes the first match,
    /// or null.
    /// </summary>
    private ViewNode GetSystemNode(bool bIsTips)
    {
        if (!m_ViewNodeCache.ContainsKey(MsgNodeType.System))
        {
            return null;
        }
        List<ViewNode> cache = m_ViewNodeCache[MsgNodeType.System];
        for (int i = 0; i < cache.Count; i++)
        {
            bool isTips = ComponetFactory.Inst.GetComponent<MyChatLabel>(cache[i].transform.gameObject) != null;
            if (isTips == bIsTips)
            {
                ViewNode node = cache[i];
                cache.RemoveAt(i);
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// 分配消息处理
    /// </summary>
    /// <param name="chat"></param>
    private ViewNode CreateMsgNode(ChatInfo chat)
    {
        // Builds a new node by message kind. Each generator sets Layout and NodeType, which later
        // decide where the node is placed and which cache list it returns to.
        ViewNode node = new ViewNode();
        GameObject go = null;
        if (chat.IsDataTime)
        {
            go = genrateTimeNode(chat, node);
        }
        else if (chat.Channal == Shark.EChannalType.ECT_STALL
            || chat.Channal == Shark.EChannalType.ECT_NPC_INOF)
        {
            go = generateSystemNode(chat, node);
        }
        else if (chat.Channal == Shark.EChannalType.ECT_SYSTEM_TIPS)
        {
            go = CreateFriendSysMsgNode(chat, node);
        }
        else if (ChatUIWindow != null)
        {
            go = generateRollNode(chat, node);
        }
        else if (chat.IsSoundChat)
        {
            go = generateSoundNode(chat, node);
        }
        else if (chat.Guid < 0 || string.IsNullOrEmpty(chat.Name))
        {
            go = generateChannalNode(chat, node);
        }
        else
        {
            go = generateNormalNode(chat, node);
        }

        // The node is returned even without a GameObject; its transform then stays null, which Add
        // checks for.
        if (go == null)
        {
            return node;
        }

        node.transform = go.transform;

        return node;
    }

    /// <summary>
    /// Roll 型节点
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private GameObject generateRollNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;

        // Roll nodes are laid out on the left and receive the current ChatWindow through
        // SetChatInfo.
        go = GameObject.Instantiate(MsgNodeRollPrefab) as GameObject;

        if (go != null)
        {
            MyChatLabel label = this.CheckAndAddComp<MyChatLabel>(go);
            label.SetChatInfo(msg, ChatUIWindow);
        }
        else return null;

        node.Layout = ELayout.Left;
        node.NodeType = MsgNodeType.Roll;

        return go;
    }

    /// <summary>
    /// 系统型节点
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private GameObject generateSystemNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;

        go = GameObject.Instantiate(MsgNodeSystemPrefab) as GameObject;

        if (go != null)
        {
            SystemChatLabel label = this.CheckAndAddComp<SystemChatLabel>(go);

            // The three Init arguments switch between two fixed sets depending on whether a
            // ChatWindow is set.
            if (ChatUIWindow != null)
            {
                label.Init(58, 20, 25);
            }
            else
            {
                label.Init(-120, 18, 25);
            }

            label.SetChatInfo(msg, ChatUIWindow);
        }
        else
        {
            return null;
        }

        node.Layout = ELayout.Left;
        node.NodeType = MsgNodeType.System;

        return go;
    }

    /// <summary>
    /// Node for system-tips messages, built from the same system prefab as generateSystemNode but
    /// with a MyChatLabel, which GetSystemNode relies on to pool the two kinds apart. Only the
    /// label's UIDragScrollView is added when missing, so the prefab root must already carry one.
    /// </summary>
    private GameObject CreateFriendSysMsgNode(ChatInfo vMsg, ViewNode node)
    {
        GameObject go = GameObject.Instantiate(MsgNodeSystemPrefab) as GameObject;

        if (go != null)
        {
            MyChatLabel comp = this.CheckAndAddComp<MyChatLabel>(go);
            comp.SetChatInfo(vMsg, ChatUIWindow);
            //将点击事件转发给ScrollView
            GameObject msgLabel = comp.MyLabel.gameObject;
            UIDragScrollView dragScrollView = msgLabel.GetComponent<UIDragScrollView>();
            if(dragScrollView == null)
            {
                dragScrollView = msgLabel.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = ScrollView;
            //将背景的点击事件也传给Scrollview，使整个node都是可拖动的
            go.GetComponent<UIDragScrollView>().scrollView = ScrollView;
        }

        node.Layout = ELayout.Left;
        node.NodeType = MsgNodeType.System;
        return go;
    }

    /// <summary>
    /// 时间型节点
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private GameObject genrateTimeNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;
        if (msg.IsDataTime)
        {
            go = GameObject.Instantiate(MsgNodeTimePrefab) as GameObject;
        }

        if (go != null)
        {
            // SendTime is read as DateTime ticks by GetDateTime.
            long t = msg.SendTime;
            go.transform.Find("Time").GetComponent<UILabel>().text = GetDateTime(t);
            //将点击事件转发给ScrollView
            UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
            {
                dragScrollView = go.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = ScrollView;
        }

        node.Layout = ELayout.Center;
        node.NodeType = MsgNodeType.Time;
        return go;
    }

    /// <summary>
    /// 常规型节点
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private GameObject generateNormalNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;

        // Self-sent messages use the right-side prefabs and are placed on the right; all other
        // messages use the left ones.
        if (msg.IsMainPlayerSend)
        {
            if (MsgNodeRightPrefab != null && MsgNodeFriendRightPrefab == null)
            {
                // When both prefabs are set, only the friend variant is instantiated.
                go = GameObject.Instantiate(MsgNodeRightPrefab) as GameObject;
            }
            if (MsgNodeFriendRightPrefab != null)
            {
                go = GameObject.Instantiate(MsgNodeFriendRightPrefab) as GameObject;
            }
        }
        else
        {
            if (MsgNodeLeftPrefab != null && MsgNodeFriendLeftPrefab == null)
            {
                go = GameObject.Instantiate(MsgNodeLeftPrefab) as GameObject;
            }
            if (MsgNodeFriendLeftPrefab != null)
            {
                go = GameObject.Instantiate(MsgNodeFriendLeftPrefab) as GameObject;
            }
        }

        if (go != null)
        {
            // The text label and the background both forward drags to ScrollView, so the whole
            // node scrolls the list; the background must already have a UIDragScrollView.
            MyChatLabel label = this.CheckAndAddComp<MyChatLabel>(go);
            label.SetChatInfo(msg, ChatUIWindow);
            //将点击事件转发给ScrollView
            GameObject msgLabel = label.MyLabel.gameObject;
            UIDragScrollView dragScrollView = msgLabel.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
            {
                dragScrollView = msgLabel.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = ScrollView;
            //将背景的点击事件也传给Scrollview，使整个node都是可拖动的
            go.GetComponent<UIDragScrollView>().scrollView = ScrollView;
        }
        else
        {
            return null;
        }

        node.Layout = msg.IsMainPlayerSend ? ELayout.Right : ELayout.Left;
        node.NodeType = msg.IsMainPlayerSend ? MsgNodeType.Right : MsgNodeType.Left;

        return go;
    }

    private GameObject generateSoundNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;
        if (msg.IsMainPlayerSend)
        {
            go = GameObject.Instantiate(MsgNodeSoundRightPrefab) as GameObject;
        }
        else
        {
            go = GameObject.Instantiate(MsgNodeSoundLeftPrefab) as GameObject;
        }

        if (go != null)
        {
            SoundChatLabel label = this.CheckAndAddComp<SoundChatLabel>(go);
            label.SetChatInfo(msg);
            //将背景的点击事件也传给Scrollview，使整个node都是可拖动的
            UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
            // Unlike text nodes, sound nodes get the drag wired only when the prefab already has a
            // UIDragScrollView.
            if (dragScrollView != null)
            {
                dragScrollView.scrollView = ScrollView;
            }
        }
        else
        {
            return null;
        }

        node.Layout = msg.IsMainPlayerSend ? ELayout.Right : ELayout.Left;
        node.NodeType = msg.IsMainPlayerSend ? MsgNodeType.SoundRight : MsgNodeType.SoundLeft;

        return go;
    }

    /// <summary>
    /// 频道分隔型节点
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private GameObject generateChannalNode(ChatInfo msg, ViewNode node)
    {
        GameObject go = null;

        go = GameObject.Instantiate(MsgNodeChannalPrefab) as GameObject;
        if (go != null)
        {
            this.CheckAndAddComp<MyChatLabel>(go).SetChatInfo(msg, ChatUIWindow);
        }
        else return null;

        node.Layout = ELayout.Left;
        node.NodeType = MsgNodeType.Channal;

        return go;
    }

    /// <summary>
    /// Refreshes a pooled node. It first reactivates the node, since AddNodeToCache deactivated it,
    /// then passes the message to the first label component found, checked as MyChatLabel,
    /// SystemChatLabel, then SoundChatLabel.
    /// </summary>
    private void ResetLabelContents(GameObject gobj, ChatInfo chat)
    {
        gobj.SetActive(true);
        MyChatLabel label = ComponetFactory.Inst.GetComponent<MyChatLabel>(gobj);
        if (label != null)
        {
            label.SetChatInfo(chat, ChatUIWindow);
            return;
        }

        SystemChatLabel sysLabel = ComponetFactory.Inst.GetComponent<SystemChatLabel>(gobj);
        if (sysLabel != null)
        {
            sysLabel.SetChatInfo(chat, ChatUIWindow);
            return;
        }

        SoundChatLabel soundLabel = ComponetFactory.Inst.GetComponent<SoundChatLabel>(gobj);
        if (soundLabel != null)
        {
            soundLabel.SetChatInfo(chat);
        }

    }

    /// <summary>
    /// 重新设定节点位置
    /// </summary>
    private void Resposition()
    {
        // Direction's enum value is the sign of each step.
        int dir = (int)Direction;
        float height = 0f;

        LinkedListNode<ViewNode> node;

        // BACK places a node before advancing, so the first node sits at y 0; FRONT advances
        // first, so even the first node is offset by its own height plus the gap. With DOWN,
        // heights 40 and 60 and Space.y 10, BACK gives y 0 and -50, and FRONT gives -50 and -120.
        if (Insert == InsertPosition.BACK)
        {
            node = lstItems.First;

            while (node != null)
            {
                ResetNodePosition(node.Value, height);
                height += (node.Value.size.y + Space.y) * dir;
                node = node.Next;
            }
        }
        else // InsertPosition.Front
        {
            node = lstItems.First;

            while (node != null)
            {
                height += (node.Value.size.y + Space.y) * dir;
                ResetNodePosition(node.Value, height);
                node = node.Next;
            }
        }

        // When UITable layout is on, the table's Reposition runs after the manual pass and sets
        // the final positions.
        if (m_IsAutoResetPosition)
        {
            UITable table = rootObj.GetComponent<UITable>();
            if (table != null)
            {
                table.Reposition();
            }
        }
    }

    private void ResetNodePosition(ViewNode node, float height)
    {
        switch (node.Layout)
        {
            case ELayout.Left: node.transform.localPosition = new Vector3(-Showing, height, 0f); break;
            case ELayout.Right: node.transform.localPosition = new Vector3(Showing, height, 0f); break;
            // Centered nodes are shifted a further 20 units down.
            case ELayout.Center: node.transform.localPosition = new Vector3(0f, height - 20f, 0f); break;
        }
    }

    /// <summary>
    /// Interprets vTime as .NET ticks (100-nanosecond units) and formats it as month-day
    /// hour:minute.
    /// </summary>
    public string GetDateTime(long vTime)
    {
        DateTime t = new DateTime(vTime);
        return t.ToString("MM-dd HH:mm");
    }

    /// <summary>
    /// Sums each node's size.y plus a gap, then removes one Space.y for the trailing gap. With
    /// heights 40 and 60 and Space.y 10, the result is 50 + 70 - 10 = 110. Under UITable layout the
    /// per-node gap becomes twice the table's vertical padding, while Space.y is still the amount
    /// subtracted. An empty list returns -Space.y.
    /// </summary>
    public float GetHeight()
    {
        float height = 0f;
        // 获取摆放为空白的区域
        float space = Space.y;
        if (m_IsAutoResetPosition)
        {
            UITable table = rootObj.GetComponent<UITable>();
            if (table != null)
            {
                space = table.padding.y * 2f;
            }
        }

        LinkedList<ViewNode>.Enumerator iter = lstItems.GetEnumerator();

        while (iter.MoveNext())
        {
            height += (iter.Current.size.y + space);
        }
        height -= Space.y;

        return height;
    }

    #endregion
}
