/*
 * Represents one slot of the bottom-right function menu. InitItem binds a Tab_BottomRightMenu row
 * to it, setting the icon and object name, then refreshes the slot's red dot. The row's ID drives
 * two switches: one maps it to red-point IDs in the UpAndRedPointManager lists, and the other maps
 * a click to the panel or manager call it opens. The red dot listens for UpdateBottomMenuRedPoint
 * while the UI is open. The row with ID 15 also listens for FittingAvatarPopupLoaded to show a
 * bubble, which its click hides again.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;

public class FunctionMenuItem : ComponentBase
{
    private UISprite m_FuncIcon;
    private GameObject m_RedPoint;
    private GameObject m_AvatarPaoPao;
    /// <summary>
    /// Row bound by InitItem. Until then it is null, which makes both the red-point refresh and
    /// clicks do nothing.
    /// </summary>
    private Tab_BottomRightMenu m_MenuData;
    public int Index { get; set; }

    /// <summary>
    /// Registers the red-point handler at once for this object's own name, plus listeners that add
    /// and remove that handler as matching UI opens and closes.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnOpenUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnCloseUI, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (!this.IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.UpdateBottomMenuRedPoint, UpdateBottomMenuRedPoint);
    }

    private void HandleOnDisable(string str)
    {
        if (!this.IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateBottomMenuRedPoint, UpdateBottomMenuRedPoint);
    }

    /// <summary>
    /// Removes the FittingAvatarPopupLoaded handler that InitItem adds for ID 15. Dispose calls
    /// this as its last step.
    /// </summary>
    private void OnDestroy()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.FittingAvatarPopupLoaded, AvatarPaoPao);
    }

    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnOpenUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnCloseUI, HandleOnDisable);
        OnDestroy();
    }

    /// <summary>
    /// InitItem calls this again on every bind. Clearing onClick before adding MenuBtnOnClick
    /// leaves exactly one click handler on the button, instead of one more per refresh.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attributelist = GetAttrList();
        var lst = attributelist.m_lstGameObj;
        m_FuncIcon = lst[0].GetComponent<UISprite>();
        m_RedPoint = lst[1];
        m_AvatarPaoPao = lst[2];
        attributelist.m_lstUIButton[0].onClick.Clear();
        attributelist.m_lstUIButton[0].onClick.Add(new EventDelegate(MenuBtnOnClick));
        
    }

    public void InitItem(Tab_BottomRightMenu vData, int nIndex)
    {
        InitInspector();
        m_MenuData = vData;
        Index = nIndex;
        m_FuncIcon.spriteName = m_MenuData.Icon;
        // The GameObject takes the row's Name, so its name changes whenever the slot is rebound to
        // another row.
        this.rootObj.transform.name = m_MenuData.Name;
        // Only the row with ID 15, whose click opens the fitting UI, listens for the popup-loaded
        // event that shows the bubble.
        if (vData.ID == 15)
        {
            CEventManager.Instance.RegisterEvent(EEventType.FittingAvatarPopupLoaded, AvatarPaoPao);
        }
        // Refreshes the dot at once, so a rebound slot does not keep the previous row's dot state.
        UpdateBottomMenuRedPoint();
    }

    /// <summary>
    /// Starts hidden and turns visible if any red-point ID linked to this row is present. For
    /// example, ID 20 lights for 25 or 26 in OtherRedPointList, and ID 7 also lights for 1 in
    /// UpAndRedPointList.
    /// </summary>
    void UpdateBottomMenuRedPoint()
    {
        if (m_MenuData != null)
        {
            List<int> otherRedPointList = GameManager.gameManager.UpAndRedPointManager.OtherRedPointList;
            List<int> redPointList = GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList;
            bool visible = false;
            switch (m_MenuData.ID)
            {
                // ID 2 checks five entries of OtherRedPointList plus the
                // GameManager.PeiShiOpRedPoint flag, and any one of them shows the dot.
                case 2:
                    if (otherRedPointList.Contains(2))
                    {
                        visible = true;
                    }
                    if (otherRedPointList.Contains(13))
                    {
                        visible = true;
                    }
                    if (otherRedPointList.Contains(15))
                    {
                        visible = true;
                    }
                    if (otherRedPointList.Contains(21))
                    {
                        visible = true;
                    }
                    if (otherRedPointList.Contains(23))
                    {
                        visible = true;
                    }
                    if (GameManager.PeiShiOpRedPoint)
                    {
                        visible = true;
                    }
                    break;
                case 3:
                    if (otherRedPointList.Contains(9))
                    {
                        visible = true;
                    }
                    break;
                case 4:
                    if (otherRedPointList.Contains(14))
                    {
                        visible = true;
                    }
                    break;
                case 5:
                    if (otherRedPointList.Contains(7))
                    {
                        visible = true;
                    }
                    break;
                case 6:
                    if (otherRedPointList.Contains(5))
                    {
                        visible = true;
                    }
                    break;
                case 7:
                    if (otherRedPointList.Contains(11) || redPointList.Contains(1))
                    {
                        visible = true;
                    }
                    break;
                case 8:
                    if (otherRedPointList.Contains(12))
                    {
                        visible = true;
                    }
                    break;

                case 9:
                    if (otherRedPointList.Contains(4))
                        visible = true;
                    break;
                case 10:
                    if (otherRedPointList.Contains(0))
                    {
                        visible = true;
                    }
                    break;
                case 11:
                    if (otherRedPointList.Contains(6))
                    {
                        visible = true;
                    }
                    break;
                case 12:
                    if (otherRedPointList.Contains(3))
                    {
                        visible = true;
                    }
                    break;
                case 13:
                    if (otherRedPointList.Contains(16))
                    {
                        visible = true;
                    }
                    break;
                case 15:
                    if(otherRedPointList.Contains(17))
                    {
                        visible = true;
                    }
                    break;
                case 16:
                    if (otherRedPointList.Contains(18))
                    {
                        visible = true;
                    }
                    break;
                case 17:
                    if (otherRedPointList.Contains(20))
                    {
                        visible = true;
                    }
                    break;
                case 18:
                    if (otherRedPointList.Contains(22))
                    {
                        visible = true;
                    }

                    break;
                case 19:
                    if (otherRedPointList.Contains(24))
                    {
                        visible = true;
                    }

                    break;
                case 20:
                    if (otherRedPointList.Contains(25) || otherRedPointList.Contains(26))
                    {
                        visible = true;
                    }
                    break;
                // ID 1, and any ID without a case such as 14 or 21, leaves visible false, so the
                // dot is hidden.
                case 1: break;
            }

            // Applied on every call, so the dot turns off again once its red-point ID leaves the
            // list.
            m_RedPoint.SetActive(visible);
        }
    }

    /// <summary>
    /// Dispatches on the bound row's ID. IDs without a case do nothing, and a click before InitItem
    /// is ignored.
    /// </summary>
    public void MenuBtnOnClick()
    {
        if (m_MenuData != null)
        {
            switch (m_MenuData.ID)
            {
                case 1:
                    this.GameSetBtnOnClick();
                    break;
                case 2:
                    this.PersionBtnOnClick();
                    break;
                case 3:
                    this.SkillBtnOnClick();
                    break;
                case 4:
                    this.HeChengBtnOnClick();
                    break;
                case 5:
                    this.WingBtnOnClick();
                    break;
                case 6:
                    this.ZuoJiBtnOnClick();
                    break;
                case 7:
                    this.LingPuBtnOnClick();
                    break;
                case 8:
                    this.EquipBtnOnClick();
                    break;
                case 9:
                    this.ShenWenBtnOnClick();
                    break;
                case 10:
                    this.RealmBtnOnClick();
                    break;
                case 11:
                    this.CardBtnOnClick();
                    break;
                case 12:
                    // The guild entry does nothing while Utils.IsInOtherWorld() returns true.
                    if (!Utils.IsInOtherWorld())
                    {
                        this.GuildBtnOnClick();
                    }
                    break;
                case 13:
                    this.BloodBtnOnClick();
                    break;
                case 14:
                    UIManager.ShowUI(UIPanelId.DiamondCompoundTrialPanel);
                    break;
                case 15:
                    this.FittingBtnOnClick();
                    break;
                case 16:
                    this.ShenShouBtnOnClick();
                    break;
                case 17:
                    this.BenYuanBtnOnClick();
                    break;
                case 18:
                    this.JieYuanBtnOnClick();
                    break;
                case 19:
                    this.StarSoulBtnOnClick();
                    break;
                case 20:
                    this.DiamondBtnOnClick();
                    break;
                case 21:
                    this.XingZhangBtnOnClick();
                    break;
            }
        }
    }

    private void GameSetBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.GameSetPanel);
    }

    private void PersionBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.PersionPanel);
    }

    private void SkillBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.SkillPanel);
    }

    private void HeChengBtnOnClick()
    {
        // Passes OnShowHeChengPanel as the show callback, so the compound panel's start is hooked
        // once the UI exists.
        UIManager.ShowUI(UIPanelId.HeChengPanel, OnShowHeChengPanel);
    }

    /// <summary>
    /// Looks the panel up again instead of reading the callback arguments. It adds
    /// DiamondCompoundPanel if missing and sets SetNormalCompoundParams as the start delegate; if
    /// no panel is found, it does nothing.
    /// </summary>
    private void OnShowHeChengPanel(bool bSucc, params object[] param)
    {
        var go = UIManager.GetUIByUIInfo(UIPanelId.HeChengPanel);
        if (go != null)
        {
            var logic = this.CheckAndAddComp<DiamondCompoundPanel>(go);
            logic.SetNormalOnStartDelegate(SetNormalCompoundParams);
        }
    }

    /// <summary>
    /// Runs as the start delegate set in OnShowHeChengPanel, sending DiamondCompoundStart with -1
    /// and true.
    /// </summary>
    void SetNormalCompoundParams()
    {
        CEventManager.Instance.FireEvent<int, bool>(EEventType.DiamondCompoundStart, -1, true);
    }

    private void WingBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.WingPanel);
    }

    private void ZuoJiBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.ZuoJiPanel);
    }

    private void LingPuBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.LingVinPanel);
    }

    private void EquipBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.EquipPanel);
    }

    private void ShenWenBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.ShenWenPanel);
    }

    private void RealmBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.RealmPanel);
    }

    private void CardBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.CardPanel);
    }

    /// <summary>
    /// Requests the guild blessing info on every click, then branches on GuildId. A value of -1
    /// opens the list of all guilds, with GetAllGuildDataMsg as the show callback. Any other value
    /// requests the current guild's data without showing a panel here.
    /// </summary>
    private void GuildBtnOnClick()
    {
        GameManager.gameManager.GuildManager.GetGuildBlessInfoMsg();
        if (GameManager.gameManager.PlayerDataPool.GuildId == -1)
        {
            UIManager.ShowUI(UIPanelId.GuildShowAll, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
        }
        else
        {
            GameManager.gameManager.GuildManager.GetCurGuildDataMsg(GameManager.gameManager.PlayerDataPool.GuildId);
        }
    }

    private void BloodBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.BloodUpPanel);
    }

    /// <summary>
    /// Shows the bubble when FittingAvatarPopupLoaded fires; FittingBtnOnClick hides it again.
    /// </summary>
    private void AvatarPaoPao()
    {
        if (m_AvatarPaoPao != null)
        {
            m_AvatarPaoPao.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the bubble, if it is showing, before opening the fitting UI.
    /// </summary>
    private void FittingBtnOnClick()
    {
        if (m_AvatarPaoPao != null && m_AvatarPaoPao.activeSelf)
        {
            m_AvatarPaoPao.SetActive(false);
        }

        Singleton<FittingManager>.Instance.ShowFittingUI();
    }

    private void ShenShouBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.ShenShouPanel);
    }
    public void BenYuanBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.GeminateSkillLevelPanel);
    }
    public void JieYuanBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.EquipRefinePanel);
    }

    public void StarSoulBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.StarSoulPanel);
    }

    public void DiamondBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.DiamondCompoundPanel);
    }

    void XingZhangBtnOnClick()
    {
        UIManager.ShowUI(UIPanelId.WingRuleSetPanel);
    }
    
}
