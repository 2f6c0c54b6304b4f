/*
 * Shows the "new star soul obtained" panel: on Awake it binds its widgets from the root's
 * AttributeList, spawns two decorative effects, and subscribes to ShowGetNewStarSoul only while
 * the root object is the one being enabled. A ShowGetNewStarSoul event carries an id and a
 * callback. Init turns the id into the character model through three table lookups, fills the name
 * and description, plays the sound and keeps the callback. The close button later invokes the
 * callback and closes the panel.
 */
using UnityEngine;
using Shark;

public class GetNewStarSoulUILogic : ComponentBase
{
    UIModel MountModel;
    GameObject GetEffectPrefab;
    Transform GetEffectParent;
    GameObject LingQuEff;
    UILabel GetNewName;
    UILabel GetNewDesc;
    AttributeList m_attrlist;
    /// <summary>
    /// Callback received with the show event, stored only after Init's lookups all succeed; invoked
    /// once per close click.
    /// </summary>
    VoidDel m_del;
    public override void Awake()
    {
        InitBing();
        GameObject.Instantiate(GetEffectPrefab, GetEffectParent);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_01", LingQuEff, 0, "BG_UI_lingqu_01");
        // Called directly because the root may already be enabled before the enable listener
        // exists, so ShowGetNewStarSoul is subscribed at once.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGameObjectEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnGameObjectDisable, HandleOnDisable);
    }
    public override void Dispose()
    {
        // Mirrors Awake: drops the ShowGetNewStarSoul subscription before removing the enable and
        // disable listeners that manage it.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGameObjectEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnGameObjectDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int, VoidDel>(EEventType.ShowGetNewStarSoul, Init);
    }

    void HandleOnDisable(string str)
    {
        if (IsEqualObjName(str) == false)
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, VoidDel>(EEventType.ShowGetNewStarSoul, Init);
    }

    /// <summary>
    /// Slots follow the prefab's AttributeList order: 0 model holder, 1 effect prefab, 2 effect
    /// parent, 3 name label, 4 description label, 5 claim-effect anchor; button 0 closes the panel.
    /// </summary>
    void InitBing()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        MountModel = CheckAndAddComp<UIModel>(m_attrlist.m_lstGameObj[0], true);
        GetEffectPrefab = m_attrlist.m_lstGameObj[1];
        GetEffectParent = m_attrlist.m_lstGameObj[2].transform;
        LingQuEff = m_attrlist.m_lstGameObj[5];
        GetNewName = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        GetNewDesc = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseGetNewMountPanelBtnClick));
    }

    void Init(int nMountId, VoidDel del)
    {
        // Guards against the event arriving before InitBing has bound the labels.
        if (GetNewName == null)
        {
            return;
        }
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = true;
        Tab_XingHunUnitBase unitBase = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(nMountId);
        if (unitBase == null)
        {
            return;
        }
        int xingHunId = -1;
        // Worked example: MenPai 25 gives 25/10-1 = 1, which is in range; MenPai 5 gives -1 and
        // MenPai 50 gives 4, both out of range, so the lookup below uses -1.
        int menpai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1;
        if (menpai >= 0 && menpai <= 3)
        {
            xingHunId = unitBase.CharXingHunId;
        }

        Tab_CharXingHun xingHunInfo = DataInstance<Tab_CharXingHun>.Instance.GetDataById(xingHunId);
        if (xingHunInfo == null)
        {
            return;
        }

        Tab_CharModel charModelInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(xingHunInfo.CharModelId);
        if (charModelInfo == null)
        {
            return;
        }

        string modelPath = "Prefab/Model/" + charModelInfo.ResPath;
        MountModel.ShowUIModel(modelPath, xingHunInfo.UIModel);
        UIManager.SetLabel(GetNewName, unitBase.Name);
        UIManager.SetLabel(GetNewDesc, StrDictionary.GetClientDictionaryString("#{" + unitBase.UnlockDescStrId + "}"));

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)eFixedSoundID.GETNEW_STARSOUL);

        // Set last, so any failed lookup above leaves the previous callback in place.
        m_del = del;
    }
    /// <summary>
    /// Parameterless callback type passed along with ShowGetNewStarSoul.
    /// </summary>
    public delegate void VoidDel();

    public void OnCloseGetNewMountPanelBtnClick()
    {
        if (m_del != null)
        {
            // Runs the caller's continuation before the panel closes.
            m_del();
        }
        UIManager.CloseUI(UIInfo.GetNewStarSoulUIPanel);
    }

}
