/*
 * Shows the ranking and rewards for one entry. It lists up to five player names from the player's
 * data pool and fills reward icons for five tiers from the reward table. Awake caches inspector
 * references and subscribes to UI enable and disable events. When one of those events names this
 * panel, Init is subscribed to or unsubscribed from SMDTianDaoShengYuanRank. Init then takes a
 * 1-based entry index and fills names, placeholders, reward slots and the description.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class TianDaoShengYuanRank : ComponentBase
{
    /// <summary>
    /// Five name labels, filled in ranking order by Init.
    /// </summary>
    System.Collections.Generic.List<UILabel> m_LabelList;

    UILabel m_MiaoSuLabel;

    /// <summary>
    /// Five reward rows. Init expects each one to have a child "Grid" holding slots named "0" and
    /// "1".
    /// </summary>
    System.Collections.Generic.List<GameObject> m_GameObjectList;

    /// <summary>
    /// Atlas and quality-effect objects handed to every BenYuanItemCtrl that Init sets up.
    /// </summary>
    GameObject m_Atlas;
    GameObject m_Effect;

    private void InitAttr()
    {
        m_LabelList = new System.Collections.Generic.List<UILabel>();
        m_GameObjectList = new System.Collections.Generic.List<GameObject>();
    }

    /// <summary>
    /// Relies on the order of the attribute list: labels 0-4 are names and 5 is the description;
    /// objects 0-4 are reward rows, 5 is the atlas and 6 the effect; button 0 closes. InitAttr must
    /// run first because the lists are created there.
    /// </summary>
    private void InitInspector()
    {
        AttributeList group = this.GetAttrList();
        System.Collections.Generic.List<GameObject> gameobjlst = group.m_lstGameObj;
        System.Collections.Generic.List<UILabel> labellst = group.m_lstLabel;

        for (int i = 0; i < 5; i++)
        {
            m_LabelList.Add(labellst[i]);
        }
        m_MiaoSuLabel = labellst[5];

        for (int i = 0; i < 5; i++)
        {
            m_GameObjectList.Add(gameobjlst[i]);
        }

        m_Atlas = gameobjlst[5];
        m_Effect = gameobjlst[6];

        // Clearing before adding keeps exactly one close handler on the button.
        group.m_lstUIButton[0].onClick.Clear();
        group.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickClose));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        // Passing the root's own name subscribes Init at once, without waiting for a UIEnable
        // event.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIDisable, HandleOnDisable);
    }

    /// <summary>
    /// Enable events arrive as a name, and the method only continues when IsEqualObjName accepts
    /// it.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<int>(EEventType.SMDTianDaoShengYuanRank, Init);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.SMDTianDaoShengYuanRank, Init);
    }

    public override void Dispose()
    {
        // Drops the Init subscription before removing the enable and disable listeners themselves.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDisable, HandleOnDisable);
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(UIInfo.TianDaoShengYuanRankInfo);
    }

    public void Init(int nIndex)
    {
        // nIndex is 1-based, so index 1 reads element 0. An index of 0, or one past the list's
        // count, throws.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianDaoShengYuanRank Rank = GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[nIndex - 1];
        int i = 0;
        // Stops at five even if the ranking holds more players. i carries over into the padding
        // loop.
        for (i = 0; i < Rank.PlayerGuid.Count && i < 5; i++)
        {
            m_LabelList[i].text = Rank.PlayerName[i];
        }
        // Pads the remaining labels with a dictionary string. For example, with 3 players, labels
        // 3 and 4 get it.
        for (; i < 5; i++)
        {
            m_LabelList[i].text = StrDictionary.GetClientDictionaryString("#{1663043}");
        }
        for (int k = 0; k < 5; k++)
        {
            // The reward id is (nIndex-1)*100 + k + 1, so for nIndex 2 the rows use ids 101 to
            // 105.
            Tab_TianDaoShengYuanReward di = DataInstance<Tab_TianDaoShengYuanReward>.Instance.GetDataById((nIndex - 1) * 100 + k + 1);
            if (di == null)
            {
                Debug.LogError("TianDaoSHengYuanTab Error: Id =" + ((nIndex - 1) * 100 + k + 1));
                // A missing table row skips the hiding step below, so that row's slots keep
                // whatever they showed before.
                continue;
            }
            for (int s = 0; s < 2; s++)
            {
                // Both slots are hidden first, so only slots that receive a valid item become
                // visible.
                m_GameObjectList[k].transform.Find("Grid/" + s).gameObject.SetActive(false);
            }
            for (int j = 0; j < di.ItemIDList.Count; j++)
            {
                if (di.ItemIDList[j] > 0)
                {
                    // Only reward slots 0 and 1 exist under Grid. Entries with a zero or negative
                    // id are skipped and their slot stays hidden.
                    if (j >= 2)
                        break;

                    // 装备
                    if (di.ItemIDList[j] / 100000000 == 1)
                    {
                        // Ids from 100000000 to 199999999 (quotient 1) are shown through CItem and
                        // UIItemCtrl. All other positive ids go through BenYuanItemCtrl.
                        CItem m_CItem = new CItem();
                        m_CItem.ItemId = di.ItemIDList[j];
                        m_CItem.ItemCount = di.ItemNumList[j];
                        m_CItem.BindFlag = true;
                        
                        GameObject obj = m_GameObjectList[k].transform.Find("Grid/" + j).gameObject;
                        UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(obj);
                        obj.SetActive(true);
                        // Clear then Add leaves one click handler even when Init runs again on the
                        // same slot.
                        Ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                        Ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(Ctrl.BtnOnClick));
                        Ctrl.ChangeItem(m_CItem);
                        Ctrl.m_ShowGetPath = false;
                    }
                    else
                    {
                        GameObject obj = m_GameObjectList[k].transform.Find("Grid/" + j).gameObject;
                        BenYuanItemCtrl Ctrl = CheckAndAddComp<BenYuanItemCtrl>(obj);
                        obj.SetActive(true);
                        Ctrl.SetAtlasPrefab(m_Atlas);
                        Ctrl.SetQualityEffectPrefab(m_Effect);
                        Ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                        Ctrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(Ctrl.OnBtnOnClic));
                        Ctrl.ChangeItem(di.ItemIDList[j]);
                        Ctrl.IsShowBtn(false);
                        m_GameObjectList[k].transform.Find("Grid/" + j.ToString() + "/" + "ItemCountTxt").GetComponent<UILabel>().text = di.ItemNumList[j].ToString();
                        // A count of exactly 1 shows empty text. Any other count shows the number,
                        // so 5 shows "5".
                        if(di.ItemNumList[j] != 1)
                        {
                            m_GameObjectList[k].transform.Find("Grid/" + j.ToString() + "/" + "ItemCountTxt").GetComponent<UILabel>().text = di.ItemNumList[j].ToString();
                        }
                        else
                        {
                            m_GameObjectList[k].transform.Find("Grid/" + j.ToString() + "/" + "ItemCountTxt").GetComponent<UILabel>().text = "";
                        }
                        Ctrl.SetGetPath(false);
                    }
                }
            }
            // Repositions after slots were toggled, so only the visible ones are laid out.
            m_GameObjectList[k].transform.Find("Grid").GetComponent<UIGrid>().Reposition();
        }
        m_MiaoSuLabel.text = StrDictionary.GetClientDictionaryString("#{190002}");
    }
}
