/*
 * A scrollable drop-down list popup that fills an NGUI grid with one row per string, adding or
 * destroying grid children to match the list length. ShowUI stores the row-click and close
 * callbacks, writes each row's text, repositions the grid and resets the scroll. A row click
 * passes the row object, named after its index, to the caller's callback and then closes the list.
 * CloseUI either hides the root at once or plays the shared close animation, depending on how the
 * list was shown, and then calls the close callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopScrollableDropList : ComponentBase
{
    public UISprite m_bgSprite;
    public UIScrollView m_scrollView;
    public UIGrid m_grid;
    public GameObject m_prfbGridItem;

    private List<string> m_listItem;

    public delegate void OnCloseUICallBack();

    private OnCloseUICallBack m_onCloseCallBack = null;
    private UIEventListener.VoidDelegate m_onItemClick = null;

    /// <summary>
    /// Set on each ShowUI call. It decides whether ShowUI activates the root itself and whether
    /// CloseUI skips the animation.
    /// </summary>
    bool m_bIsDirectShow;

    public override void Awake()
    {
        SetAttributes();
    }

    void SetAttributes()
    {
        AttributeList attr = GetAttrList();
        m_bgSprite = attr.m_lstGameObj[0].GetComponent<UISprite>();
        m_scrollView = attr.m_lstGameObj[1].GetComponent<UIScrollView>();
        m_grid = attr.m_lstGameObj[2].GetComponent<UIGrid>();
        m_prfbGridItem = attr.m_lstGameObj[3];
        attr.m_lstGameObj[4].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUI));
    }

    public void ShowUI(List<string> DropListItems, UIEventListener.VoidDelegate onItemClick
        , OnCloseUICallBack onClose, bool isDirectShow = true)
    {
        m_onCloseCallBack = onClose;
        m_onItemClick = onItemClick;
        m_bIsDirectShow = isDirectShow;

        if (isDirectShow)
        {
            this.rootObj.SetActive(true);
        }
        m_listItem = DropListItems;

        // A positive difference means rows are cloned from the prefab; a negative one means extra
        // rows are destroyed. For example, 5 strings and 3 rows add 2 rows, while 2 strings and 3
        // rows destroy the third.
        int count = m_listItem.Count - m_grid.transform.childCount;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                UIEventListener.Get(NGUITools.AddChild(m_grid.gameObject, m_prfbGridItem, true))
                            .onClick = onItemClick;
            }
        }
        else if (count < 0)
        {
            for (int i = m_listItem.Count; i < m_grid.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(m_grid.transform.GetChild(i).gameObject);
            }
        }

        //	set items' content
        for (int i = 0; i < m_listItem.Count; i++)
        {
            GameObject child = m_grid.GetChild(i).gameObject;
            child.SetActive(true);
            // The row's name becomes its index as text, so the click callback can find the chosen
            // string from go.name.
            child.name = i.ToString();
            child.transform.Find("Label").GetComponent<UILabel>().text = m_listItem[i];
            // Every row gets OnListItemClick, which forwards to the stored callback and closes the
            // list.
            UIEventListener.Get(child).onClick = OnListItemClick;
        }

        // The grid is laid out again and the scroll reset after the row count changes.
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();
    }

    public void OnListItemClick(GameObject go)
    {
        // Without a click callback, a row click does nothing, and the list does not close either.
        if (null != m_onItemClick)
        {
            m_onItemClick(go);
            CloseUI();
        }
    }

    void OnCloseFinished()
    {
        this.rootObj.SetActive(false);
    }

    public void CloseUI()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_bIsDirectShow)
        {
            this.rootObj.SetActive(false);
        }
        else
        {
            // On the animated path, OnCloseFinished hides the root once the animation ends.
            UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
        }

        // The close callback runs right away, even while an animated close is still playing.
        if (m_onCloseCallBack != null)
        {
            m_onCloseCallBack();
        }
    }

    public bool IsOnShow()
    {
        return rootObj.activeSelf;
    }

    public override void Dispose()
    {
        m_bgSprite = null;
        m_scrollView = null;
        m_grid = null;
        m_prfbGridItem = null;
    }
}
