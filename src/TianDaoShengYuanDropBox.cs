/*
 * Shows a preview of the reward items for one stage of the event. Awake binds the widgets from the
 * attribute list and listens for show and hide events. While the object named by rootObj is shown,
 * it also listens for an init event carrying a stage index, and Init then fills the grid. Init
 * reads the stage's description and reward rows, removes earlier cells, and clones the template
 * m_Item once per item, choosing one of two item controllers by the item id.
 */
using System;
using Shark;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 天道盛宴掉落包预览
/// </summary>
public class TianDaoShengYuanDropBox : ComponentBase
{
    public UILabel m_MiaoSuLabel;

    public UIGrid m_Grid;

    /// <summary>
    /// Template cell cloned for each item; it stays in the grid and is skipped when old cells are
    /// removed.
    /// </summary>
    public GameObject m_Item;

    /// <summary>
    /// Atlas and effect prefabs handed to each BenYuanItemCtrl cell.
    /// </summary>
    private GameObject m_Atlas;

    private GameObject m_Effect;

    private void InitInspector()
    {
        AttributeList list = GetAttrList();

        m_MiaoSuLabel = list.m_lstLabel[0];
        m_Grid = list.m_lstGameObj[0].GetComponent<UIGrid>();
        m_Item = list.m_lstGameObj[1];
        m_Atlas = list.m_lstGameObj[2];
        m_Effect = list.m_lstGameObj[3];
        list.m_lstUIButton[0].onClick.Clear();
        list.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickClose));
    }

    public override void Awake()
    {
        this.InitInspector();
        // Runs the show handler once for its own name so the init listener is registered on first
        // activation, before any show event arrives.
        this.HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UION_SETACTIVEON, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIOFF_SETACTIVEOFF, new MyEventHandler<string>(this.HandleOnDisable));
    }

    private void HandleOnEnable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_BENYUANDROPBOX_INIT, new MyEventHandler<int>(this.Init));
    }

    private void HandleOnDisable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_BENYUANDROPBOX_INIT, new MyEventHandler<int>(this.Init));
    }

    public override void Dispose()
    {
        // Drops the init listener as well as the show and hide listeners.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UION_SETACTIVEON, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIOFF_SETACTIVEOFF, new MyEventHandler<string>(this.HandleOnDisable));
    }

    public void OnClickClose()
    {
        UIManager.CloseUI((int)EUIID.UI_TIANDAOSHENGYUAN_DROPBOX);
    }

    public void Init(int nIndex)
    {
        // The reward row id is (nIndex - 1) * 100 + 6, so stage 1 reads row 6 and stage 3 reads
        // row 206; the stage row itself is looked up by nIndex directly.
        Tab_TianDaoShengYuanReward dataById = DataInstance<Tab_TianDaoShengYuanReward>.Instance.GetDataById((nIndex - 1) * 100 + 6);
        Tab_TianDaoShengYuan vTab = DataInstance<Tab_TianDaoShengYuan>.Instance.GetDataById(nIndex);
        if (dataById == null || vTab == null)
        {
            Debug.LogError("TianDaoSHengYuanTab Error: Id =" + ((nIndex - 1) * 100 + 6));
            // A missing row closes the preview instead of leaving it with the previous cells.
            OnClickClose();
            return;
        }

        m_MiaoSuLabel.text = StrDictionary.GetClientDictionaryString("#{" + vTab.LabelStrId + "}");

        // Walks children from the last index down so removing one does not shift the indices still
        // to visit; detaching first takes the cell out of the grid before Reposition runs.
        for (int c = m_Grid.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = m_Grid.transform.GetChild(c);
            if (child.gameObject == m_Item)
            {
                continue;
            }
            child.parent = null;
            DeleteChildObj(child.gameObject, false);
        }

        // ItemIDList and ItemNumList are read at the same index, so they must be the same length;
        // ids of zero or below are skipped.
        for (int i = 0; i < dataById.ItemIDList.Count; i++)
        {
            if (dataById.ItemIDList[i] <= 0)
            {
                continue;
            }

            // Ids whose integer quotient by 100000000 is 1 (100000000 to 199999999) are shown as
            // ordinary items; every other positive id goes to the BenYuan branch.
            if (dataById.ItemIDList[i] / 100000000 == 1)
            {
                var item = new Games.Item.CItem();
                item.ItemId = dataById.ItemIDList[i];
                item.ItemCount = dataById.ItemNumList[i];
                item.BindFlag = true;
                // Previous children are removed at the start of each Init call, so the grid holds
                // only this call's items.
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Item, true);

                UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));
                itemCtrl.rootObj.SetActive(true);
                itemCtrl.ChangeItem(item);

                itemCtrl.m_ShowGetPath = false;
            }
            else
            {
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Item, true);

                BenYuanItemCtrl itemCtrl = this.CheckAndAddComp<BenYuanItemCtrl>(go);
                itemCtrl.SetAtlasPrefab(m_Atlas);
                itemCtrl.SetQualityEffectPrefab(m_Effect);
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.NoneBtnOnClick));
                itemCtrl.rootObj.SetActive(true);
                itemCtrl.IsShowBtn(false);
                itemCtrl.ChangeItem(dataById.ItemIDList[i]);
                itemCtrl.IsShowBtn(false);
                // A count of 1 leaves the count text empty; any other count is written out.
                if (dataById.ItemNumList[i] != 1)
                {
                    itemCtrl.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = dataById.ItemNumList[i].ToString();
                }
                else
                {
                    itemCtrl.rootTransform.Find("ItemCountTxt").GetComponent<UILabel>().text = "";
                }
                itemCtrl.SetGetPath(false);
            }
        }
        // Lays out the new cells once, after all of them exist.
        m_Grid.Reposition();
    }
}
