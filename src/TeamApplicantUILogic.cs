/*
 * Drives the team-applicant panel. It reads widget references from the root's AttributeList and
 * listens for applicant-form and member-info refresh events. It redraws up to three applicant
 * slots from TeamManager.LstApplicant, each with a 3D model that a TeamFakeObject renders into
 * ShowTexture. Awake must run first, because it builds TeamFakeObj and ApplicantUnitList, which
 * later calls use. Agree, refuse, clear, the events and enabling all end in ShowApplicantUser,
 * which updates and sorts the list, then shows either the empty-state widgets or the filled slots.
 * Clicks from players who are not team leader are ignored.
 */
using System;
using UnityEngine;
using Games.FakeObject;
using Shark;

public class TeamApplicantUILogic: ComponentBase
{
    /// <summary>
    /// The three applicant slots. InitAttr overwrites them with AttributeList entries 0 to 2,
    /// replacing any inspector value.
    /// </summary>
    public Transform[] ApplicantList;
    public GameObject NoMen;
    public GameObject CreateDesc;
    public GameObject ApplicantDesc;
    public UITexture ShowTexture;
    public GameObject LeaderMark;
    public GameObject ClearBtn;
    public GameObject NoTeam;
    /// <summary>
    /// Four background objects that SetListBg switches together; they are visible only while
    /// applicants exist.
    /// </summary>
    public GameObject[] MemberListBg;
    /// <summary>
    /// Template that SetApplicantItem clones once into each slot's Level child.
    /// </summary>
    public GameObject DianFengLevelPrefab;

    private TeamManager TeamManager
    {
        get
        {
            return GameManager.gameManager.TeamManager;
        }
    }

    private Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    /// <summary>
    /// Manages the per-slot applicant models. It is created in Awake and its models are released
    /// through DeleteFakeObj.
    /// </summary>
    private Games.FakeObject.TeamFakeObject          TeamFakeObj;
    /// <summary>
    /// Model data per slot, indexed like ApplicantList and created on first use; ShowMemberModel
    /// reuses an existing entry instead of allocating a new one on each refresh.
    /// </summary>
    private TeamMemberUnit[]                             ApplicantUnitList;

