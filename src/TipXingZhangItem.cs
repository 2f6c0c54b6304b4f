/*
 * Shows a popup tip for one XingZhang item. Init reads the selected unit and the clicked control
 * from the shared PlayerDataPool, resolves the table data, and fills the icon, name and
 * description. It then builds the optional source list and finally sizes and places the panel
 * through UpdateSize. Awake must run first so InitInspector has bound the widgets. Each frame,
 * Update checks touches and closes the tip when a fresh touch misses both the background and the
 * clicked control. Closing also clears that control's highlight.
 */
using System.Collections.Generic;

using Shark;

using UnityEngine;

/// <summary>
/// 新版飞升功能Tip展示
/// </summary>
public class TipXingZhangItem : ComponentBase
{
    #region 私有变量

    /// <summary>
    /// Prefab cloned once per source entry under _PathGrid by InitGetPathList.
    /// </summary>
    GameObject _GetPathItemObj;

    /// <summary>
    /// Container for the whole source section; Init hides it when sources are off, and UpdateSize
    /// moves it below the description block.
    /// </summary>
    GameObject _PopGetPathObj;

    GameObject m_GetPathBg;

    UIScrollView _PathScrollView;

    UIScrollView m_ItemScrollView;

    UIGrid _PathGrid;

    BoxCollider m_CenterBox;

    UIWidget m_AnchorWidget;

    /// <summary>
    /// Icon control inside the tip itself, separate from m_ItemCtrl, which is the clicked slot in
    /// the list.
    /// </summary>
    XingZhangItemCtrl m_XingZhangCtrl;

    UILabel m_ItemName;
    UILabel m_ItemDesc;
    UILabel m_NoPathLabel;

    UISprite m_BgIcon;
    UISprite m_QualityBg;

    /// <summary>
    /// InitAttr sets this to true, and every Init call overwrites it; UpdateSize reads it to decide
    /// whether the source section adds height.
    /// </summary>
    private bool m_bIsShowGetPath = false;

    private XingZhangItemCtrl m_ItemCtrl;
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit m_SelectItem;

    private Tab_XingZhangItemBase m_XingZhangData;

    /// <summary>
    /// Root of the clicked slot. Touches landing on it do not count as outside touches in
    /// CheckToClose.
    /// </summary>
    private GameObject m_ButtonGo;
    #endregion

    void InitAttr()
    {
        m_bIsShowGetPath = true;
    }

    void InitInspector()
    {
        // Bindings are positional in the inspector-set attribute lists, so reordering entries on
        // the prefab silently rebinds the wrong widgets.
        AttributeList attrList = GetAttrList();
        List<GameObject> objList = attrList.m_lstGameObj;
        List<UISprite> sptList = attrList.m_lstSprite;
        List<UILabel> lblList = attrList.m_lstLabel;
        List<UIButton> btnList = attrList.m_lstUIButton;

        _GetPathItemObj = objList[0];
        _PopGetPathObj = objList[1];
        m_GetPathBg = objList[2];
        _PathScrollView = objList[3].GetComponent<UIScrollView>();
        m_ItemScrollView = objList[4].GetComponent<UIScrollView>();
        _PathGrid = objList[5].GetComponent<UIGrid>();
        m_CenterBox = objList[6].GetComponent<BoxCollider>();
        m_AnchorWidget = objList[7].GetComponent<UIWidget>();
        m_XingZhangCtrl = CheckAndAddComp<XingZhangItemCtrl>(objList[8]);
        m_ItemName = lblList[0];
        m_ItemDesc = lblList[1];
        m_NoPathLabel = lblList[2];
        m_BgIcon = sptList[0];
        m_QualityBg = sptList[1];
    }

