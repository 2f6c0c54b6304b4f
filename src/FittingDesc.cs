/*
 * Drives the detail panel for the selected fitting entry. It fills the item icon, name, remaining
 * time, description and avatar experience from the config tables, shows how an entry not yet
 * obtained can be got, and switches the panel between fitting and dye modes. Init loads the
 * entry's Tab_FittingBase row and node; InitGetPath and SetAvatarExp then set the bottom buttons
 * and the experience line from them. The change and dye buttons call FittingMainLogic to switch
 * modes and swap which of the two buttons is visible. A FittingModel_Dye event, registered for the
 * component's lifetime, opens dye mode at the end of the frame through the same path as the dye
 * button.
 */
using Games.Item;
using Shark;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 试穿道具描述
/// </summary>
public class FittingDesc : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    public UILabel m_NameLabel;
    public UILabel m_TimeLabel;
    public GameObject m_BtnChange;
    public GameObject m_BtnDye;
    public GameObject m_PopDye;
    public TweenAlpha m_PopDyeTween;
    public GameObject m_BtnSave;
    public GameObject m_BtnPath;
    public UILabel m_LabelUnLock;
    public UILabel m_AvatarExp;
    public GameObject m_UnLock;
    public GameObject m_Decompose;
    public UILabel m_DescLabel;
    /// <summary>
    /// Receives the mode switches. It is set by Init, so the change and dye handlers need Init to
    /// have run.
    /// </summary>
    public FittingMainLogic m_FittingMainLogic;

    /// <summary>
    /// Node of the entry shown. Its UnGet flag marks an entry not yet obtained and decides most of
    /// the visibility choices below.
    /// </summary>
    private FittingNode m_FittingNode;
    /// <summary>
    /// Config row for the shown entry. It keeps the value from an earlier Init when the new id has
    /// no row.
    /// </summary>
    private Tab_FittingBase m_FittingBase;

    /// <summary>
    /// Values are cast from Tab_FittingBase.Unlock, so each number must match the table's unlock
    /// code.
    /// </summary>
    private enum EFittingUnLockType
    {
        Dict = 0,           //字典表
        Level = 1,          //等级
        Realm = 2,          //破阵
        Mission = 3,        //任务
        Item = 4,           //道具
        MountRealm = 5,     //坐骑段位最小
        WingRealm = 6,      //翅膀段位最小
    }

    #region Priate Method

    public override void Awake()
    {
        InitAttr();
        InitButton();
        // OnEnable is called directly here and OnDisable from Dispose, so the dye event handler
        // stays registered for the component's lifetime.
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
        m_NameLabel = null;
        m_TimeLabel = null;
        m_BtnChange = null;
        m_BtnDye = null;
        m_PopDye = null;
        m_PopDyeTween = null;
        m_BtnSave = null;
        m_BtnPath = null;
        m_LabelUnLock = null;
        m_AvatarExp = null;
        m_UnLock = null;
        m_Decompose = null;
        m_DescLabel = null;

        // Clears the click handlers from InitButton, skipping empty slots.
        AttributeList buttonList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < buttonList.m_lstUIButton.Count; i++)
        {
            UIButton button = buttonList.m_lstUIButton[i];
            if (button != null)
            {
                button.onClick.Clear();
            }
        }
    }

    void InitAttr()
    {
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Title/Item").gameObject);
        m_ItemCtrl.SetParam(false, true, true, true);
        m_ItemCtrl.SetDefaultButtonClick();

        m_NameLabel = rootTransform.Find("Title/AvatarName").GetComponent<UILabel>();
        m_TimeLabel = rootTransform.Find("Title/TimeLabel").GetComponent<UILabel>();
        m_BtnChange = rootTransform.Find("Title/Btns/ChangeBtn").gameObject;
        m_BtnDye = rootTransform.Find("Title/Btns/DyeBtn").gameObject;

        m_PopDye = rootTransform.Find("Title/Btns/DyePopBtns").gameObject;
        CheckAndAddComp<FittingDyePop>(m_PopDye);
        m_PopDyeTween = rootTransform.Find("Title/Btns/DyePopBtns").GetComponent<TweenAlpha>();
        m_BtnSave = rootTransform.Find("BottomBtns/SaveBtn").gameObject;
        m_BtnPath = rootTransform.Find("BottomBtns/GetPathBtn").gameObject;
        m_LabelUnLock = rootTransform.Find("BottomBtns/UnLockLabel").GetComponent<UILabel>();
        m_AvatarExp = rootTransform.Find("Title/GetAvatarExp").GetComponent<UILabel>();
        m_UnLock = rootTransform.Find("Title/GetAvatarExp/UnLock").gameObject;
        m_Decompose = rootTransform.Find("Title/GetAvatarExp/Decompose").gameObject;
        // The description label lives outside this root, under the parent's SelectPanel.
        m_DescLabel = rootTransform.parent.Find("SelectPanel/DescBg/Label").GetComponent<UILabel>();
    }

    void InitButton()
    {
        AttributeList buttonList = rootObj.GetComponent<AttributeList>();

        // The button order in the AttributeList is fixed: 0 get path, 1 change, 2 dye, 3 cloth
        // dye, 4 hair dye.
        EventDelegate.Add(buttonList.m_lstUIButton[0].onClick, OnGetPathClick);
        EventDelegate.Add(buttonList.m_lstUIButton[1].onClick, OnChangeClick);
        EventDelegate.Add(buttonList.m_lstUIButton[2].onClick, OnDyeClick);
        EventDelegate.Add(buttonList.m_lstUIButton[3].onClick, OnClothDyeClick);
        EventDelegate.Add(buttonList.m_lstUIButton[4].onClick, OnHairDyeClick);
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.FittingModel_Dye, GotoShiZhuangRanSe);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.FittingModel_Dye, GotoShiZhuangRanSe);
    }

    void GotoShiZhuangRanSe()
    {
        // Runs on the shared coroutine manager rather than on this component.
        StartCoroutineManager.inst.StartCoroutine(ShowRanSe());
    }

    IEnumerator ShowRanSe()
    {
        // OnDyeClick runs at the end of the frame in which the event fired, not inside the event
        // call. It reads m_FittingNode, so Init must have run.
        yield return new WaitForEndOfFrame();

        OnDyeClick();
    }

    /// <summary>
    /// 初始化试穿道具描述
    /// </summary>
    /// <param name="vFittingMainLogic"></param>
    /// <param name="vFittingNode"></param>
    public void Init(FittingMainLogic vFittingMainLogic, FittingNode vFittingNode)
    {
        m_FittingMainLogic = vFittingMainLogic;
        m_FittingNode = vFittingNode;
        // If the id has no row, the name, item, time and description stay as before. The dye
        // buttons, get-path state and experience line are still reset below.
        Tab_FittingBase vTab = Shark.DataInstance<Shark.Tab_FittingBase>.Instance.GetDataById(vFittingNode.Id);
        if (vTab != null)
        {
            m_FittingBase = vTab;
            m_NameLabel.text = vTab.Name;
            // The item control's existing CItem is reused when it has one. CleanUp clears it, and
            // then only ItemId is set.
            CItem vItem = m_ItemCtrl.Item;
            if (vItem == null)
            {
                vItem = new CItem();
            }
            vItem.CleanUp();
            vItem.ItemId = vTab.ItemID;
            m_ItemCtrl.ChangeItem(vItem);
            m_ItemCtrl.SetShowGetWay(false);
            // The time line is hidden for entries not yet obtained.
            if (m_FittingNode.UnGet)
            {
                m_TimeLabel.gameObject.SetActive(false);
            }
            else
            {
                m_TimeLabel.gameObject.SetActive(true);
                if (m_FittingNode.Time > 0)
                {
                    // Time and CurServerTime are in milliseconds. Their difference is turned into
                    // ticks, and the day count is rounded up. For example, 36 hours left gives 1.5
                    // days, shown as 2.
                    TimeSpan ts = new TimeSpan(m_FittingNode.Time * TimeSpan.TicksPerMillisecond - ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
                    m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1672028}", Mathf.CeilToInt((float)(ts.TotalDays)));
                }
                else
                {
                    // A Time of zero or below uses a separate text with no day count.
                    m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1672027}");
                }
            }
            // The description key is built as #{DescId}, so DescId 1234 gives #{1234}.
            UIManager.SetLabel(m_DescLabel, StrDictionary.GetClientDictionaryString("#{" + vTab.DescId + "}"));
        }
        // Init always starts in fitting mode, with the change button and dye popup hidden. The dye
        // button appears only if the entry has a cloth dye part.
        if (FittingTool.IsHaveDyePart(vFittingNode.Id, EDyeType.Cloth))
        {
            m_BtnDye.SetActive(true);
            m_BtnChange.SetActive(false);
            m_PopDye.SetActive(false);
        }
        else
        {
            m_BtnDye.SetActive(false);
            m_BtnChange.SetActive(false);
            m_PopDye.SetActive(false);
        }
        InitGetPath();
        SetAvatarExp(vFittingNode);
    }

    void SetAvatarExp(FittingNode vNode)
    {
        Tab_FittingBase vTab = Shark.DataInstance<Shark.Tab_FittingBase>.Instance.GetDataById(vNode.Id);
        if (vTab == null)
        {
            return;
        }

        // The type is read from the table. Types not listed leave the unlock, decompose and
        // experience objects as they were.
        EFittingType eType = (EFittingType)vTab.Type;
        switch (eType)
        {
            // Avatar parts and models always show the experience line. Entries not yet obtained
            // show the skin's AvatarExp with UnLock; obtained ones show the item's UseParamSec
            // with Decompose, for example +50.
            case EFittingType.AvatarPart:
            case EFittingType.AvatarModel:
                m_UnLock.SetActive(m_FittingNode.UnGet);
                m_Decompose.SetActive(!m_FittingNode.UnGet);
                m_AvatarExp.gameObject.SetActive(true);
                if (vNode.UnGet)
                {
                    Tab_PlayerSkinBase vSkie = Shark.DataInstance<Shark.Tab_PlayerSkinBase>.Instance.GetDataById(vTab.Id);
                    if (vSkie != null)
                    {
                        UIManager.SetLabel(m_AvatarExp, "+" + vSkie.AvatarExp);
                    }
                }
                else
                {
                    Tab_CommonItem vItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vTab.ItemID);
                    if (vItem != null)
                    {
                        UIManager.SetLabel(m_AvatarExp, "+" + vItem.UseParamSec);
                    }
                }
                break;
            // Wings and pets never show Decompose. They show the experience line, taken from their
            // own table's AvatarExp, only while not obtained.
            case EFittingType.Wing:
                m_UnLock.SetActive(m_FittingNode.UnGet);
                m_Decompose.SetActive(false);
                m_AvatarExp.gameObject.SetActive(m_FittingNode.UnGet);
                if (vNode.UnGet)
                {
                    Tab_WingTransmog vWing = Shark.DataInstance<Shark.Tab_WingTransmog>.Instance.GetDataById(vTab.Id);
                    if (vWing != null)
                    {
                        UIManager.SetLabel(m_AvatarExp, "+" + vWing.AvatarExp);
                    }
                }
                break;
            case EFittingType.Pet:
                m_UnLock.SetActive(m_FittingNode.UnGet);
                m_Decompose.SetActive(false);
                m_AvatarExp.gameObject.SetActive(m_FittingNode.UnGet);
                if (vNode.UnGet)
                {
                    Tab_PetMount vMount = Shark.DataInstance<Shark.Tab_PetMount>.Instance.GetDataById(vTab.Id);
                    if (vMount != null)
                    {
                        UIManager.SetLabel(m_AvatarExp, "+" + vMount.AvatarExp);
                    }
                }
                break;
        }
    }

    void InitGetPath()
    {
        // Needs both the node and its config row; otherwise the bottom buttons keep their last
        // state.
        if (m_FittingNode != null && m_FittingBase != null)
        {
            // An entry not yet obtained hides Save and shows either the shop button, for item
            // unlocks, or a text from GetUnLockLabel. An obtained entry shows only Save.
            if (m_FittingNode.UnGet)
            {
                m_BtnSave.gameObject.SetActive(false);
                if (m_FittingBase.Unlock == (int)EFittingUnLockType.Item)
                {
                    m_BtnPath.gameObject.SetActive(true);
                    m_LabelUnLock.gameObject.SetActive(false);
                }
                else
                {
                    m_BtnPath.gameObject.SetActive(false);
                    m_LabelUnLock.gameObject.SetActive(true);
                    m_LabelUnLock.text = GetUnLockLabel();
                }
            }
            else
            {
                m_BtnSave.gameObject.SetActive(true);
                m_BtnPath.gameObject.SetActive(false);
                m_LabelUnLock.gameObject.SetActive(false);
            }
        }
    }

    public void OnGetPathClick()
    {
        ShowInShop();
    }

    void ShowInShop()
    {
        if (m_FittingBase != null)
        {
            // Opens the shop on the entry's item id. Nothing happens before Init has found a
            // config row.
            ShopHelper.OpenShopBuyItemById(m_FittingBase.ItemID);
        }
    }

    /// <summary>
    /// GetUnLockLabel
    /// </summary>
    /// <returns></returns>
    public string GetUnLockLabel()
    {
        // Returns empty when there is no config row, when the looked-up row is missing, or when
        // the unlock type is Item or any value not in the switch.
        string sUnLockLabel = string.Empty;
        if (m_FittingBase != null)
        {
            EFittingUnLockType eUnLockType = (EFittingUnLockType)m_FittingBase.Unlock;
            switch (eUnLockType)
            {
                case EFittingUnLockType.Level:
                    sUnLockLabel = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{8805}", m_FittingBase.UnlockParam);
                    break;
                case EFittingUnLockType.Realm:
                    // UnlockParam is split by 9. For example, a value of 20 passes 3 (20 / 9 + 1)
                    // and 2 (20 % 9) to GetAdvancedDataByLevel.
                    Tab_AdvancedBase vTab = RealmData.GetAdvancedDataByLevel((m_FittingBase.UnlockParam / 9) + 1, m_FittingBase.UnlockParam % 9);
                    if (vTab != null)
                    {
                        sUnLockLabel = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{8806}", vTab.Name);
                    }
                    else
                    {
                        sUnLockLabel = string.Empty;
                    }
                    break;
                case EFittingUnLockType.Mission:
                    Tab_MissionDictionary vMission = Shark.DataInstance<Shark.Tab_MissionDictionary>.Instance.GetDataById(m_FittingBase.UnlockParam);
                    if (vMission != null)
                    {
                        sUnLockLabel = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{8807}", vMission.MissionName);
                    }
                    break;
                case EFittingUnLockType.MountRealm:
                    // This case looks up the mount by the fitting entry's own Id, not by
                    // UnlockParam.
                    Tab_PetMount vMount = Shark.DataInstance<Shark.Tab_PetMount>.Instance.GetDataById(m_FittingBase.Id);
                    if (vMount == null)
                    {
                        break;
                    }
                    sUnLockLabel = StrDictionary.GetClientDictionaryString("#{8813}", vMount.UnlockStep);
                    break;
                case EFittingUnLockType.WingRealm:
                    Tab_WingBase vWing = Shark.DataInstance<Shark.Tab_WingBase>.Instance.GetDataById(m_FittingBase.UnlockParam);
                    if (vWing == null)
                    {
                        break;
                    }
                    sUnLockLabel = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{8814}", vWing.Name);
                    break;
                case EFittingUnLockType.Dict://获取方式字符串
                    // The format string yields #{UnlockParam}, so 1500 gives #{1500} and the whole
                    // text comes from that dictionary entry.
                    sUnLockLabel = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex(string.Format("#{{{0}}}", m_FittingBase.UnlockParam));
                    break;
            }
        }
        return sUnLockLabel;
    }

    public void OnChangeClick()
    {
        // Returns to fitting mode: the dye button comes back and the change button hides, the
        // reverse of the two dye handlers.
        m_BtnDye.SetActive(true);
        m_BtnChange.SetActive(false);
        m_PopDye.SetActive(false);
        m_FittingMainLogic.OnChangeToFittingClick();
    }

    public void OnDyeClick()
    {
        // With a hair dye part, the dye popup opens and its alpha tween is played forward and then
        // reset to its start. Without one, cloth dye mode opens at once.
        if (FittingTool.IsHaveDyePart(m_FittingNode.Id, EDyeType.Hair))
        {
            m_PopDye.SetActive(true);
            m_PopDyeTween.PlayForward();
            m_PopDyeTween.ResetToBeginning();
        }
        else
        {
            OnClothDyeClick();
        }
    }

    #region 点击二级菜单

    public void OnClothDyeClick()
    {
        // Both dye choices hide the dye button and popup and show the change button, then tell
        // FittingMainLogic which dye type to edit.
        m_BtnDye.SetActive(false);
        m_BtnChange.SetActive(true);
        m_PopDye.SetActive(false);
        m_FittingMainLogic.OnChangeToDyeClick(EDyeType.Cloth);
    }

    public void OnHairDyeClick()
    {
        m_BtnDye.SetActive(false);
        m_BtnChange.SetActive(true);
        m_PopDye.SetActive(false);
        m_FittingMainLogic.OnChangeToDyeClick(EDyeType.Hair);
    }

    #endregion  
    #endregion
}
