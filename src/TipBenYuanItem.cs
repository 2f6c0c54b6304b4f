/*
 * Shows a popup tip for a BenYuan item. Awake binds the widgets from the AttributeList by fixed
 * index. Init then reads the selected unit and its controller from GameManager's PlayerDataPool,
 * fills the name, description and quality background, and optionally builds the get-path rows. It
 * ends with UpdateSize, which sizes the background and keeps the tip inside the UI root.
 * m_bIsShowGetPath, set by Init, is read again in UpdateSize. Each frame Update closes the tip
 * when a new touch lands outside both the tip background and the control that opened it.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipBenYuanItem : ComponentBase
{
    public GameObject _GetPathItemObj;
    public GameObject _PopGetPathObj;
    public GameObject m_GetPathBg;
    public UIScrollView _PathScrollView;
    public UIScrollView m_ItemScrollView;
    public UIGrid _PathGrid;
    public BoxCollider m_CenterBox;
    public UIWidget m_AnchorWidget;
    public BenYuanItemCtrl m_BenYuanCtrl;
    public UILabel m_ItemName;
    public UILabel m_ItemDesc;
    public UILabel m_NoPathLabel;
    public UISprite m_BgIcon;
    public UISprite m_QualityBg;
    /// <summary>
    /// Starts true in InitAttr. Init overwrites it, and UpdateSize reads it to decide whether the
    /// get-path panel adds to the tip height.
    /// </summary>
    private bool m_bIsShowGetPath;
    private BenYuanItemCtrl m_ItemCtrl;
    /// <summary>
    /// May be null. Init then takes the table row from m_ItemCtrl.ItemData instead of looking it up
    /// by this unit's Id.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_SelectItem;
    private Tab_BenYuanItemBase m_BenYuanData;
    /// <summary>
    /// Root object of the opening controller. CheckToClose treats touches on it as inside the tip,
    /// so tapping the opener again does not close the tip.
    /// </summary>
    private GameObject m_ButtonGo;

    private void InitAttr()
    {
        this.m_bIsShowGetPath = true;
    }

    /// <summary>
    /// The indices must match the order of objects in the prefab's AttributeList. Entries 9 and 10
    /// are prefabs handed to the BenYuanItemCtrl rather than kept here.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = this.GetAttrList();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UILabel> lstLabel = attrList.m_lstLabel;
        List<UIButton> lstUIButton = attrList.m_lstUIButton;
        this._GetPathItemObj = lstGameObj[0];
        this._PopGetPathObj = lstGameObj[1];
        this.m_GetPathBg = lstGameObj[2];
        this._PathScrollView = lstGameObj[3].GetComponent<UIScrollView>();
        this.m_ItemScrollView = lstGameObj[4].GetComponent<UIScrollView>();
        this._PathGrid = lstGameObj[5].GetComponent<UIGrid>();
        this.m_CenterBox = lstGameObj[6].GetComponent<BoxCollider>();
        this.m_AnchorWidget = lstGameObj[7].GetComponent<UIWidget>();
        this.m_BenYuanCtrl = this.CheckAndAddComp<BenYuanItemCtrl>(lstGameObj[8], true, null);
        this.m_BenYuanCtrl.SetAtlasPrefab(lstGameObj[9]);
        this.m_BenYuanCtrl.SetQualityEffectPrefab(lstGameObj[10]);
        this.m_ItemName = lstLabel[0];
        this.m_ItemDesc = lstLabel[1];
        this.m_NoPathLabel = lstLabel[2];
        this.m_BgIcon = lstSprite[0];
        this.m_QualityBg = lstSprite[1];
    }

    /// <summary>
    /// Pivots the anchor widget toward the side the tip opens on and shifts every child by half its
    /// width so content grows from that edge. For example, a width of 400 puts children at x=200
    /// when opening right and x=-200 when opening left.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (this.m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                this.m_AnchorWidget.pivot = UIWidget.Pivot.Left;
                for (int i = 0; i < this.m_AnchorWidget.transform.childCount; i++)
                {
                    this.m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3((float)(this.m_AnchorWidget.width / 2), 0f, 0f);
                }
            }
            else
            {
                this.m_AnchorWidget.pivot = UIWidget.Pivot.Right;
                for (int j = 0; j < this.m_AnchorWidget.transform.childCount; j++)
                {
                    this.m_AnchorWidget.transform.GetChild(j).localPosition = new Vector3((float)(-this.m_AnchorWidget.width / 2), 0f, 0f);
                }
            }
            // Reuses an existing TweenScale so repeated opens don't stack tweeners.
            // ignoreTimeScale lets the 0.25 s pop-in play even when Time.timeScale is zero.
            TweenScale tweenScale = this.m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = this.m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.zero;
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.style = UITweener.Style.Once;
            tweenScale.duration = 0.25f;
            tweenScale.delay = 0f;
            tweenScale.ignoreTimeScale = true;
            tweenScale.animationCurve = new AnimationCurve(new Keyframe[]
            {
                new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1f, 1f, 0.09053117f, 0.09053117f)
            });
        }
    }

    public override void Awake()
    {
        // InitAttr must run before InitInspector so the default flag is in place before any later
        // Init call overwrites it.
        this.InitAttr();
        this.InitInspector();
    }

    public override void Update()
    {
        this.CheckToClose();
    }

    /// <summary>
    /// Plays the scale effect first, then fills content. UpdateSize runs last because it measures
    /// the description scroll view and reads the label state left by InitGetPathList.
    /// </summary>
    public void Init(Vector3 pos, bool bIsRight, bool bIsShowGetPath)
    {
        this.ScaleEffect(bIsRight);
        this.m_bIsShowGetPath = bIsShowGetPath;
        this.m_SelectItem = GameManager.gameManager.PlayerDataPool.TipBenYuanItem;
        this.m_ItemCtrl = GameManager.gameManager.PlayerDataPool.BenYuanItemCtrl;
        if (this.m_ItemCtrl != null)
        {
            this.m_ButtonGo = this.m_ItemCtrl.rootObj;
        }
        else
        {
            this.m_ButtonGo = null;
        }
        // With no selected unit, the controller supplies the data.
        if (this.m_SelectItem == null)
        {
            this.m_BenYuanData = this.m_ItemCtrl.ItemData;
        }
        else
        {
            this.m_BenYuanData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(this.m_SelectItem.Id);
        }
        // Returning here skips the labels and UpdateSize, so the tip keeps its previous content
        // and position.
        if (this.m_BenYuanData == null)
        {
            return;
        }
        if (this.m_QualityBg != null)
        {
            this.m_QualityBg.spriteName = PopTip.GetQualityBg(this.m_BenYuanData.Quality);
        }
        this.m_BenYuanCtrl.ChangeItem(this.m_SelectItem);
        this.m_ItemName.text = this.m_BenYuanData.Name;
        // Swaps one NGUI colour tag for another, and turns both "#r" and a literal backslash-n
        // sequence into real line breaks.
        this.m_ItemDesc.text = this.m_BenYuanData.ItemDesc.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n");
        // Shown before the path list is built so its children are active, then hidden again when
        // paths aren't wanted.
        this._PopGetPathObj.SetActive(true);
        if (bIsShowGetPath)
        {
            this.InitGetPathList();
        }
        else
        {
            this._PopGetPathObj.SetActive(false);
        }
        this.UpdateSize(pos, bIsRight);
    }

    /// <summary>
    /// A NoPathID of -1 means the item has path rows. Any other value is a dictionary key whose
    /// text is shown in place of the list.
    /// </summary>
    private void InitGetPathList()
    {
        if (DataInstance<Tab_GetPathInfo>.Instance.GetDataById(this.m_BenYuanData.GetPathID) == null)
        {
            return;
        }
        Tab_GetPathInfo dataById = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(this.m_BenYuanData.GetPathID);
        if (dataById.NoPathID == -1)
        {
            this.m_NoPathLabel.gameObject.SetActive(false);
            this.m_GetPathBg.SetActive(true);
            List<int> pathIdList = this.GetPathIdList(dataById.GetPathInfoIDList);
            // With no valid ids, the grid is not cleared and keeps whatever rows it already holds.
            if (pathIdList.Count > 0)
            {
                NGUITools.DestroyChildren(this._PathGrid.transform);
                for (int i = 0; i < pathIdList.Count; i++)
                {
                    Tab_GetPathBase pathTab = DataInstance<Tab_GetPathBase>.Instance.GetDataById(pathIdList[i]);
                    if (pathTab == null)
                    {
                        return;
                    }
                    GameObject pathItemObj = NGUITools.AddChild(this._PathGrid.gameObject, this._GetPathItemObj, true);
                    // Each row gets its position in the filtered list as its index.
                    base.CheckAndAddComp<GetPathItem>(pathItemObj, true, null).InitItem(pathTab, -1, i);
                }
                // Reposition lays out the new rows, and ResetPosition scrolls the list back to its
                // start.
                this._PathGrid.Reposition();
                this._PathScrollView.ResetPosition();
                return;
            }
        }
        else
        {
            this.m_NoPathLabel.gameObject.SetActive(true);
            this.m_GetPathBg.SetActive(false);
            this.m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + dataById.NoPathID + "}", new object[0]);
        }
    }

    /// <summary>
    /// Drops -1 placeholders and keeps the order, so [3, -1, 7] becomes [3, 7].
    /// </summary>
    private List<int> GetPathIdList(List<int> vDataList)
    {
        List<int> pathIdList = new List<int>();
        for (int i = 0; i < vDataList.Count; i++)
        {
            if (vDataList[i] != -1)
            {
                pathIdList.Add(vDataList[i]);
            }
        }
        return pathIdList;
    }

    /// <summary>
    /// Height starts at 172 and adds the description area, capped at 250. Contents taller than 241
    /// get a fixed 250-high collider with dragging enabled and add 250, so a 300-high description
    /// gives 422. A shorter one, say 180, keeps its own size: spareHeight 70 raises the collider
    /// centre by 35, dragging is disabled, and the total becomes 352.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int width = this.m_BgIcon.width;
        int tipHeight = 172;
        if (this.m_ItemScrollView.bounds.size.y > 241f)
        {
            this.m_CenterBox.center = Vector3.zero;
            this.m_CenterBox.size = new Vector3(this.m_ItemScrollView.bounds.size.x, 250f, this.m_ItemScrollView.bounds.size.z);
            this.m_ItemScrollView.disableDragIfFits = false;
            tipHeight += 250;
        }
        else
        {
            int spareHeight = 250 - (int)this.m_ItemScrollView.bounds.size.y;
            this.m_CenterBox.center = new Vector3(0f, (float)(spareHeight / 2), 0f);
            this.m_CenterBox.size = this.m_ItemScrollView.bounds.size;
            this.m_ItemScrollView.disableDragIfFits = true;
            tipHeight += (int)this.m_ItemScrollView.bounds.size.y;
        }
        if (this.m_bIsShowGetPath)
        {
            // Places the path panel just below the measured content, before its own height (90 for
            // the no-path text, 170 for the list) is added.
            this._PopGetPathObj.transform.localPosition = new Vector3(0f, -(float)tipHeight + 10, 0f);
            if (this.m_NoPathLabel.gameObject.activeSelf)
            {
                tipHeight += 90;
            }
            else
            {
                tipHeight += 170;
            }
        }
        // Moves the anchor half the background width toward the opening side.
        if (bIsRight)
        {
            pos.x += (float)(width / 2);
        }
        else
        {
            pos.x -= (float)(width / 2);
        }
        this.m_BgIcon.height = tipHeight;
        UIRoot uIRoot = UIRoot.list[0];
        if (uIRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        float halfScreenHeight = (float)(uIRoot.manualHeight / 2);
        // Raises the tip so its bottom stays on screen. With manualHeight 720 (half 360), a height
        // of 500 and pos.y -200, -200+360=160 is below 500, so pos.y becomes 140.
        if (pos.y + halfScreenHeight < (float)this.m_BgIcon.height)
        {
            pos.y = (float)this.m_BgIcon.height - halfScreenHeight;
        }
        float halfScreenWidth = (float)(uIRoot.manualWidth / 2);
        // Only a right-opening tip is pulled back from the right edge; a left-opening one is never
        // clamped horizontally.
        if (bIsRight && pos.x + (float)(width / 2) > halfScreenWidth)
        {
            pos.x = halfScreenWidth - (float)(width / 2);
        }
        this.rootObj.transform.localPosition = pos;
    }

    /// <summary>
    /// The tip closes only when every current touch is in a phase other than Moved, Ended or
    /// Stationary, and none of its ray hits reach the background or the opener. Because
    /// Physics.RaycastAll is used, both need 3D colliders to count as hits.
    /// </summary>
    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            bool shouldClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    shouldClose = false;
                    break;
                }
                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                for (int j = 0; j < hits.Length; j++)
                {
                    RaycastHit raycastHit = hits[j];
                    if (raycastHit.collider.gameObject == this.m_BgIcon.gameObject)
                    {
                        shouldClose = false;
                        break;
                    }
                    if (this.m_ButtonGo != null && raycastHit.collider.gameObject == this.m_ButtonGo)
                    {
                        shouldClose = false;
                        break;
                    }
                }
                if (!shouldClose)
                {
                    break;
                }
            }
            if (shouldClose)
            {
                this.ClosePopItemUI();
            }
        }
    }

    /// <summary>
    /// Deselects the opener and drops the reference before closing the UI.
    /// </summary>
    public void ClosePopItemUI()
    {
        if (this.m_ItemCtrl != null)
        {
            this.m_ItemCtrl.SetSelect(false);
        }
        this.m_ItemCtrl = null;
        UIManager.CloseUI(372, true);
    }
}
