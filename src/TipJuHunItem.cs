/*
 * Shows a popup tip for a JuHun item. Awake sets the layout constants and binds widgets, and
 * InitItem binds them again before reading the selected CItem from PlayerDataPool. It looks the
 * JuHun up in the bag first and then among equipped ones, then fills the equip or non-equip
 * section and the decompose or non-decompose section with level-scaled attribute values.
 * UpdateSize trims the background for absent parts and keeps it on screen. ScaleEffect then plays
 * the pop-in, and the button logic is set up only when a JuHun entry was found. Update closes the
 * tip on an outside touch.
 */
using Games.Item;
using Shark;
using System;
using UnityEngine;

public class TipJuHunItem : ComponentBase
{
    private UILabel m_JuHunName;

    private GameObject CanEquip;

    private UILabel m_JuHunPos;

    private UILabel m_JuHunLevel;

    private GameObject CanNotEquip;

    private UIItemCtrl m_JuHunItemCtrl;

    private UISprite m_QualityBg;

    private GameObject CanDecompose;

    private UILabel DeAttr;

    private UILabel DeExp;

    private UILabel DeGetPath;

    private GameObject CanNotDecompose;

    /// <summary>
    /// Three fixed labels filled by the same index as AttrIDList in the non-decompose section.
    /// </summary>
    private UILabel[] NotDeAttr;

    private Transform NotDeGetPath;

    private UISprite m_TipBgIcon;

    private UIWidget m_AnchorWidget;

    private GameObject m_RedPoint;

    private ItemButtonLogic m_ButtonControl;

    private CItem m_SelectItem;

    private GameObject m_ButtonGo;

    private UIItemCtrl m_ItemCtrl;

    /// <summary>
    /// The four flags are reset at the start of each InitItem and drive both section visibility and
    /// UpdateSize.
    /// </summary>
    private bool m_CanEquip;

    private bool m_IsEquiped;

    private bool m_IsCore;

    private bool m_CanDecompose;

    /// <summary>
    /// Layout constants set in Awake: full background height 500, button y -400, 44 removed when
    /// there is no decompose section, 70 removed when the buttons are hidden, get-path y -265, and
    /// a step of -25 per extra attribute.
    /// </summary>
    private int m_BgHeight;

    private int m_ButtonY;

    private int m_CoreOffset;

    private int m_ButtonOffset;

    private int m_GetPathY;

    private int m_DetalY;

    private AttributeList m_attrlist;

