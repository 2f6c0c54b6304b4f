/*
 * Shows system-channel chat lines with clickable links and an inline emoticon sprite. Awake finds
 * the channel icon, label and emoticon root by path and takes the atlas from AttributeList, and
 * Init may override the layout sizes. SetChatInfo rebuilds each message: link data is taken from
 * ChatInfo, each link's shown text is replaced with its full URL markup and later start positions
 * are shifted, the sprite name after the full-width space is removed and recorded, and the text is
 * coloured and set. AddSprite then measures the printed text to place each sprite. A click opens a
 * link under the pointer, or otherwise tells the chat window to open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Shark;
using ixlavo.hotfix;

public class SystemChatLabel : ComponentBase
{
    /// <summary>
    /// Defaults that Init can replace. HEIGHT is the height of one text line and is used to step
    /// down rows when placing sprites.
    /// </summary>
    private int LabelPosX = 55;
    private int HEIGHT = 23;
    private int SPRITEHEIGHT = 25;
    /// <summary>
    /// Horizontal nudge added to each sprite's x.
    /// </summary>
    private int OFFSET = 2;

    private UISprite m_Channal;
    private UILabel m_Label;
    private GameObject m_SpriteRoot;
    private UIAtlas m_Atlas;
    private ChatWindow m_ChatWindow;

    /// <summary>
    /// Set in Awake to the full-width space that marks where an emoticon goes.
    /// </summary>
    private string SPACE;

    /// <summary>
    /// Filled from ChatTool.CloneUrlData, so StartPos and ShowStr can be rewritten for each
    /// message.
    /// </summary>
    private List<GC_DispatchEventList.UrlData> m_UrlData;
    /// <summary>
    /// Sprite names in the order they were found. Entry i is drawn by child i of m_SpriteRoot.
    /// </summary>
    private List<string> m_SpriteList;
    //对象池SystemChatLabel基本接口
    public override void Awake()
    {
        m_Channal = rootTransform.Find("Channel").GetComponent<UISprite>();
        m_Label = rootTransform.Find("chat").GetComponent<UILabel>();
        m_SpriteRoot = rootTransform.Find("chat/Emotion").gameObject;
        m_Atlas = rootObj.GetComponent<AttributeList>().m_lstGameObj[0].GetComponent<UIAtlas>();
        m_SpriteList = new List<string>();
        SPACE = "　";
        OFFSET = 2;
    }
    public override void Dispose()
    {
        m_Channal = null;
        m_Label = null;
        m_SpriteRoot = null;
        m_Atlas = null;
    }

    public void Init(int nLabelPosX, int nHeight, int nSpriteHeight)
    {
        LabelPosX = nLabelPosX;
        HEIGHT = nHeight;
        SPRITEHEIGHT = nSpriteHeight;
    }

    /// <summary>
    /// The link data is cleared and all sprites are hidden before the rebuild. The link rewrite
    /// runs before the sprite extraction and colouring, because the link start positions index the
    /// raw content. Any exception is logged with the content, and the label is left partly updated.
    /// </summary>
    public void SetChatInfo(ChatInfo chatInfo, ChatWindow chatWindow)
    {
        try
        {
            if (m_UrlData == null)
            {
                m_UrlData = new List<GC_DispatchEventList.UrlData>();
            }
            m_UrlData.Clear();
            SetCharWindow(chatWindow);
            InitSprite();
            m_Channal.spriteName = ChatTool.GetChannelSprite(chatInfo.Channal);
            string nFullStr = chatInfo.Contents;
            if (string.IsNullOrEmpty(nFullStr))
            {
                Debug.LogError("System Chat Label is Null !");
                // A placeholder, so that the steps below still have text to work on.
                nFullStr = "Chat Info is Null !";
            }
            nFullStr = SetSystemUrlData(nFullStr, chatInfo.UrlData);
            nFullStr = GetSprite(nFullStr);
            nFullStr = ChatTool.SetTextColor(ChatTool.GetChannalColor(chatInfo.Channal), nFullStr);
            UIManager.SetLabel(m_Label, nFullStr);
            AddSprite(nFullStr);

            // Assigned and not added, so reusing the label never stacks click handlers.
            UIEventListener.Get(m_Label.gameObject).onClick = OnClickLabel;
            Vector3 localPosition = m_Label.transform.localPosition;
            localPosition.x = LabelPosX;
            m_Label.transform.localPosition = localPosition;
        }
        catch (Exception e)
        {
            Debug.LogError(chatInfo.Contents);
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 设置ChatWindow,注意:
    /// ChatWindow中的label是一个列表控件,必须失去Drag事件才能更好的响应单击事件;
    /// 在无ChatWindow的情况下响应单击事件时(来自AgentInfoUI的Info界面)必须屏蔽拖拽事件,否则会产生响应冲突
    /// </summary>
    /// <param name="window"></param>
    private void SetCharWindow(ChatWindow window)
    {
        m_ChatWindow = window;
        if (window != null)
        {
            UIDragScrollView dragView = m_Label.GetComponent<UIDragScrollView>();
            if (dragView != null)
            {
                dragView.enabled = false;
            }
        }
    }

    /// <summary>
    /// On a link, the link's position in the label is converted to the first UIRoot's space and
    /// stored before ChatTool.OnClickLink runs. If the position is not found, ChatUrlPosition keeps
    /// its old value.
    /// </summary>
    public void OnClickLabel(GameObject go)
    {
        Vector3 worldPos = UICamera.lastWorldPosition;
        string urlstring = m_Label.GetUrlAtPosition(worldPos);
        if (!string.IsNullOrEmpty(urlstring))
        {
            Vector3 localUrlPos = Vector3.zero;
            GC_DispatchEventList.UrlData urldata = ChatTool.GetUrlDataByUrlstr(m_UrlData, urlstring);
            if (ChatTool.GetUrlPositionInLabel(m_Label, ChatTool.GetFullUrlString(urldata), out localUrlPos))
            {
                localUrlPos = UIRoot.list[0].transform.InverseTransformPoint(m_Label.cachedTransform.TransformPoint(localUrlPos));
                GameManager.gameManager.PlayerDataPool.ChatUrlPosition = localUrlPos;
            }
            ChatTool.OnClickLink(urlstring, true, false);
        }
        else
        {
            if (m_ChatWindow != null)
            {
                m_ChatWindow.OnShowChatUIBtnOnClick();
            }
        }
    }

    /// <summary>
    /// Empty text returns before any link data is copied in.
    /// </summary>
    private string SetSystemUrlData(string strText, List<GC_DispatchEventList.UrlData> urlData)
    {
        if (string.IsNullOrEmpty(strText))
        {
            return strText;
        }

        for (int i = 0; i < urlData.Count; i++)
        {
            m_UrlData.Add(ChatTool.CloneUrlData(urlData[i]));
        }

        // Collects characters from StartPos until ShowStr's characters have all been matched. A
        // character that does not match is kept but rewinds j, so it is not counted. Example:
        // ShowStr "ab" over text "a[-]b" collects "a[-]b". The loop stops at the end of the text.
        for (int i = 0; i < m_UrlData.Count; i++)
        {
            string urlDataStr = "";
            int urlDataStart = m_UrlData[i].StartPos;
            int offset = 0;
            for (int j = 0; j < m_UrlData[i].ShowStr.Length; j++)
            {
                if (urlDataStart + offset >= strText.Length)
                {
                    break;
                }
                urlDataStr += strText[urlDataStart + offset].ToString();
                if (!strText[urlDataStart + offset].Equals(m_UrlData[i].ShowStr[j]))
                {
                    j -= 1;
                }
                offset += 1;
            }
            int lengthBefore = strText.Length;

            m_UrlData[i].ShowStr = urlDataStr;
            strText = strText.Remove(m_UrlData[i].StartPos, m_UrlData[i].ShowStr.Length);
            urlDataStr = ChatTool.SetURLColor(ChatTool.GetUrlString(m_UrlData[i]), urlDataStr);
            m_UrlData[i].ShowStr = urlDataStr;
            strText = strText.Insert(m_UrlData[i].StartPos, ChatTool.GetFullUrlString(m_UrlData[i]));

            int lengthAfter = strText.Length;
            // Shifts the start of each later link by the change in length, so their StartPos still
            // index the rewritten text.
            ChatTool.ResetUrlDataStartPosition(m_UrlData, i + 1, m_UrlData[i].StartPos, lengthAfter - lengthBefore);
        }
        return strText;
    }

    /// <summary>
    /// Every pooled sprite is deactivated; CreateSprite reactivates only those it uses.
    /// </summary>
    private void InitSprite()
    {
        m_SpriteList.Clear();
        Transform spriteTransform = m_SpriteRoot.transform;
        for (int i = 0; i < spriteTransform.childCount; i++)
        {
            spriteTransform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取label中‘　’符号后的图片名并添加到SpriteList中.
    /// </summary>
    /// <param name="nFullstring"></param>
    /// <returns></returns>
    private string GetSprite(string nFullstring)
    {
        int index = nFullstring.IndexOf(SPACE);
        if (index >= 0)
        {
            int nameLength = nFullstring.Substring(index + SPACE.Length).IndexOf("]");
            if (nameLength < 0)
            {
                return nFullstring;
            }
            string spriteSpace = nFullstring.Substring(index + SPACE.Length, nameLength);
            m_SpriteList.Add(spriteSpace);
            nFullstring = nFullstring.Remove(index + SPACE.Length, spriteSpace.Length + 1);
        }
        return nFullstring;
    }

    private void AddSprite(string nFullstring)
    {
        if (m_SpriteList.Count <= 0)
        {
            return;
        }
        Vector2 position = Vector2.zero;
        // Measured on the text with symbols stripped, using the label's font settings. After each
        // sprite, the text is cut past that space so the next search finds the next marker.
        string plainText = NGUIText.StripSymbols(nFullstring);
        ChatTool.SetUpNGUIText(m_Label);
        for (int i = 0; i < m_SpriteList.Count; i++)
        {
            position = GetSpritePosition(plainText);
            CreateSprite(position, i);
            plainText = plainText.Substring(plainText.IndexOf(SPACE) + 1);
        }
    }
    /// <summary>
    /// Grows the current line one character at a time up to the space, and treats a printed height
    /// above HEIGHT as a wrap: y moves down and the line restarts. At the space, x is the width of
    /// the line before it, or 0 if the space itself would wrap. One more HEIGHT is added because
    /// the sprite is bottom-anchored. Example with no wrap and HEIGHT 23: y=23. Without a space the
    /// result is (0,0).
    /// </summary>
    private Vector2 GetSpritePosition(string nText)
    {
        Vector2 localPos = Vector2.zero;
        int spaceIndex = nText.IndexOf(SPACE);

        int lineStart = 0;
        for (int i = 0; i <= spaceIndex; i++)
        {
            string lineText = nText.Substring(lineStart, i + 1 - lineStart);
            string lineWithSpace = lineText + SPACE;
            float lineHeight = NGUIText.CalculatePrintedSize(lineText).y;
            if (i == spaceIndex)
            {
                if (lineHeight > HEIGHT)
                {
                    localPos.y += HEIGHT;
                    lineStart = i;
                    localPos.x = NGUIText.CalculatePrintedSize(nText.Substring(lineStart, i - lineStart)).x;
                }
                else if (NGUIText.CalculatePrintedSize(lineWithSpace).y > HEIGHT)
                {
                    localPos.y += HEIGHT;
                    localPos.x = 0;
                }
                else
                {
                    localPos.x = NGUIText.CalculatePrintedSize(nText.Substring(lineStart, i - lineStart)).x;
                }
                localPos.y += HEIGHT;
            }
            else if (lineHeight > HEIGHT)
            {
                localPos.y += HEIGHT;
                lineStart = i + 1;
            }
        }
        return localPos;
    }

    private void CreateSprite(Vector2 nPosition, int nIndex)
    {
        Transform spriteTra = null;
        UISprite sprite = null;
        // Reuses child nIndex when it has a UISprite; otherwise a new sprite is added at depth 23.
        if (m_SpriteRoot.transform.childCount > nIndex)
        {
            spriteTra = m_SpriteRoot.transform.GetChild(nIndex);
        }
        if (spriteTra != null && spriteTra.GetComponent<UISprite>() != null)
        {
            sprite = spriteTra.GetComponent<UISprite>();
            sprite.atlas = m_Atlas;
            sprite.spriteName = m_SpriteList[nIndex];
        }
        if (sprite == null)
        {
            sprite = NGUITools.AddSprite(m_SpriteRoot, m_Atlas, m_SpriteList[nIndex], 23);
        }
        if (sprite != null)
        {
            sprite.pivot = UIWidget.Pivot.BottomLeft;
            sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            sprite.height = SPRITEHEIGHT;
            // y is negated so that positive row offsets move the sprite down the label.
            sprite.transform.localPosition = new Vector3(nPosition.x + OFFSET, -nPosition.y, 0);
            sprite.transform.localRotation = Quaternion.identity;
            sprite.transform.localScale = Vector3.one;
            sprite.gameObject.SetActive(true);
        }
    }
}
