/*
 * Shows the panel announcing a newly obtained pet mount. Awake binds the widgets from the root
 * AttributeList, spawns the effect prefab under its parent and subscribes Init to the
 * show-new-mount event, which Dispose later unsubscribes. When the event fires with a mount id and
 * a callback, Init walks the PetMount, CharMount and CharModel tables, shows the model, fills the
 * labels, plays a sound and stores the callback. The close button runs that stored callback and
 * then closes the UI.
 */
using UnityEngine;
using ixlavo.hotfix;
using Shark;
using Games.GlobeDefine;

public class GetNewPetMountUILogic : ComponentBase
{
    public delegate void VoidDel();

    UIModel MountModel;
    GameObject GetEffectPrefab;
    Transform GetEffectParent;
    UILabel GetNewName;
    UILabel GetNewDesc;
    AttributeList m_attrlist;

    VoidDel m_del;

    public override void Awake()
    {
        MountModel = null;
        GetEffectPrefab = null;
        GetEffectParent = null;
        GetNewName = null;
        GetNewDesc = null;

        // InitBing has to run before Instantiate, because the prefab and parent were just set to
        // null.
        InitBing();
        GameObject.Instantiate(GetEffectPrefab, GetEffectParent);

        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int, VoidDel>(EEventType.ET_OnShowGetNewMountUI, Init);
    }
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int, VoidDel>(EEventType.ET_OnShowGetNewMountUI, Init);

    }

    void InitBing()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        // Binding depends on the fixed slot order in m_lstGameObj: 0 model, 1 effect prefab, 2
        // effect parent, 3 name label, 4 description label.
        MountModel = this.CheckAndAddComp<UIModel>(m_attrlist.m_lstGameObj[0]);
        GetEffectPrefab = m_attrlist.m_lstGameObj[1];
        GetEffectParent = m_attrlist.m_lstGameObj[2].transform;
        GetNewName = m_attrlist.m_lstGameObj[3].GetComponent<UILabel>();
        GetNewDesc = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();

        // Clearing first keeps the close handler registered only once, even if binding runs again.
        m_attrlist.m_lstUIButton[0].onClick.Clear();
        EventDelegate.Add(m_attrlist.m_lstUIButton[0].onClick, OnCloseGetNewMountPanelBtnClick);
    }

    void Init(int nMountId, VoidDel del)
    {
        // This is set before any lookup, so it still applies when a lookup below fails and returns
        // early.
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = true;
        Shark.Tab_PetMount MountInfo = DataInstance<Tab_PetMount>.Instance.GetDataById(nMountId);
        // On any failed lookup, the labels and m_del keep their earlier values.
        if (MountInfo == null)
        {
            return;
        }

        Shark.Tab_CharMount CharMount = DataInstance<Tab_CharMount>.Instance.GetDataById(MountInfo.ModelID);
        if (CharMount == null)
        {
            return;
        }

        Shark.Tab_CharModel CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(CharMount.ModelId);
        if (CharModel == null)
        {
            return;
        }

        var path = "Prefab/Model/" + CharModel.ResPath;
        MountModel.ShowUIModel(path, CharMount.UIModelId, -1);
        
        UIManager.SetLabel(GetNewName, MountInfo.Name);
        // The description id is wrapped as a dictionary key, so id 5 becomes "#{5}" before it is
        // looked up.
        UIManager.SetLabel(GetNewDesc, StrDictionary.GetClientDictionaryString("#{" + MountInfo.UnlockDescStrId + "}"));
        //播放音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22024);

        m_del = del;
    }

    public void OnCloseGetNewMountPanelBtnClick()
    {
        // The callback runs before the UI is closed.
        if(m_del != null)
        {
            m_del();
        }
        UIManager.CloseUI(EUIID.UI_GetNewMount_Text);
    }
}
