/*
 * Fills and runs a popup tip for a shen shou equip. Awake binds widgets from the root's
 * AttributeList. Init reads the selected item and the item control from the player data pool,
 * resolves the equip table row, and fills quality, icon, name and description. It optionally
 * builds the acquisition-path list and ends with UpdateSize, which derives the tip height from the
 * description scroll view's bounds and the path section, then clamps the position to the UI root.
 * Update calls CheckToClose, which closes the tip on a touch that begins away from the background
 * and the item control's root; closing clears that control's selection.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using static Shark.GC_DispatchEventList;
using Shark;

public class TipShenShouItem : ComponentBase
{
    private GameObject _PopGetPathObj;
    private GameObject _GetPathItemObj;
    private GameObject m_GetPathBg;
    private UIWidget m_AnchorWidget;
    private UIScrollView _PathScrollView;
    private UIScrollView m_ItemScrollView;
    private UIGrid _PathGrid;
    private BoxCollider m_CenterBox;

    private ShenShouItemCtrl m_ShenShouCtrl;
    private UILabel m_ItemName;
    private UILabel m_ItemDesc;
    private UILabel m_NoPathLabel;
    private UISprite m_BgIcon;
    private UISprite m_QualityBg;

    /// <summary>
    /// Item control held in the player data pool; its root object keeps the tip open when touched,
    /// and ClosePopItemUI deselects it.
    /// </summary>
    private ShenShouItemCtrl m_ItemCtrl;
    private GC_SearchFriend_Ret.SMDShenShouItem m_SelectItem;
    private GameObject m_ButtonGo;

    /// <summary>
    /// Set by Init; UpdateSize reads it to decide whether the path section adds height.
    /// </summary>
    private bool m_bIsShowGetPath;
    private int m_nUnitId;
    private Tab_ShenShouEquipBase m_ShenShouEquipData;

    private void InitAttr()
    {
        m_bIsShowGetPath = true;
        m_nUnitId = -1;
    }
    private void InitInspector()
    {
        AttributeList vAttrList = GetAttrList();
        List<GameObject> vObjList = vAttrList.m_lstGameObj;
        List<UILabel> vLabelList = vAttrList.m_lstLabel;
        List<UISprite> vSpriteList = vAttrList.m_lstSprite;

        _PopGetPathObj = vObjList[0];
        _GetPathItemObj = vObjList[1];
        m_GetPathBg = vObjList[2];
        m_AnchorWidget = vObjList[3].GetComponent<UIWidget>();
        _PathScrollView = vObjList[4].GetComponent<UIScrollView>();
        m_ItemScrollView = vObjList[5].GetComponent<UIScrollView>();
        _PathGrid = vObjList[6].GetComponent<UIGrid>();
        m_CenterBox = vObjList[7].GetComponent<BoxCollider>();

        m_ShenShouCtrl = CheckAndAddComp<ShenShouItemCtrl>(vObjList[8]);

        m_ItemName = vLabelList[0];
        m_ItemDesc = vLabelList[1];
        m_NoPathLabel = vLabelList[2];

        m_BgIcon = vSpriteList[0];
        m_QualityBg = vSpriteList[1];
    }
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0);
                }
            }

            TweenScale tween = m_AnchorWidget.gameObject.GetComponent<TweenScale>();

            if (tween == null)
            {
                tween = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tween.from = Vector3.zero;
            tween.to = new Vector3(1, 1, 1);
            tween.style = UITweener.Style.Once;
            tween.duration = 0.25f;
            tween.delay = 0;
            tween.ignoreTimeScale = true;
            tween.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f),
                                                                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                                                                new Keyframe(1, 1, 0.09053117f, 0.09053117f));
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
    /// Must run after Awake. bIsShowGetPath false hides the path section and skips the path list.
    /// </summary>
    public void Init(Vector3 pos, bool bIsRight, bool bIsShowGetPath)
    {
        ScaleEffect(bIsRight);
        m_bIsShowGetPath = bIsShowGetPath;
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem;

		m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ShenShouEquipItemCtrl;
		if (m_ItemCtrl != null)
		{
			m_ButtonGo = m_ItemCtrl.rootObj;
		}
		else
		{
			m_ButtonGo = null;
		}

        // With no selected item, the table row comes from the pool's item control instead. A
        // missing row returns before any text is filled or UpdateSize runs.
        if (m_SelectItem == null)
        {
            m_ShenShouEquipData = m_ItemCtrl.EquipData;
        }
        else
        {
            m_ShenShouEquipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(m_SelectItem.Id);
        }

        if (m_ShenShouEquipData == null)
        {
            return;
        }

        if (m_QualityBg != null)
        {
            m_QualityBg.spriteName = PopTip.GetQualityBg(m_ShenShouEquipData.Quality);
        }

        m_ShenShouCtrl.SetItem(m_ShenShouEquipData.ID);

        m_ItemName.text = m_ShenShouEquipData.Name;
        // Description text swaps one NGUI color tag for another and turns both the "#r" marker and
        // the literal two-character \n into real line breaks.
        m_ItemDesc.text = m_ShenShouEquipData.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n");

        // Activated before the branch, so the object ends up shown only when the path list is
        // requested.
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

    /// <summary>
    /// Same flow as the rune tip's path list, keyed by the equip row's GetPathID; a missing row
    /// returns with the no-path label and background untouched.
    /// </summary>
    private void InitGetPathList()
    {
        Tab_GetPathInfo vPathTab = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_ShenShouEquipData.GetPathID);
        if (vPathTab == null)
        {
            return;
        }

        if (vPathTab.NoPathID == -1)
        {
            m_NoPathLabel.gameObject.SetActive(false);
            m_GetPathBg.SetActive(true);
            List<int> idList = GetPathIdList(vPathTab.GetPathInfoIDList);
            if (idList.Count > 0)
            {
                NGUITools.DestroyChildren(_PathGrid.transform);
                for (int i = 0; i < idList.Count; i++)
                {
                    Tab_GetPathBase vGetPathTab = DataInstance<Tab_GetPathBase>.Instance.GetDataById(idList[i]);
                    if (vGetPathTab == null)
                    {
                        return;
                    }
                    GameObject vItem = NGUITools.AddChild(_PathGrid.gameObject, _GetPathItemObj);
                    // Entries get -1 as the item id, where the rune tip passes its item id.
                    CheckAndAddComp<GetPathItem>(vItem).InitItem(vGetPathTab, -1, i);
                }

                _PathGrid.Reposition();
                _PathScrollView.ResetPosition();
            }
        }
        else
        {
            m_NoPathLabel.gameObject.SetActive(true);
            m_GetPathBg.SetActive(false);
            m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + vPathTab.NoPathID + "}");
        }
    }
    /// <summary>
    /// Drops every -1 placeholder and keeps order: {3, -1, -1, 8} gives {3, 8}.
    /// </summary>
    private List<int> GetPathIdList(List<int> vDataList)
    {
        List<int> vReturnList = new List<int>();
        for (int i = 0; i < vDataList.Count; i++)
        {
            if (vDataList[i] != -1)
            {
                vReturnList.Add(vDataList[i]);
            }
        }
        return vReturnList;
    }

    /// <summary>
    /// Height starts at 172 and adds the description area, then the path section when shown. The
    /// path section is placed just below the height reached so far.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int width = m_BgIcon.width;
        int height = 172;

        // Content taller than 241 caps the area at 250. The box is centred and sized 250 tall, and
        // dragging stays enabled even if the content fits, giving 172 + 250 = 422 before the path
        // section.
        if (m_ItemScrollView.bounds.size.y > (250 - 9))
        {
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_ItemScrollView.bounds.size.x, 250, m_ItemScrollView.bounds.size.z);

            m_ItemScrollView.disableDragIfFits = false;
            height += 250;
        }
        else
        {
            // Shorter content: for a content height of 100 the offset is 150 and the box centre is
            // raised by 75. The box matches the content bounds, dragging is off when it fits, and
            // the height becomes 272.
            int offset = 250 - (int)m_ItemScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, offset / 2, 0);
            m_CenterBox.size = m_ItemScrollView.bounds.size;

            m_ItemScrollView.disableDragIfFits = true;

            height += (int)m_ItemScrollView.bounds.size.y;
        }

        if (m_bIsShowGetPath)
        {
            // Placed 10 units above the current bottom edge, e.g. y = -412 at height 422. The path
            // section then adds 90 with the no-path label or 170 with the list.
            _PopGetPathObj.transform.localPosition = new Vector3(0, -height + 10);
            if (m_NoPathLabel.gameObject.activeSelf)
            {
                height += 90;
            }
            else
            {
                height += 170;
            }
        }

        if (bIsRight)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }

        m_BgIcon.height = height;
        UIRoot vRoot = UIRoot.list[0];
        if (vRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // Vertical clamp as in the rune tip: pos.y is raised until pos.y + manualHeight / 2 is at
        // least the tip height.
        float heightOffset = vRoot.manualHeight / 2;
        if ((pos.y + heightOffset) < m_BgIcon.height)
        {
            pos.y = m_BgIcon.height - heightOffset;
        }

        // Only the right-opening tip is clamped horizontally. With manualWidth 1280 and width 400,
        // a shifted pos.x of 500 gives 700 > 640, so pos.x becomes 440 and the right edge sits at
        // the root's half width.
        float widthOffset = vRoot.manualWidth / 2;
        if (bIsRight && (pos.x + width / 2) > widthOffset)
        {
            pos.x = widthOffset - width / 2;
        }

        rootObj.transform.localPosition = pos;
    }
    /// <summary>
    /// Same rule as the rune tip: a touch in the Moved, Ended or Stationary phase keeps the tip
    /// open. A raycast touch closes it only if none of its hits is the background or the item
    /// control's root.
    /// </summary>
    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            bool bIsClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch vCurTouch = Input.GetTouch(i);
                if (vCurTouch.phase == TouchPhase.Moved || vCurTouch.phase == TouchPhase.Ended || vCurTouch.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }
                RaycastHit[] rayArr = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(vCurTouch.position));
                foreach (RaycastHit vHit in rayArr)
                {
                    if (vHit.collider.gameObject == m_BgIcon.gameObject)
                    {
                        bIsClose = false;
                        break;
                    }
					if( m_ButtonGo != null && vHit.collider.gameObject == m_ButtonGo)
					{
						bIsClose = false;
						break;
					}
                }
                if (!bIsClose)
                {
                    break;
                }
            }
            if (bIsClose)
            {
                ClosePopItemUI();
            }
        }
    }

    /// <summary>
    /// Deselects the pool's item control and drops the reference before closing, so a later call
    /// skips the deselect.
    /// </summary>
    public void ClosePopItemUI()
    {
		if (m_ItemCtrl != null)
		{
			m_ItemCtrl.SetSelect(false);
		}
		
		m_ItemCtrl = null;

        UIManager.CloseUI(UIInfo.ShenShouItemTip);
    }
}