    /// <summary>
    /// 缩放效果
    /// </summary>
    /// <param name="bIsRight"></param>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            // A TopLeft pivot makes the rectangle extend rightwards from its origin, so children
            // move by half the width to sit at its middle; the left case mirrors this. For a
            // 400-wide widget, children go to x=200 or x=-200.
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2f, 0, 0);
                }
            }
            else
            {

                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2f, 0, 0);
                }
            }

            // The existing TweenScale is reused so repeated Init calls do not stack components. It
            // plays once, from zero to full scale in 0.25 s, and ignores time scale.
            TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.zero;
            tweenScale.to = new Vector3(1, 1, 1);
            tweenScale.style = UITweener.Style.Once;
            tweenScale.duration = 0.25f;
            tweenScale.delay = 0f;
            tweenScale.ignoreTimeScale = true;
            tweenScale.animationCurve = new AnimationCurve(
                new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1, 1f, 0.09053117f, 0.09053117f)
                );
        }
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// 点击空白地方关闭
    /// </summary>
    public void CheckToClose()
    {
        // Only touch input is examined, so mouse clicks never close the tip here.
        if (Input.touchCount > 0)
        {
            bool flag = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                // Any moved, ended or stationary touch cancels closing for this frame. Only
                // touches in the Began or Canceled phase reach the raycast.
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended)
                {
                    flag = false;
                    break;
                }
                if (touch.phase == TouchPhase.Stationary)
                {
                    flag = false;
                    break;
                }
                // RaycastAll collects every collider under the touch through the UI camera. A hit
                // on the background sprite or on the clicked slot keeps the tip open.
                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                for (int index = 0; index < hits.Length; ++index)
                {
                    if (hits[index].collider.gameObject == m_BgIcon.gameObject)
                    {
                        flag = false;
                        break;
                    }
                    else if (m_ButtonGo != null && hits[index].collider.gameObject == m_ButtonGo)
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag == false)
                {
                    break;
                }
            }
            // Reached true only if every touch was new and none of them hit the background or the
            // slot.
            if (flag)
            {
                ClosePopItemUI();
            }
        }
    }
    #region 外部接口

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Vector3 pos, bool bIsRight, bool bIsShowGetPath)
    {
        // Order matters here. Data is resolved before the widgets are filled, and UpdateSize runs
        // last so it measures the item scroll view after the text is set.
        ScaleEffect(bIsRight);
        m_bIsShowGetPath = bIsShowGetPath;
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipXingZhangItem;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl;
        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        // Without a selected unit, table data comes from the clicked control's own ItemData;
        // otherwise the unit's Id is looked up in the table.
        if (m_SelectItem == null)
        {
            m_XingZhangData = m_ItemCtrl.ItemData;
        }
        else 
        {
            m_XingZhangData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(m_SelectItem.Id);
        }

        // Missing table data leaves every widget unchanged and skips positioning.
        if (m_XingZhangData == null)
        {
            return;
        }
        if (m_QualityBg != null)
        {
            m_QualityBg.spriteName = PopTip.GetQualityBg(m_XingZhangData.Quality);
        }
        m_XingZhangCtrl.ChangeItem(m_SelectItem);
        m_ItemName.text = m_XingZhangData.Name;
        // One colour tag is swapped for another, and both "#r" and literal backslash-n sequences
        // become real newlines.
        m_ItemDesc.text = m_XingZhangData.ItemDesc.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace(@"\n", "\n");

        // The section is enabled before being filled; when sources are not wanted, the else branch
        // switches it back off.
        _PopGetPathObj.SetActive(true);
        if (bIsShowGetPath)
        {
            InitGetPathList();
        }
        else
        {
            _PopGetPathObj.SetActive(false);
        }

        UpdateSize(pos, bIsRight);
    }
    #endregion

    private void InitGetPathList()
    {
        Tab_GetPathInfo pathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_XingZhangData.GetPathID);
        if (pathInfo == null)
        {
            return;
        }

        // A NoPathID of -1 means the entry has a source list. Any other value is a dictionary key
        // whose text replaces the list.
        if (pathInfo.NoPathID == -1)
        {
            m_NoPathLabel.gameObject.SetActive(false);
            m_GetPathBg.SetActive(true);
            List<int> getPathList = GetPathIdList(pathInfo.GetPathInfoIDList);
            // Old rows are destroyed only when at least one id remains, so an empty list leaves
            // the previous rows in the grid.
            if (getPathList.Count > 0)
            {
                NGUITools.DestroyChildren(_PathGrid.transform);
                for (int i = 0; i < getPathList.Count; ++i)
                {
                    Tab_GetPathBase pathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(getPathList[i]);
                    // A missing source row stops the loop at that point, so rows created so far
                    // stay and the grid is not repositioned.
                    if (pathBase == null)
                    {
                        return;
                    }

                    GameObject itemObj = NGUITools.AddChild(_PathGrid.gameObject, _GetPathItemObj);
                    GetPathItem item = CheckAndAddComp<GetPathItem>(itemObj);
                    item.InitItem(pathBase, -1, i);
                }
                // The grid is repositioned first so the scroll view resets against the final row
                // layout.
                _PathGrid.Reposition();
                _PathScrollView.ResetPosition();
            }
        }
        else
        {
            m_NoPathLabel.gameObject.SetActive(true);
            m_GetPathBg.SetActive(false);
            // The id is wrapped as "#{id}" to form the client dictionary key.
            m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + pathInfo.NoPathID + "}");
        }
    }

    /// <summary>
    /// Drops -1 placeholders and keeps the order; for example, [3, -1, 7, -1] gives [3, 7].
    /// </summary>
    private List<int> GetPathIdList(List<int> vDataList)
    {
        List<int> idList = new List<int>();
        for (int i = 0; i < vDataList.Count; ++i)
        {
            if (vDataList[i] != -1)
            {
                idList.Add(vDataList[i]);
            }
        }
        return idList;
    }

    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        // Height starts at a fixed 172 for the header and grows with the description area. The
        // width is the background sprite's current width.
        int iConWidth = m_BgIcon.width;
        int iConHeight = 172;
        // Content taller than 241 is capped to a 250-high, draggable area covered by the collider.
        // Shorter content uses its own height with dragging off, and the collider shifts up by
        // half the spare space. For example, a height of 150 gives extHeight 100, a centre y of 50
        // and a total of 322.
        if (m_ItemScrollView.bounds.size.y > 241)
        {
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_ItemScrollView.bounds.size.x, 250, m_ItemScrollView.bounds.size.z);
            m_ItemScrollView.disableDragIfFits = false;
            iConHeight += 250;
        }
        else
        {
            int extHeight = 250 - (int)m_ItemScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, extHeight / 2, 0);
            m_CenterBox.size = m_ItemScrollView.bounds.size;
            m_ItemScrollView.disableDragIfFits = true;
            iConHeight += (int)m_ItemScrollView.bounds.size.y;
        }

        // The source section sits just under the description, overlapping it by 10. It adds 90 for
        // the no-source label or 170 for the list.
        if (m_bIsShowGetPath)
        {
            _PopGetPathObj.transform.localPosition = new Vector3(0, -iConHeight + 10, 0);
            if (m_NoPathLabel.gameObject.activeSelf)
            {
                iConHeight += 90;
            }
            else
            {
                iConHeight += 170;
            }
        }
        // x moves half the background width towards the side the tip opens on.
        if (bIsRight)
        {
            pos.x += (iConWidth / 2);
        }
        else
        {
            pos.x -= (iConWidth / 2);
        }

        m_BgIcon.height = iConHeight;

        UIRoot uIRoot = UIRoot.list[0];
        if (uIRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        // Extents come from the root's manual size, with the origin at the centre. If the bottom
        // edge would pass below -halfheight, the tip is pushed up. For example, manualHeight 720,
        // height 422 and pos.y -200 give 160 < 422, so pos.y becomes 62.
        float halfheight = uIRoot.manualHeight / 2;
        if ((pos.y + halfheight) < m_BgIcon.height)
        {
            pos.y = m_BgIcon.height - halfheight;
        }
        float halfwidth = uIRoot.manualWidth / 2;
        // Only tips that open to the right are clamped horizontally.
        if (bIsRight && (pos.x + iConWidth / 2) > halfwidth)
        {
            pos.x = halfwidth - (iConWidth / 2);
        }
        // rootObj is moved, so the whole tip follows this position.
        rootObj.transform.localPosition = pos;
    }

    private void ClosePopItemUI()
    {
        // The slot highlight is cleared and the reference dropped before UIManager closes the tip
        // window.
        if (m_ItemCtrl != null)
        {
            m_ItemCtrl.SetSelect(false);
        }
        m_ItemCtrl = null;
        UIManager.CloseUI(461);
    }
}