    public override void Awake()
    {
        InitAttr();

        TeamFakeObj = new Games.FakeObject.TeamFakeObject();
        TeamFakeObj.InitTeamFakeObject(GameManager.gameManager.ActiveScene.TeamFakeObjTrans);
        // The camera on the scene's fake-object root renders into its target texture, so putting
        // that texture on ShowTexture shows the models inside the UI.
        ShowTexture.mainTexture = GameManager.gameManager.ActiveScene.TeamFakeObjRoot.GetComponent<Camera>().targetTexture as Texture;

        ApplicantUnitList = new TeamMemberUnit[3];

        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshApplicantForm, new MyEventHandler(ShowApplicantUser));
        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshTeamMemberInfo, new MyEventHandler(ShowApplicantUser));
        // Runs the enable logic once here so the panel shows the current list as soon as it is
        // built.
        OnEnable();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshApplicantForm, new MyEventHandler(ShowApplicantUser));
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshTeamMemberInfo, new MyEventHandler(ShowApplicantUser));
        // Hides the models, then OnDestroy deletes them, before the widget references below are
        // cleared.
        OnDisable();
        OnDestroy();

        ApplicantList = null;
        NoMen                 = null;
        CreateDesc        = null;
        ApplicantDesc   = null;
        ShowTexture        = null;
        LeaderMark        = null;
        ClearBtn               = null;
        NoTeam                = null;
        MemberListBg = null;
        DianFengLevelPrefab = null;
    }

    private void InitAttr()
    {
        // The references depend on AttributeList order: game objects 0 to 2 are the slots, 3 to 9
        // are single widgets, 10 to 13 are backgrounds and 14 is the level prefab.
        AttributeList Attr             = rootObj.GetComponent<AttributeList>();
        ApplicantList              = new Transform[3];
        ApplicantList[0]      = Attr.m_lstGameObj[0].transform;
        ApplicantList[1]      = Attr.m_lstGameObj[1].transform;
        ApplicantList[2]      = Attr.m_lstGameObj[2].transform;
        NoMen                           = Attr.m_lstGameObj[3];
        CreateDesc                  = Attr.m_lstGameObj[4];
        ApplicantDesc             = Attr.m_lstGameObj[5];
        ShowTexture                 = Attr.m_lstGameObj[6].GetComponent<UITexture>();
        LeaderMark                   = Attr.m_lstGameObj[7];
        ClearBtn                         = Attr.m_lstGameObj[8];
        NoTeam                          = Attr.m_lstGameObj[9];
        MemberListBg             = new GameObject[4];
        MemberListBg[0]       = Attr.m_lstGameObj[10];
        MemberListBg[1]       = Attr.m_lstGameObj[11];
        MemberListBg[2]       = Attr.m_lstGameObj[12];
        MemberListBg[3]       = Attr.m_lstGameObj[13];
        DianFengLevelPrefab = Attr.m_lstGameObj[14];

        // Buttons 0 to 5 come in agree/refuse pairs (0/1, 2/3, 4/5). The handlers find their slot
        // through the clicked button's parent, not through this index. Button 6 is the clear-all
        // button.
        for(int i = 0; i < 6; i+= 2)
        {
            UIEventListener.Get(Attr.m_lstUIButton[i].gameObject).onClick    = OnAgreeBtnClick;
            UIEventListener.Get(Attr.m_lstUIButton[i+1].gameObject).onClick = OnRefuseBtnClick;
        }
        EventDelegate.Add(Attr.m_lstUIButton[6].onClick, OnClearBtnClick);
    }

    public void OnEnable()
    {
        SetFakeObj(true);
        ShowApplicantUser();
        InitButton();
    }

    public void OnDisable()
    {
        SetFakeObj(false);
    }

    private void OnDestroy()
    {
        DeleteFakeObj();
    }
    
    public void OnAgreeBtnClick(GameObject go)
    {
        // The parent's name must parse as an integer, and that integer is the applicant position
        // passed to TeamManager. Clicks from non-leaders, or from a parent whose name is not
        // numeric, are ignored.
        go = go.transform.parent.gameObject;
        if (vMainPlayer == null)
        {
            return;
        }
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }
        int pos = -1;
        if (!int.TryParse(go.name, out pos))
        {
            return;
        }
        // An expired request gets no reply; the panel is only redrawn so the stale entry goes
        // away.
        if (TeamManager.IsApplicantTimeOut(pos))
        {
            ShowApplicantUser();
            return;
        }
        // The guid is read before RemoveApplicantList drops the entry. A negative guid means there
        // is no valid applicant at that position, so only the redraw happens.
        long guid = TeamManager.GetApplicantUserGuid(pos);
        TeamManager.RemoveApplicantList(pos);
        if (guid < 0)
        {
            ShowApplicantUser();
            return;
        }
        ShowApplicantUser();
        // The redraw happens before the reply is sent. This reply passes the guid with false,
        // while the refuse handler passes true.
        TeamManager.ReturnRequestJoin(guid, false);
    }

    public void OnRefuseBtnClick(GameObject go)
    {
        // Same checks in the same order as OnAgreeBtnClick; only the flag given to
        // ReturnRequestJoin differs.
        go = go.transform.parent.gameObject;
        if (vMainPlayer == null)
        {
            return;
        }
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }
        int pos = -1;
        if (!int.TryParse(go.name, out pos))
        {
            return;
        }
        if (TeamManager.IsApplicantTimeOut(pos))
        {
            ShowApplicantUser();
            return;
        }
        long guid = TeamManager.GetApplicantUserGuid(pos);
        TeamManager.RemoveApplicantList(pos);
        if (guid < 0)
        {
            ShowApplicantUser();
            return;
        }
        ShowApplicantUser();
        TeamManager.ReturnRequestJoin(guid, true);
    }

    public void OnClearBtnClick()
    {
        if (vMainPlayer == null)
        {
            return;
        }
        if (!vMainPlayer.IsTeamLeader())
        {
            return;
        }
        // Nothing is sent when the list is already empty. Otherwise the local list is cleared
        // first, then a CG_ClearApplicant message goes to the server, then the panel redraws into
        // its empty state.
        if (TeamManager.LstApplicant.Count > 0)
        {
            TeamManager.CleanUpApplicant();
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearApplicant ClearApplicant = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearApplicant();
            NetworkSystem.Instance.SendMessage(ClearApplicant);
            ShowApplicantUser();
        }
    }

    private void InitButton()
    {
        // Removes any click handlers on the slot objects themselves. The agree and refuse
        // listeners sit on child buttons and were attached through UIEventListener, so they are
        // untouched.
        for (int i = 0; i < ApplicantList.Length; i++)
        {
            UIButton Btn            = ApplicantList[i].GetComponent<UIButton>();
            if (Btn != null)
            {
                Btn.onClick.Clear();
            }
        }
    }

    private void ShowApplicantUser()
    {
        // A hidden panel skips the refresh entirely; OnEnable calls this again when the panel is
        // shown.
        if(!rootObj.activeSelf)
        {
            return;
        }

        // The counts around UpdateApplicantList make tip 1038 appear only when that update empties
        // a non-empty list, for example 2 before and 0 after. A list that was already empty shows
        // no tip.
        int nOldNum = TeamManager.LstApplicant.Count;
        TeamManager.UpdateApplicantList();
        int nNewNum = TeamManager.LstApplicant.Count;
        if(nOldNum > 0 && nNewNum == 0)
        {
            MessageTipManager.ShowTips(1038);
        }

        // Empty state: models and slots are hidden, and whether the create or the applicant
        // description shows depends on IsInTeam.
        if(TeamManager.LstApplicant.Count <= 0)
        {
            SetFakeObj(false);
            for(int i = 0; i < ApplicantList.Length; i++)
            {
                ApplicantList[i].gameObject.SetActive(false);
            }
            NoMen.SetActive(true);
            if(vMainPlayer.IsInTeam())
            {
                CreateDesc.SetActive(false);
                ApplicantDesc.SetActive(true);
                NoTeam.SetActive(false);

                SetListBg(false);
            }
            else
            {
                CreateDesc.SetActive(true);
                ApplicantDesc.SetActive(false);
                NoTeam.SetActive(true);

                SetListBg(false);
            }

            ClearBtn.SetActive(false);
            
            return;
        }

        NoMen.SetActive(false);
        NoTeam.SetActive(false);
        SetListBg(true);
        ClearBtn.SetActive(true);

        // All three slots are switched on even when there are fewer applicants; the loop below
        // blanks the unused ones.
        for(int i = 0; i < ApplicantList.Length; i++)
        {
            ApplicantList[i].gameObject.SetActive(true);
        }

        // Sorts TeamManager's own list in place, so entry i is what slot i shows. With 5
        // applicants, only the first 3 after sorting appear.
        TeamManager.LstApplicant.Sort(SortApplicantList);
        for(int i = 0; i < ApplicantList.Length; i++)
        {
            // Slots past the end of the list are blanked and their models deleted. For example,
            // with 1 applicant, slots 1 and 2 are cleared.
            if(i >= TeamManager.LstApplicant.Count)
            {
                SetApplicantItem(ApplicantList[i], null);
                DeleteMemberModel(i);
            }
            else
            {
                SetApplicantItem(ApplicantList[i], TeamManager.LstApplicant[i]);
                ShowMemberModel(i, TeamManager.LstApplicant[i]);
            }
        }
        LeaderMark.SetActive(false);

        SetFakeObj(true);
    }

    private void SetListBg(bool bActive)
    {
        for(int i = 0; i < MemberListBg.Length; i++)
        {
            MemberListBg[i].SetActive(bActive);
        }
    }

    /// <summary>
    /// Orders by combat power descending, then level descending, then earlier request first.
    /// Example: powers 500 and 300 put 500 first; with equal power, level 40 comes before 35; with
    /// power and level equal, RequestTime 10 comes before 20.
    /// </summary>
    private int SortApplicantList(GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo a, GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo b)
    {
        if(a.CombatPower != b.CombatPower)
        {
            return a.CombatPower > b.CombatPower ? -1 : 1;
        }
        else if(a.Level != b.Level)
        {
            return a.Level > b.Level ? -1 : 1;
        }
        else if(a.RequestTime != b.RequestTime)
        {
            return a.RequestTime > b.RequestTime ? 1 : -1;
        }
        return 0;
    }

    private void SetApplicantItem(Transform nTrans, GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo nInfo)
    {
        // A null entry hides every child and disables the slot's UIButton, leaving an empty frame.
        if(nInfo == null)
        {
            SetTransChildrenActive(nTrans, false);
            return;
        }

        SetTransChildrenActive(nTrans, true);
        Transform Child         = null;
        Child                   = nTrans.Find("Name");
        if(Child != null)
        {
            UIManager.SetLabel(Child.GetComponent<UILabel>(), nInfo.UserName);
        }
        Child                   = nTrans.Find("Level");
        if(Child != null)
        {
            GameObject go       = null;
            // The prefab is cloned only on the first fill. Later refreshes reuse child 0, so
            // whatever sits first under Level is treated as the level display.
            if(Child.childCount <= 0)
            {
                go              = GameObject.Instantiate(DianFengLevelPrefab, Child) as GameObject;
            }
            else
            {
                go              = Child.GetChild(0).gameObject;
            }
            DianFengLevelLogic LevelLogic = CheckAndAddComp<DianFengLevelLogic>(go, true, null);
            LevelLogic.SetLevel(nInfo.Level, true, 16, ColorManager.ItemQualityColor[2]);
        }
        Child                   = nTrans.Find("VIP");
        if(Child != null)
        {
            // The label reads like V3, and the node is hidden when the VIP level is 0 or below.
            UIManager.SetLabel(Child.GetComponent<UILabel>(), "V" + nInfo.VipLvl);
            Child.gameObject.SetActive(nInfo.VipLvl > 0);
        }
        Child                   = nTrans.Find("Realm");
        if(Child != null)
        {
            UIManager.SetSprite(Child.GetComponent<UISprite>(), UITool.GetJingJieSprite(nInfo.Realm));
        }
        Child                   = nTrans.Find("MenPai");
        if(Child != null)
        {
            UIManager.SetSprite(Child.GetComponent<UISprite>(), ixlavo.hotfix.Utils.GetTeamMemPaiSprite(nInfo.MenPai));
        }
        Child                   = nTrans.Find("Combat");
        if(Child != null)
        {
            Child.gameObject.SetActive(true);
            UIManager.SetLabel(Child.GetComponent<UILabel>(), nInfo.CombatPower.ToString());
        }
        // An applicant row shows its answer buttons and switches off the other markers below
        // (leader, mask, add, scene, quit, kick and the rest), so none of them stays visible from
        // an earlier state.
        Child                   = nTrans.Find("AgreeBtn");
        if(Child != null)
        {
            Child.gameObject.SetActive(true);
        }
        Child                   = nTrans.Find("RefuseBtn");
        if(Child != null)
        {
            Child.gameObject.SetActive(true);
        }
        Child                   = nTrans.Find("LeaderMask");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("Mask");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("Add");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("OutLine");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("SameScene");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("OtherScene");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("Quit");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("Kick");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
        Child                   = nTrans.Find("AddMember");
        if(Child != null)
        {
            Child.gameObject.SetActive(false);
        }
    }

    private void ShowMemberModel(int nPos, GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo nInfo)
    {
        // Only positions 0 to 2 have a unit; any other position is ignored.
        if(nPos < 0 || nPos >= ApplicantUnitList.Length)
        {
            return;
        }

        if(ApplicantUnitList[nPos] == null)
        {
            ApplicantUnitList[nPos] = new TeamMemberUnit();
        }
        ApplicantUnitList[nPos].InitInfo(nInfo);
        TeamFakeObj.InitTeamMemberModel(nPos, ApplicantUnitList[nPos]);
    }

    private void DeleteMemberModel(int nPos)
    {
        TeamFakeObj.DeleteTeamMemberModel(nPos);
    }

    private void SetFakeObj(bool nActive)
    {
        // The scene's fake-object root, the UI texture and all models are switched together in one
        // call.
        if(nActive)
        {
            GameManager.gameManager.ActiveScene.ShowTeamFakeObj();
            ShowTexture.gameObject.SetActive(true);
            TeamFakeObj.SetAllModel(true);
        }
        else
        {
            GameManager.gameManager.ActiveScene.HideTeamFakeObj();
            ShowTexture.gameObject.SetActive(false);
            TeamFakeObj.SetAllModel(false);
        }
    }
    
    private void DeleteFakeObj()
    {
        // Hides everything before deleting the models, so the render root and texture are off once
        // the models are gone.
        SetFakeObj(false);
        TeamFakeObj.DeleteAllModel();
    }

    private void SetTransChildrenActive(Transform t, bool bActive)
    {
        // Only direct children are toggled; deeper descendants keep their own active flags but
        // follow their parent's visibility.
        for(int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.SetActive(bActive);
        }
        UIButton UI             = t.GetComponent<UIButton>();
        if(UI != null)
        {
            UI.isEnabled        = bActive;
        }
    }
}
