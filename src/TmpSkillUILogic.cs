/*
 * Shows the player's temporary skills as a grid of buttons with cooldown overlays. InitSkillList
 * rebuilds the grid from PlayerDataPool.TmpSkillInfo whenever a skill data event fires, and names
 * each button after its skill id. UpdateCd parses that name every frame to find the skill, and
 * UseSkill parses it to cast. TmpSkillCD holds, from the last rebuild, whether each skill was
 * cooling, and UpdateCd compares it with the live cooldown to choose how to draw.
 */
using System.Collections.Generic;
using UnityEngine;


class TmpSkillUILogic : ComponentBase
{
    private Dictionary<int, Shark.OwnSkillData> TmpSkillInfo
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.TmpSkillInfo;
        }
    }

    private UIGrid TmpSkillList;

    private GameObject SkillItem;

    /// <summary>
    /// Maps a skill id to whether that skill had CDTime above zero at the last rebuild;
    /// InitSkillList rebuilds it from scratch.
    /// </summary>
    private Dictionary<int, bool> TmpSkillCD;

    private void InitAttr()
    {
        TmpSkillCD = new Dictionary<int, bool>();
    }

    private void InitInspector()
    {
        var attr = GetAttrList();
        var gos = attr.m_lstGameObj;
        TmpSkillList = gos[0].GetComponent<UIGrid>();
        SkillItem = gos[1];
        UIEventListener.Get(SkillItem).onClick = UseSkill;
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        // Calls HandleOnEnable with the root's own name so the data subscriptions are made now,
        // and builds the grid. It then listens for enable and disable events to add or remove
        // those subscriptions later.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.UE_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UE_ON_DISABLE, HandleOnDisable);
    }

    void Start()
    {
        InitSkillList();
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_SKILL_DATA, InitSkillList);
        CEventManager.Instance.RegisterEvent(EEventType.UPDATE_TMPSKILL_DATA, InitSkillList);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_SKILL_DATA, InitSkillList);
        CEventManager.Instance.UnRegisterEvent(EEventType.UPDATE_TMPSKILL_DATA, InitSkillList); 
    }

    void FixedUpdate()
    {
        UpdateSkillCd();
    }

    public override void Update()
    {
        FixedUpdate();
    }

    public override void Dispose()
    {
        // Drops the data subscriptions first, then the enable and disable listeners themselves.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UE_ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UE_ON_DISABLE, HandleOnDisable);
    }

    private void InitSkillList()
    {
        int index = 0;
        TmpSkillCD.Clear();
        foreach (var id in TmpSkillInfo.Keys)
        {
            // Records whether the skill is cooling right now; UpdateCd uses this snapshot to pick
            // its branch.
            TmpSkillCD.Add(id, TmpSkillInfo[id].CDTime > 0 ? true : false);
            GameObject item = null;
            // Existing grid children are reused by position, and the template is cloned only when
            // the grid has fewer children than skills.
            if (index < TmpSkillList.transform.childCount)
            {
                item = TmpSkillList.transform.GetChild(index).gameObject;
            }
            if (item == null)
            {
                item = GameObject.Instantiate(SkillItem);
                UIEventListener.Get(item).onClick = UseSkill;
            }

            item.SetActive(true);
            // The name carries the skill id that UpdateCd and UseSkill parse back; a name that is
            // not a number makes both of them return early.
            item.name = id.ToString();
            Transform tr = item.transform;
            tr.parent = TmpSkillList.transform;
            tr.localPosition = Vector3.zero;
            tr.localRotation = Quaternion.identity;
            tr.localScale = Vector3.one;
            UpdateCd(item);
            index++;
        }

        //Òþ²Ø¶àÓàµÄ
        for (int i = index; i < TmpSkillList.transform.childCount; ++i)
        {
            // Children beyond the current skill count stay in the grid but are hidden, and
            // UpdateCd skips inactive children.
            TmpSkillList.transform.GetChild(i).gameObject.SetActive(false);
        }

        TmpSkillList.repositionNow = true;
    }


    void UpdateSkillCd()
    {
        for (int i = 0; i < TmpSkillList.transform.childCount; i++)
        {
            UpdateCd(TmpSkillList.transform.GetChild(i).gameObject);
        }
    }

    void UpdateCd(GameObject go)
    {
        // Each of these checks returns without drawing, so a hidden button, a name that is not a
        // number or an id missing from either dictionary leaves the button unchanged.
        if (!go.activeSelf) return;
        int dataId = -1;
        if (!int.TryParse(go.name, out dataId))
        {
            return;
        }
        if (!TmpSkillInfo.ContainsKey(dataId))
        {
            return;
        }
        if (!TmpSkillCD.ContainsKey(dataId))
        {
            return;
        }
        Transform tr = null;
        // The skill is not cooling now and was not cooling at the last rebuild, so every overlay
        // part is hidden.
        if (TmpSkillInfo[dataId].CDTime <= 0 && !TmpSkillCD[dataId])
        {
            tr = go.transform.Find("Mask");
            if (tr != null)
                tr.gameObject.SetActive(false);
            tr = go.transform.Find("CDEffect");
            if (tr != null)
                tr.gameObject.SetActive(false);
            tr = go.transform.Find("CDIcon");
            if (tr != null)
                tr.gameObject.SetActive(false);
            tr = go.transform.Find("Label");
            if (tr != null)
            {
                tr.gameObject.SetActive(false);
                return;
            }
        } else if (TmpSkillInfo[dataId].CDTime > 0 && TmpSkillCD[dataId])
        {
            // The skill is cooling now and was cooling at the last rebuild, so the overlays are
            // shown and updated with the remaining cooldown.
            float CdPercent = 0;
            tr = go.transform.Find("Mask");
            if (tr != null)
                tr.gameObject.SetActive(true);
            tr = go.transform.Find("CDIcon");
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
                var sprite = tr.GetComponent<UISprite>();
                if (sprite != null)
                {
                    // The fill is the remaining share, CDTime over Duration, and it is 0 when
                    // Duration is not positive.
                    CdPercent = TmpSkillInfo[dataId].Duration > 0 ? TmpSkillInfo[dataId].CDTime/TmpSkillInfo[dataId].Duration : 0;
                    sprite.fillAmount = CdPercent;
                }
            }

            tr = go.transform.Find("CDEffect");
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
                // The effect turns against the remaining fill: a fill of 0.25 gives a rotation of
                // -270 degrees about the Z axis.
                tr.localRotation = Quaternion.AngleAxis(-(1 - CdPercent) * 360f, Vector3.forward);
            }

            tr = go.transform.Find("Label");
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
                UILabel lab = tr.GetComponent<UILabel>();
                if (lab != null)
                {
                    UIManager.SetLabel(lab, (TmpSkillInfo[dataId].CDTime/1000 + 1).ToString());
                    return;
                }
            }
        }
        else 
        {
            //CD-State
            float CdPercent = 0;
            // The live state and the snapshot disagree, so the fill, rotation and label are
            // updated but no part is shown or hidden.
            tr = go.transform.Find("CDIcon");
            if (tr != null)
            {
                var sprite = tr.GetComponent<UISprite>();
                if (sprite != null)
                {
                    CdPercent = TmpSkillInfo[dataId].Duration > 0 ? TmpSkillInfo[dataId].CDTime / TmpSkillInfo[dataId].Duration : 0;
                    sprite.fillAmount = CdPercent;
                }
            }

            tr = go.transform.Find("CDEffect");
            if (tr != null)
            {
                tr.localRotation = Quaternion.AngleAxis(-(1 - CdPercent) * 360f, Vector3.forward);
            }

            tr = go.transform.Find("Label");
            if (tr != null)
            {
                UILabel lab = tr.GetComponent<UILabel>();
                if (lab != null)
                {
                    UIManager.SetLabel(lab, (TmpSkillInfo[dataId].CDTime / 1000 + 1).ToString());
                }
            }
        }
    }

    public void UseSkill(GameObject vBtn)
    {
        // Does nothing while there is no main player or when the button name is not a number;
        // otherwise the id goes to UseSkillOpt together with the button object.
        Games.LogicObj.Obj_MainPlayer mainPlayer = ObjManager.GetInstance().MainPlayer;
        if (mainPlayer == null) return;
        int dataId = -1;
        if (!int.TryParse(vBtn.name, out dataId))
        {
            return;
        }
        mainPlayer.UseSkillOpt(dataId, vBtn);
    }
}
