/*
 * Shows a choice dialog for entering a JuHun copy scene and sends the player's pick to the server
 * as a CG_JuHunCopyScene_Ask with AskType 2. Awake binds the AttributeList entries and then hooks
 * up the buttons. It chooses the text and icon set by comparing the stored stage with the recorded
 * maximum layer. It also loads the auto check mark from mission data. The check mark's visible
 * state, kept in step with bFlag by GouXuanBtn, decides the TowerType each button sends.
 */
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class TipJuHunZhaoHuan : ComponentBase
{
    public override void Awake()
    {
        this.bFlag = false;
        // Assigned before its first use below, so any value set on the component is replaced here.
        this.AutoMD = 449;
        this.InitBind();
        this.InitClick();
        int stage = GameManager.gameManager.PlayerDataPool.JuHunCSData.Stage;
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_JuHunMaxLayer);
        // The check starts ticked only when that mission data value is exactly 1.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)this.AutoMD) == 1)
        {
            this.bFlag = true;
        }
        else
        {
            this.bFlag = false;
        }
        // A stage above the recorded maximum layer shows the #{86006} text and the yuanbao and
        // mojing objects. Otherwise the #{86005} text and the no variants are shown.
        if (stage > missionDataById)
        {
            this.m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{86006}", new object[0]);
            this.m_yuanbao.SetActive(true);
            this.m_mojing.SetActive(true);
            this.m_noyuanbao.SetActive(false);
            this.m_nomojing.SetActive(false);
        }
        else
        {
            this.m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{86005}", new object[0]);
            this.m_yuanbao.SetActive(false);
            this.m_mojing.SetActive(false);
            this.m_noyuanbao.SetActive(true);
            this.m_nomojing.SetActive(true);
        }
        this.m_Gou.SetActive(this.bFlag);
    }

    public override void Dispose()
    {
        this.m_Gou = null;
        this.m_DicInfo = null;
        this.m_yuanbao = null;
        this.m_mojing = null;
        this.m_noyuanbao = null;
        this.m_nomojing = null;
        this.m_attrlist = null;
    }

    private void InitClick()
    {
        // Requires InitBind to have run first, since it reads m_attrlist. Buttons 0, 4 and 5 all
        // close the dialog. Button 1 toggles the check, and buttons 2 and 3 pick the yuanbao and
        // no-yuanbao options.
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[0].gameObject).onClick = new UIEventListener.VoidDelegate(this.CloseBtn);
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[1].gameObject).onClick = new UIEventListener.VoidDelegate(this.GouXuanBtn);
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[2].gameObject).onClick = new UIEventListener.VoidDelegate(this.YuanBaoBtn);
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[3].gameObject).onClick = new UIEventListener.VoidDelegate(this.NoYuanBaoBtn);
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[4].gameObject).onClick = new UIEventListener.VoidDelegate(this.CloseBtn);
        UIEventListener.Get(this.m_attrlist.m_lstUIButton[5].gameObject).onClick = new UIEventListener.VoidDelegate(this.CloseBtn);
    }

    private void InitBind()
    {
        this.m_attrlist = this.rootTransform.GetComponent<AttributeList>();
        this.m_Gou = this.m_attrlist.m_lstGameObj[0];
        this.m_DicInfo = this.m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        this.m_yuanbao = this.m_attrlist.m_lstGameObj[2];
        this.m_mojing = this.m_attrlist.m_lstGameObj[3];
        this.m_noyuanbao = this.m_attrlist.m_lstGameObj[4];
        this.m_nomojing = this.m_attrlist.m_lstGameObj[5];
    }

    /// <summary>
    /// When the check is ticked, closing still sends TowerType 1 before UI 325 is closed. When it
    /// is not ticked, closing sends nothing.
    /// </summary>
    public void CloseBtn(GameObject go)
    {
        if (this.m_Gou.activeSelf)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask cg_JuHunCopyScene_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
            cg_JuHunCopyScene_Ask.AskType = 2;
            cg_JuHunCopyScene_Ask.TowerType = 1;
            NetworkSystem.Instance.SendMessage(cg_JuHunCopyScene_Ask);
        }
        UIManager.CloseUI(325, true, false, null, new object[0]);
    }

    public void GouXuanBtn(GameObject go)
    {
        // The check is set from the old flag before the flag is flipped, so both end in the same
        // state.
        this.m_Gou.SetActive(!this.bFlag);
        this.bFlag = !this.bFlag;
        // Only unticking sends a request, with TowerType 4. Ticking changes the display alone.
        if (!this.bFlag)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask cg_JuHunCopyScene_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
            cg_JuHunCopyScene_Ask.AskType = 2;
            cg_JuHunCopyScene_Ask.TowerType = 4;
            NetworkSystem.Instance.SendMessage(cg_JuHunCopyScene_Ask);
        }
    }

    public void YuanBaoBtn(GameObject go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask cg_JuHunCopyScene_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
        cg_JuHunCopyScene_Ask.AskType = 2;
        // A ticked check always sends TowerType 1, whichever option was clicked. Otherwise this
        // button sends 2.
        if (this.m_Gou.activeSelf)
        {
            cg_JuHunCopyScene_Ask.TowerType = 1;
        }
        else
        {
            cg_JuHunCopyScene_Ask.TowerType = 2;
        }
        NetworkSystem.Instance.SendMessage(cg_JuHunCopyScene_Ask);
        UIManager.CloseUI(325, true, false, null, new object[0]);
    }

    public void NoYuanBaoBtn(GameObject go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask cg_JuHunCopyScene_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask();
        cg_JuHunCopyScene_Ask.AskType = 2;
        cg_JuHunCopyScene_Ask.AskType = 2;
        // Ticked sends 1, as in YuanBaoBtn. Otherwise this button sends 3.
        if (this.m_Gou.activeSelf)
        {
            cg_JuHunCopyScene_Ask.TowerType = 1;
        }
        else
        {
            cg_JuHunCopyScene_Ask.TowerType = 3;
        }
        NetworkSystem.Instance.SendMessage(cg_JuHunCopyScene_Ask);
        UIManager.CloseUI(325, true, false, null, new object[0]);
    }

    private GameObject m_Gou;

    private UILabel m_DicInfo;

    private GameObject m_yuanbao;

    private GameObject m_mojing;

    private GameObject m_noyuanbao;

    private GameObject m_nomojing;

    private AttributeList m_attrlist;

    private bool bFlag;

    /// <summary>
    /// Used as the mission data id that holds the auto check setting. Awake sets it to 449.
    /// </summary>
    public int AutoMD;
};
