/*
 * Fills and runs a popup tip for the rune item held in the player data pool's TipItem. Awake binds
 * the widgets from fixed slots of the root's AttributeList. InitItem reads the item and works out
 * its level, then fills the name, level, attribute or experience text, the unlock limit and the
 * acquisition-path list. It ends with UpdateSize, which depends on the no-path label state that
 * InitGetPathList left behind. Update calls CheckToClose, which closes the tip through UIManager
 * when a touch begins away from the tip background and away from the root of the item control kept
 * in the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;
using static Shark.GC_DispatchEventList;

public class TipRuneItem : ComponentBase
{
    private CItem m_SelectItem;
    public UILabel m_RuneName;
    public UILabel m_RuneLevel;
    public UIItemCtrl m_RuneItemCtrl;
    public GameObject m_AttrList;
    public UILabel m_LimitLabel;
    public UISprite m_QualityBg;
    //前往获取列表
    public UIScrollView _PathScrollView;
    public UIGrid _PathGrid;
    public GameObject _GetPathItemObj;
    public UILabel m_NoPathLabel;
    public GameObject m_GetPathBg;
    public UISprite m_TipBgIcon;
    public GameObject m_GetPath;
    public UIWidget m_AnchorWidget;

	/// <summary>
	/// Root object of the pool's item control; touches that hit it do not close the tip. Stays null
	/// when the pool has no item control.
	/// </summary>
	private GameObject m_ButtonGo;
	private UIItemCtrl m_ItemCtrl;
    private AttributeList m_attrlist;

    /// <summary>
    /// Slot order in m_lstGameObj is fixed: 0 to 12 fill the widgets above, 13 gets a UIItemCtrl
    /// added if absent, and 14 is handed to that control as its quality effect, so reordering the
    /// prefab list breaks every binding.
    /// </summary>
    public override void Awake()
    {
		m_ButtonGo = null;
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        m_RuneName = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        m_RuneLevel = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        m_AttrList = m_attrlist.m_lstGameObj[2];
        m_LimitLabel = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        m_QualityBg = m_attrlist.m_lstGameObj[4].GetComponent<UISprite>();
        _PathScrollView = m_attrlist.m_lstGameObj[5].GetComponent<UIScrollView>();
        _PathGrid = m_attrlist.m_lstGameObj[6].GetComponent<UIGrid>();
        _GetPathItemObj = m_attrlist.m_lstGameObj[7];
        m_NoPathLabel = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        m_GetPathBg = m_attrlist.m_lstGameObj[9];
        m_TipBgIcon = m_attrlist.m_lstGameObj[10].GetComponent<UISprite>();
        m_GetPath = m_attrlist.m_lstGameObj[11];
        m_AnchorWidget = m_attrlist.m_lstGameObj[12].GetComponent<UIWidget>();

        m_RuneItemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[13]);
        m_RuneItemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[14]);
    }
    public override void Update()
    {
        CheckToClose();
    }
    public override void Dispose()
    {
        m_RuneName = null;
        m_RuneLevel = null;
        m_RuneItemCtrl = null;
        m_AttrList = null;
        m_LimitLabel = null;
        m_QualityBg = null;
        _PathScrollView = null;
        _PathGrid = null;
        _GetPathItemObj = null;
        m_NoPathLabel = null;
        m_GetPathBg = null;
        m_TipBgIcon = null;
        m_GetPath = null;
        m_AnchorWidget = null;
        m_SelectItem = null;
        m_ButtonGo = null;
        m_ItemCtrl = null;

        m_attrlist = null;
    }
    /// <summary>
    /// Prepares the pop-in animation. The anchor's pivot is set to the side the tip grows from, and
    /// each child is shifted half the anchor width that way. A TweenScale, added when missing, is
    /// set to grow from zero to full size once in 0.25 seconds along a fixed curve, ignoring time
    /// scale.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    // width / 2 is integer division, so a width of 301 gives an offset of 150.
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
    /// <summary>
    /// Must run after Awake. vPos is the point the tip opens from and bIsRight picks the side it
    /// opens toward; both go to ScaleEffect first and to UpdateSize last.
    /// </summary>
    public void InitItem(Vector3 vPos, bool bIsRight)
    {
        ScaleEffect(bIsRight);
        //物品信息数据取得
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipItem;

        m_QualityBg.spriteName = PopTip.GetQualityBg(m_SelectItem.GetQuality());

		int runeLevel = 0;

		// A rune not found in the bag by its guid is shown at level 1, which also makes the level
		// term in the attribute formula below zero.
		GC_SearchFriend_Ret.SMDRuneDataUnit limtAndShow = GameManager.gameManager.PlayerDataPool.RuneData.GetRuneUnitInBagByGuid(m_SelectItem.ItemGuid);
		if (limtAndShow == null)
		{
			runeLevel = 1;
		}
		else
		{
			runeLevel = limtAndShow.Level;
		}
		// Captured here so CheckToClose can ignore touches on that control's root object.
		m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
		if (m_ItemCtrl != null)
		{
			m_ButtonGo = m_ItemCtrl.rootObj;
		}
		else
		{
			m_ButtonGo = null;
		}

        m_RuneName.text = m_SelectItem.GetCommonItemTab.Name;
		m_RuneLevel.text = runeLevel.ToString();
        m_RuneItemCtrl.ChangeItem(m_SelectItem);


        // A missing rune row is logged and stops the fill, so the path list and UpdateSize are
        // skipped for that item.
        Tab_RuneAttr vRuneTab = DataInstance<Tab_RuneAttr>.Instance.GetDataById(m_SelectItem.ItemId);
        if (vRuneTab == null)
        {
            Debug.LogError("vRuneTab Is Null!");
            return;
        }

        // Ids below this bound take the experience branch. Only the first child label of the
        // attribute list is used, built from two dictionary strings around vRuneTab.Exp, the
        // second child is hidden, and the limit label is left untouched.
        if (m_SelectItem.ItemId < 161000010)
        {
            m_AttrList.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662174) + vRuneTab.Exp + StrDictionary.GetSimpleString(1662175);
            m_AttrList.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            // Attribute rows are matched to attribute-list children by index, so the list needs at
            // least AttrIDList.Count children; an id of -1 hides that row.
            for (int i = 0; i < vRuneTab.AttrIDList.Count; i++)
            {
                if (vRuneTab.AttrIDList[i] != -1)
                {
                    string str = "[e3d589]" + StrDictionary.GetClientDictionaryString("#{" + vRuneTab.AttrIDList[i] + "}");

					// Value grows linearly with level: with base 100, increment 20 and level 3 the
					// shown value is 100 + 2 * 20 = 140; at level 1 it is the base value.
					int value = vRuneTab.AttrValueList[i] + (runeLevel - 1) * vRuneTab.AttrValueIncList[i];

						str +=  ChatTool.SetTextColor("[ffffffff]", UIManager.GetAttrValueStringIncOrDel(value, (EPropertyType)vRuneTab.AttrIDList[i]));
                    
                    m_AttrList.transform.GetChild(i).gameObject.SetActive(true);
                    m_AttrList.transform.GetChild(i).GetComponent<UILabel>().text = str;
                }
                else
                {
                    m_AttrList.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            // Ids -1 and 101 both take the else branch and show a fixed dictionary string. Any
            // other id whose tower row is missing leaves the label text as it was.
            if (vRuneTab.UnlockTowID != -1 && vRuneTab.UnlockTowID != 101)
            {
                Tab_CopySceneTower vTowerTab = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(vRuneTab.UnlockTowID);
                if (vTowerTab != null)
                {
                    m_LimitLabel.text = StrDictionary.GetSimpleString(1662176) + vTowerTab.TowerName + vTowerTab.Name + StrDictionary.GetSimpleString(1662177);
                }
            }
            else
            {
                m_LimitLabel.text = StrDictionary.GetSimpleString(1662178);
            }
        }
        
        // Must precede UpdateSize, which reads the no-path label's active state set here.
        InitGetPathList();
        UpdateSize(vPos, bIsRight);
    }
    /// <summary>
    /// Shifts the tip half the background width toward its opening side. It then gives one of three
    /// fixed heights: 270 without the path section, 350 when the path section shows only the
    /// no-path label, 415 when it shows the path list.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int height = 0;
        int width = m_TipBgIcon.width;

        if (bIsRight)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }

        if (m_SelectItem.ItemShowGetPath)
        {
            m_GetPath.SetActive(true);
            if (m_NoPathLabel.gameObject.activeSelf)
            {
                height = 350;
            }
            else
            {
                height = 415;
            }
        }
        else
        {
            m_GetPath.SetActive(false);
            height = 270;
        }

        m_TipBgIcon.height = height;
        UIRoot vRoot = UIRoot.list[0];
        if (vRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        float heightOffset = vRoot.manualHeight / 2;
        // Vertical clamp: with manualHeight 720 the offset is 360, so for height 415 and pos.y 0
        // the check 360 < 415 holds and pos.y becomes 55, keeping pos.y + offset at least the tip
        // height.
        if ((pos.y + heightOffset) < m_TipBgIcon.height)
        {
            pos.y = m_TipBgIcon.height - heightOffset;
        }
        rootTransform.localPosition = pos;
    }

    /// <summary>
    /// Looks up the item's path row; a missing row returns before any path widget is changed,
    /// leaving them in their previous state.
    /// </summary>
    private void InitGetPathList()
    {
        Tab_GetPathInfo vPathTab = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.GetPathID);
        if (vPathTab == null)
        {
            return;
        }

        // NoPathID of -1 means show the list; any other value is a dictionary key for the text
        // shown instead.
        if (vPathTab.NoPathID == -1)
        {
            m_NoPathLabel.gameObject.SetActive(false);
            m_GetPathBg.SetActive(true);
            List<int> idList = GetPathIdList(vPathTab.GetPathInfoIDList);
            if (idList.Count > 0)
            {
                // Old entries are cleared only when there is at least one id; with an empty id
                // list the grid keeps its previous children.
                NGUITools.DestroyChildren(_PathGrid.transform);
                for (int i = 0; i < idList.Count; i++)
                {
                    Tab_GetPathBase vGetPathTab = DataInstance<Tab_GetPathBase>.Instance.GetDataById(idList[i]);
                    if (vGetPathTab == null)
                    {
                        return;
                    }
                    GameObject vItem = NGUITools.AddChild(_PathGrid.gameObject, _GetPathItemObj);
                    // Each entry gets its table row, the rune's item id and its index in the list.
                    CheckAndAddComp<GetPathItem>(vItem).InitItem(vGetPathTab, m_SelectItem.ItemId, i);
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
    /// Copies the ids in order, dropping every -1 placeholder: {5, -1, 7} gives {5, 7}.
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
    /// Decided per call over all current touches. Any touch in the Moved, Ended or Stationary phase
    /// keeps the tip open, so only touches in the Began or Canceled phase are raycast.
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
                // RaycastAll returns every collider along the ray, so a hit on the background
                // keeps the tip open even when another collider lies in front of it.
                RaycastHit[] rayArr = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(vCurTouch.position));
                foreach (RaycastHit vHit in rayArr)
                {
                    if (vHit.collider.gameObject == m_TipBgIcon.gameObject)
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
            // Reached true only when every touch was raycast and none of its hits was the
            // background or the item control's root.
            if (bIsClose)
            {
                ClosePopItemUI();
            }
        }
    }

    public void ClosePopItemUI()
    {
        UIManager.CloseUI(UIInfo.ItemTip);
    }
}