    /// <summary>
    /// Read from the player data pool on every access, not cached.
    /// </summary>
    private JuHunData JuHunData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.JuHunData;
        }
    }

    public override void Awake()
    {
        // The array must exist before InitBind writes into it.
        NotDeAttr = new UILabel[3];
        m_ButtonGo = null;
        m_CanEquip = false;
        m_IsEquiped = false;
        m_IsCore = false;
        m_CanDecompose = false;
        m_BgHeight = 500;
        m_ButtonY = -400;
        m_CoreOffset = 44;
        m_ButtonOffset = 70;
        m_GetPathY = -265;
        m_DetalY = -25;
        InitBind();
    }

    /// <summary>
    /// Drops every widget and data reference. The layout constants and flags are left as they are.
    /// </summary>
    public override void Dispose()
    {
        m_JuHunName = null;
        CanEquip = null;
        m_JuHunPos = null;
        m_JuHunLevel = null;
        CanNotEquip = null;
        m_JuHunItemCtrl = null;
        m_QualityBg = null;
        CanDecompose = null;
        DeAttr = null;
        DeExp = null;
        DeGetPath = null;
        CanNotDecompose = null;
        NotDeAttr = null;
        NotDeGetPath = null;
        m_TipBgIcon = null;
        m_AnchorWidget = null;
        m_RedPoint = null;
        m_ButtonControl = null;
        m_SelectItem = null;
        m_ButtonGo = null;
        m_ItemCtrl = null;
        m_attrlist = null;
    }

    public override void Update()
    {
        CheckToClose();
    }

    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.Left;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.Right;
                for (int j = 0; j < m_AnchorWidget.transform.childCount; j++)
                {
                    m_AnchorWidget.transform.GetChild(j).localPosition = new Vector3((float)(-m_AnchorWidget.width / 2), 0f, 0f);
                }
            }
            TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.zero;
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.style = UITweener.Style.Once;
            tweenScale.duration = 0.25f;
            tweenScale.delay = 0f;
            tweenScale.ignoreTimeScale = true;
            tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }

    /// <summary>
    /// The fixed indices must match the prefab's AttributeList. Entry 20 is optional and binds a
    /// quality effect only when the list holds at least 21 objects.
    /// </summary>
    private void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_JuHunName = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        CanEquip = m_attrlist.m_lstGameObj[1];
        m_JuHunPos = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        m_JuHunLevel = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        CanNotEquip = m_attrlist.m_lstGameObj[4];
        m_JuHunItemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[5], true);
        if (m_attrlist.m_lstGameObj.Count >= 21)
        {
            m_JuHunItemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[20]);
        }
        m_QualityBg = m_attrlist.m_lstGameObj[6].GetComponent<UISprite>();
        CanDecompose = m_attrlist.m_lstGameObj[7];
        DeAttr = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        DeExp = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>();
        DeGetPath = m_attrlist.m_lstGameObj[10].GetComponent<UILabel>();
        CanNotDecompose = m_attrlist.m_lstGameObj[11];
        NotDeAttr[0] = m_attrlist.m_lstGameObj[12].GetComponent<UILabel>();
        NotDeAttr[1] = m_attrlist.m_lstGameObj[13].GetComponent<UILabel>();
        NotDeAttr[2] = m_attrlist.m_lstGameObj[14].GetComponent<UILabel>();
        NotDeGetPath = m_attrlist.m_lstGameObj[15].transform;
        m_TipBgIcon = m_attrlist.m_lstGameObj[16].GetComponent<UISprite>();
        m_AnchorWidget = m_attrlist.m_lstGameObj[17].GetComponent<UIWidget>();
        m_RedPoint = m_attrlist.m_lstGameObj[18];
        m_ButtonControl = CheckAndAddComp<ItemButtonLogic>(m_attrlist.m_lstGameObj[19], true);
    }

    public void InitItem(Vector3 vPos, bool bIsRight)
    {
        // Rebinding here keeps the fields valid even after Dispose cleared them.
        InitBind();
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipItem;
        m_CanEquip = false;
        m_IsEquiped = false;
        m_IsCore = false;
        m_CanDecompose = false;
        m_QualityBg.spriteName = PopTip.GetQualityBg(m_SelectItem.GetQuality());
        // Looks in the bag first. Only an entry found among equipped ones marks the tip as
        // equipped, and with neither found the level defaults to 1.
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit juHunInBagByGuid = JuHunData.GetJuHunInBagByGuid(m_SelectItem.ItemGuid);
        if (juHunInBagByGuid == null)
        {
            juHunInBagByGuid = JuHunData.GetEquipedJuHunByGuid(m_SelectItem.ItemGuid);
            if (juHunInBagByGuid != null)
            {
                m_IsEquiped = true;
            }
        }
        int juHunLevel = ((juHunInBagByGuid == null) ? 1 : juHunInBagByGuid.Level);
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        // Returning before any labels are set also skips sizing, the scale effect and the buttons.
        if (m_SelectItem.GetCommonItemTab == null)
        {
            return;
        }
        m_JuHunItemCtrl.ChangeItem(m_SelectItem);
        m_JuHunItemCtrl.SetCountLabel($"Lv{juHunLevel}");
        Tab_JuHunAttr juHunAttr = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(m_SelectItem.ItemId);
        if (juHunAttr == null)
        {
            return;
        }
        // A positive LevelupType shows the equip section. Types 3 and 0 show the decompose
        // section.
        if (juHunAttr.LevelupType > 0)
        {
            m_CanEquip = true;
        }
        if (JuHunData.IsCore(juHunAttr))
        {
            m_IsCore = true;
        }
        if (juHunAttr.Type == 3 || juHunAttr.Type == 0)
        {
            m_CanDecompose = true;
        }
        UIManager.SetLabel(m_JuHunName, m_SelectItem.GetCommonItemTab.Name);
        CanEquip.SetActive(m_CanEquip);
        CanNotEquip.SetActive(!m_CanEquip);
        if (m_CanEquip)
        {
            UIManager.SetLabel(m_JuHunLevel, juHunLevel.ToString());
            UIManager.SetLabel(m_JuHunPos, GetPos(m_IsCore));
        }
        CanDecompose.SetActive(m_CanDecompose);
        CanNotDecompose.SetActive(!m_CanDecompose);
        if (m_CanDecompose)
        {
            // The decompose section shows only the first attribute, or a fixed dictionary string
            // when its id is negative.
            int attrId = juHunAttr.AttrIDList[0];
            if (attrId < 0)
            {
                UIManager.SetLabel(DeAttr, StrDictionary.GetSimpleString(1662020));
            }
            else
            {
                // The value is base + inc·(L−1) + range·(L−1)·L/2, truncated to int. For base 100,
                // inc 10, range 2 and level 3: 100 + 20 + 6 = 126.
                int attrValue = (int)((float)juHunAttr.AttrValueList[0] + (float)juHunAttr.AttrValueIncList[0] * (float)(juHunLevel - 1) + juHunAttr.AttrValueIncRangeList[0] * (float)(juHunLevel - 1) * (float)juHunLevel / 2f);
                UIManager.SetLabel(DeAttr, StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + " " + UIManager.GetAttrValueStringIncOrDel(attrValue, (EPropertyType)attrId));
            }
            UIManager.SetLabel(DeExp, JuHunData.GetJuHunDecomposeExp(m_SelectItem.ItemId, m_SelectItem.ItemCount).ToString());
        }
        else
        {
            // Negative ids hide their label. shownAttrCount counts only the visible ones, which
            // lower the get-path block.
            int shownAttrCount = 0;
            for (int i = 0; i < juHunAttr.AttrIDList.Count; i++)
            {
                int attrId = juHunAttr.AttrIDList[i];
                NotDeAttr[i].gameObject.SetActive(attrId >= 0);
                if (attrId < 0)
                {
                    continue;
                }
                shownAttrCount++;
                int attrValue = (int)((float)juHunAttr.AttrValueList[i] + (float)juHunAttr.AttrValueIncList[i] * (float)(juHunLevel - 1) + juHunAttr.AttrValueIncRangeList[i] * (float)(juHunLevel - 1) * (float)juHunLevel / 2f);
                UIManager.SetLabel(NotDeAttr[i], StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + " " + UIManager.GetAttrValueStringIncOrDel(attrValue, (EPropertyType)attrId));
            }
            Vector3 localPosition = NotDeGetPath.localPosition;
            // The block stays at -265 for up to two attributes and drops 25 for each extra one, so
            // four shown gives -315.
            localPosition.y = m_GetPathY + m_DetalY * Math.Max(0, shownAttrCount - 2);
            NotDeGetPath.transform.localPosition = localPosition;
        }
        // The red point is off unless a JuHun entry exists. For an equipped one it shows whether
        // it can level up, and for a bag one whether it can be equipped.
        m_RedPoint.SetActive(value: false);
        if (juHunInBagByGuid != null)
        {
            if (m_IsEquiped)
            {
                m_RedPoint.SetActive(JuHunData.CanLevelUp(juHunInBagByGuid.Guid));
            }
            else
            {
                m_RedPoint.SetActive(JuHunData.CanEquipJuHunData(juHunInBagByGuid.Guid, false));
            }
        }
        // Must be set before UpdateSize, which reads this activeSelf to decide whether to subtract
        // the button height.
        m_ButtonControl.rootObj.SetActive(juHunInBagByGuid != null);
        UpdateSize(vPos, bIsRight);
        ScaleEffect(bIsRight);
        if (juHunInBagByGuid != null)
        {
            m_ButtonControl.InitJuHunBtn(m_SelectItem, juHunInBagByGuid, m_IsEquiped);
        }
    }

    /// <summary>
    /// Starts from the full 500 height each call. Without a decompose section, the buttons move up
    /// 44 and the background shrinks 44. Without buttons, it shrinks a further 70, so both missing
    /// gives 386. The anchor widget copies the final height so ScaleEffect pivots on the right
    /// size.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int width = m_TipBgIcon.width;
        m_TipBgIcon.height = m_BgHeight;
        if (bIsRight)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }
        Vector3 localPosition = m_ButtonControl.rootObj.transform.localPosition;
        localPosition.y = m_ButtonY;
        m_ButtonControl.rootObj.transform.localPosition = localPosition;
        if (!m_CanDecompose)
        {
            localPosition = m_ButtonControl.rootObj.transform.localPosition;
            localPosition.y += m_CoreOffset;
            m_ButtonControl.rootObj.transform.localPosition = localPosition;
            m_TipBgIcon.height -= m_CoreOffset;
        }
        if (!m_ButtonControl.rootObj.activeSelf)
        {
            m_TipBgIcon.height -= m_ButtonOffset;
        }
        m_AnchorWidget.height = m_TipBgIcon.height;
        UIRoot uIRoot = UIRoot.list[0];
        if (uIRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        float halfRootHeight = (float)(uIRoot.manualHeight / 2);
        // Raises the tip so its bottom stays on screen; unlike the BenYuan tip, no horizontal
        // clamp is applied.
        if (pos.y + halfRootHeight < (float)m_TipBgIcon.height)
        {
            pos.y = (float)m_TipBgIcon.height - halfRootHeight;
        }
        rootTransform.localPosition = pos;
    }

    /// <summary>
    /// Closes only when every touch is outside the Moved, Ended and Stationary phases and no ray
    /// hit reaches the background or the opener's root.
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
                foreach (RaycastHit raycastHit in hits)
                {
                    if (raycastHit.collider.gameObject == m_TipBgIcon.gameObject)
                    {
                        shouldClose = false;
                        break;
                    }
                    if (m_ButtonGo != null && raycastHit.collider.gameObject == m_ButtonGo)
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
                ClosePopItemUI();
            }
        }
    }

    /// <summary>
    /// Only closes the UI; the opener's selection state is left untouched.
    /// </summary>
    public void ClosePopItemUI()
    {
        UIManager.CloseUI(323);
    }

    /// <summary>
    /// Chooses between two dictionary strings by the core flag.
    /// </summary>
    private string GetPos(bool isCore)
    {
        if (isCore)
        {
            return StrDictionary.GetSimpleString(1662172);
        }
        return StrDictionary.GetSimpleString(1662173);
    }
}
