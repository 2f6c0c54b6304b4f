/*
 * Scrolls one player shout at a time across a clipped panel as a right-to-left marquee. Update
 * pulls the next message from the shared ChatManager only when no player or system shout is active
 * and no system shout is cached. It builds the label text from the sender name and contents,
 * replaces each emotion token with spaces plus a positioned animated sprite, and colours link
 * substrings. ChatManager.IsPlayerShout is the shared state: it is set when a shout starts and
 * cleared once the label has passed the panel's left edge.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class ShoutChatWindow : ComponentBase
{
    ChatManager ChatManager
    {
        get { return GameManager.gameManager.ChatManager; }
    }

    public GameObject       m_Main;
    public UIPanel          m_Panel;                        // 裁剪面板.
    public UILabel          m_Label;                        // 说话的内容.
    public UIAtlas          m_Atlas;                        // 图集.
    public GameObject       m_EmotionRoot;                  // 表情根节点.
    public GameObject       m_EmotionPrefab;                // 表情的预设.

    public int              OFFSET          = 3;            // 表情的偏移量.
    public int              EMOTIONSIZE     = 30;           // 表情的大小.
    public float            Speed           = 90f;          // 移动速度.

    /// <summary>
    /// Two full-width spaces stand in for each emotion token in the label, leaving room for the
    /// sprite drawn over them.
    /// </summary>
    private string          SPACE_STRING    = "　　";       // 空格
    /// <summary>
    /// Left edge of the panel view, recomputed by Clear; the scroll ends when the label's right end
    /// passes it.
    /// </summary>
    private float           m_LeftPosX;                     // 左边界点的位置.

    List<GC_DispatchEventList.UrlData> m_UrlDataList = new List<GC_DispatchEventList.UrlData>();

    public override void  Awake()
    {
        AttributeList obj   = rootObj.GetComponent<AttributeList>();
        m_Main              = obj.m_lstGameObj[0];
        m_Panel             = obj.m_lstGameObj[1].GetComponent<UIPanel>();
        m_Label             = obj.m_lstGameObj[2].GetComponent<UILabel>();
        m_Atlas             = obj.m_lstGameObj[3].GetComponent<UIAtlas>();
        m_EmotionRoot       = obj.m_lstGameObj[4];
        m_EmotionPrefab     = obj.m_lstGameObj[5];

        OFFSET              = 3;                            // 表情的偏移量.
        EMOTIONSIZE         = 30;                           // 表情的大小.
        Speed               = 90f;
        SPACE_STRING        = "　　";                       // 空格
        m_LeftPosX          = 0.0f;
        m_UrlDataList       = new List<GC_DispatchEventList.UrlData>();

        Start();
    }

    public override void Dispose()
    {
        m_Main          = null;
        m_Panel         = null;
        m_Label         = null;
        m_Atlas         = null;
        m_EmotionRoot   = null;
        m_EmotionPrefab = null;
    }

    public void ReSetShoutMessage(ChatInfo chatinfo)
    {
        try
        {
            Clear();

            // Link data is cloned into m_UrlDataList after Clear has emptied it.
            SetUrlData(chatinfo.UrlData);

            // The sender name is wrapped in brackets and coloured with the world-channel colour,
            // then followed directly by the contents.
            string str = ChatTool.SetTextColor(ChatTool.GetChannalColor(EChannalType.Chat_World), "[" + chatinfo.Name + "]") + chatinfo.Contents;
            str = SetEmotionSpace(str);
            str = UpdateShortUrlItem(str, chatinfo);

            UIManager.SetLabel(m_Label, str);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// 设置表情空格.
    /// </summary>
    private string SetEmotionSpace(string fulltext)
    {
        int emotionStart = 0;
        int emotionEnd   = 0;
        string emotionString = "";

        string currString    = fulltext;
        string originString  = fulltext;

        int index = 0;

        // Each pass handles the first token left in currString; originString holds the text after
        // the last handled token.
        while (ChatTool.IsContainEmotion(currString, originString, out emotionStart, out emotionEnd, out emotionString))
        {
            ChatTool.SetUpNGUIText(m_Label);

            // 计算位置.
            float posX = GetEmotionPositionX(currString, emotionString);

            // 设置进入下一次循环的值.
            emotionStart  = currString.IndexOf(emotionString);
            // emotionEnd is the first ']' at or after the token's start.
            emotionEnd    = emotionStart + currString.Substring(currString.IndexOf(emotionString)).IndexOf("]");

            // 获取Id.
            string tempId = emotionString.Substring(2).Replace("]", "");
            int    id     = -1;

            // The token, minus its first two characters and any ']', is parsed as the ID; for
            // example, a tail of "12]" gives 12. Text that does not parse becomes -1.
            if (!int.TryParse(tempId, out id))
            {
                id = -1;
            }

            Tab_ChatExpression data = DataInstance<Tab_ChatExpression>.Instance.GetDataById(id);
            // An unknown ID still turns the token into spaces but gets no sprite, and index is not
            // advanced, so the next pooled child is reused.
            if (data == null)
            {
                Debug.LogError("Emotion Id Is Not Find !");
                originString  = currString.Substring(emotionEnd + 1);
                currString    = currString.Substring(0, emotionStart) + SPACE_STRING + currString.Substring(emotionEnd + 1);
                continue;
            }

            // 如果已经生成了，则从池子里去一个出来.
            GameObject emotionObj = null;
            // Children of m_EmotionRoot form a pool: the index-th child is reused, otherwise a new
            // one is instantiated and parented below, growing the pool.
            if (m_EmotionRoot.transform.childCount > index)
            {
                emotionObj = m_EmotionRoot.transform.GetChild(index).gameObject;
                emotionObj.SetActive(true);
            }

            if (emotionObj == null)
            {
                emotionObj = (GameObject)UnityEngine.Object.Instantiate(m_EmotionPrefab);
            }

            emotionObj.name = id.ToString();

            // UISpriteAnimation.
            UISpriteAnimation spriteAnimation = emotionObj.GetComponent<UISpriteAnimation>();
            if (spriteAnimation == null)
            {
                spriteAnimation = emotionObj.AddComponent<UISpriteAnimation>();
            }

            spriteAnimation.framesPerSecond = data.Frames;
            spriteAnimation.namePrefix      = data.Icon;
            spriteAnimation.ResetToBeginning();

            // Sprite
            UISprite emotionSprite = emotionObj.GetComponent<UISprite>();
            if (emotionSprite == null) Debug.LogError("UISprite is not Find !");
            emotionSprite.spriteName    = data.Icon + "01";

            emotionSprite.pivot         = UIWidget.Pivot.Left;
            emotionSprite.MakePixelPerfect();
            // MakePixelPerfect applies the sprite's own size, then the free aspect ratio lets the
            // fixed square size override it.
            emotionSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            emotionSprite.width         = EMOTIONSIZE;
            emotionSprite.height        = EMOTIONSIZE;

            // Drag, button and collider are disabled so emotions in the marquee do not take input.
            UIDragScrollView drag = emotionObj.GetComponent<UIDragScrollView>();
            if (drag != null)
                drag.enabled = false;

            UIButton button = emotionObj.GetComponent<UIButton>();
            if (button != null)
                button.enabled = false;

            BoxCollider box = emotionObj.GetComponent<BoxCollider>();
            if (box != null)
                box.enabled = false;

            // 父子关系.
            emotionObj.transform.parent         = m_EmotionRoot.gameObject.transform;
            // 设置位置.
            emotionObj.transform.localPosition  = new Vector3(posX + OFFSET, 0.0f, 0.0f);
            emotionObj.transform.localRotation  = Quaternion.identity;
            emotionObj.transform.localScale     = Vector3.one;

            // 循环所需的值.
            originString  = currString.Substring(emotionEnd + 1);
            currString    = currString.Substring(0, emotionStart) + SPACE_STRING + currString.Substring(emotionEnd + 1);

            index++;
        }

        return currString;
    }

    /// <summary>
    /// 计算表情的位置.
    /// </summary>
    private float GetEmotionPositionX(string text, string system)
    {
        // The huge widths stop NGUIText from wrapping, so the prefix is measured as one line.
        NGUIText.rectWidth      = 1000000;
        NGUIText.regionWidth    = 1000000;

        int  index    = text.IndexOf(system);
        // Only the first occurrence is measured. Two identical tokens still come out right,
        // because the first is replaced by spaces before the second is measured.
        Vector2 size = NGUIText.CalculatePrintedSize(text.Substring(0, index));
        return size.x;
    }

    /// <summary>
    /// 清空.
    /// </summary>
    private void Clear()
    {
        float viewWidth         = m_Panel.GetViewSize().x;
        float panelPosX         = m_Panel.transform.localPosition.x;
        // For example, a 600-wide view at x 0 gives a left edge of -300, and the label starts at
        // 300, at the right edge.
        m_LeftPosX              = panelPosX - viewWidth / 2;

        m_Label.transform.localPosition = new Vector3(viewWidth / 2 + panelPosX, 0.0f, 0.0f);

        // Hides every pooled emotion; SetEmotionSpace re-enables the ones the new text needs.
        for (int i = 0; i < m_EmotionRoot.transform.childCount; ++i)
        {
            m_EmotionRoot.transform.GetChild(i).gameObject.SetActive(false);
        }

        m_UrlDataList.Clear();
    }

    private void Start()
    {
        Clear();
    }

    public override void Update()
    {
        UpdateShoutMessage();
        UpdateShoutMoving();
    }

    private void UpdateShoutMessage()
    {
        if (LoadingWindow.IsLoading) return;
        // A player shout waits while any shout is running or a system shout is cached, so system
        // shouts go first.
        if (this.ChatManager.IsPlayerShout) return;
        if (this.ChatManager.IsSystemShout) return;

        if (this.ChatManager.SystemShoutContainCache()) return;

        ChatInfo chat = this.ChatManager.GetShoutMessage();
        if (chat == null)
            return;

        ReSetShoutMessage(chat);
        // The flag is shared through ChatManager, so other code sees a player shout as running
        // until UpdateShoutMoving clears it.
        this.ChatManager.IsPlayerShout = true;
        m_Main.SetActive(this.ChatManager.IsPlayerShout);

        // Recycled only after ReSetShoutMessage has copied the text into the label and cloned the
        // link data.
        chat.Recycle();
    }

    /// <summary>
    /// 设置移动.
    /// </summary>
    private void UpdateShoutMoving()
    {
        if (!this.ChatManager.IsPlayerShout) return;

        Vector3 currPos = m_Label.transform.localPosition;
        // For example, Speed 90 and a 0.02 s frame move the label 1.8 units left.
        currPos        += Vector3.left * Speed * Time.deltaTime;

        m_Label.transform.localPosition = currPos;

        // 如果已经出去了.
        if (currPos.x + m_Label.width < ( m_LeftPosX ))
        {
            // The shout ends once x plus the label width is left of the view's left edge; with the
            // edge at -300 and a 400-wide label, that happens when x drops below -700.
            this.ChatManager.IsPlayerShout = false;
            m_Main.SetActive(this.ChatManager.IsPlayerShout);
        }
    }

    private string UpdateShortUrlItem(string text, ChatInfo chat)
    {
        if (chat.UrlData == null)
            return text;

        int index = 0;
        for (int i = 0; i < chat.UrlData.Count; ++i)
        {
            string str = chat.UrlData[i].ShowStr;
            int found = text.IndexOf(str, index);
            // Searching from index keeps each link after the previous one, so repeated ShowStr
            // text is matched in order. A link that is not found is skipped and index stays put.
            if (found >= 0 && found >= index)
            {
                text = text.Remove(found, str.Length);
                str = ChatTool.SetURLColor(chat.UrlData[i], str);

                text = text.Insert(found, str);
                index = found + str.Length;
            }
        }
        return text;
    }

    void SetUrlData(List<GC_DispatchEventList.UrlData> url)
    {
        if (url == null) return;

        for (int i = 0; i < url.Count; i++)
        {
            m_UrlDataList.Add(ChatTool.CloneUrlData(url[i]));
        }
    }
}
