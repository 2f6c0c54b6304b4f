/*
 * Plays the reveal of newly unlocked items after a big tower stage and offers a button to move on.
 * Awake resolves widgets, hides the button and subscribes to ET_FuWenUnLockEx while the panel's
 * container is active. It then calls Start, which asks TowerPanel for the unlock list of the
 * current big tower id. A non-empty list goes to UnLockNewFuWen, which picks the title and
 * launches StartShowFuWenIcon; that coroutine rebuilds both grids, reveals one entry every 0.2 s
 * and starts ShowBtns on the last entry. Effects are created under group names that
 * HandleOnDisable later removes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using Games.GlobeDefine;

public class     UnLockNewFuWenPanel : ComponentBase
{
    private GameObject m_prfbNewFnWenItem;
    private UIGrid m_grid;
    private UIGrid m_effectGrid;
    private GameObject m_redrawBtn;
    private GameObject m_effectPoint;
    private List<NewFuWenItem> m_lstNewFuWen;

    private GameObject m_titleType;
    private GameObject m_titleKong;

    string EFFECT_NAME_REDRAW;

    #region 重载函数

    public override void Awake()
    {
        // The same string serves as the effect resource suffix and as the group name removed in
        // HandleOnDisable.
        EFFECT_NAME_REDRAW = "BG_UI_lingqu_story_01";

        SetAttributes();

		m_redrawBtn.SetActive(false);

        m_lstNewFuWen = new List<NewFuWenItem>();

        HandleOnEnable(rootObj.name);
        Start();//ID 不会变的 所以不用再去响应

        

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchSecondContainer, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchToMainContainer, HandleOnDisable);
    }
    #endregion

    #region 私有函数

    void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        m_prfbNewFnWenItem = attrList.m_lstGameObj[0];

        m_grid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_effectGrid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_redrawBtn = attrList.m_lstGameObj[3];
        m_effectPoint = attrList.m_lstGameObj[4];

        m_titleType = attrList.m_lstGameObj[5];
        m_titleKong = attrList.m_lstGameObj[6];

        m_redrawBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(GotoNextLevelBtnOnClick));
    }

    void Start()
    {
        List<int> lstItemId = new List<int>();
        List<int> lstPosId = new List<int>();
        List<int> lstEffectPosId = new List<int>();

        List<int> lstReadyEquipItem = TowerPanel.GetUnLockFuWenList(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.MDI_BigTowerCurrentId), ref lstItemId, ref lstPosId, ref lstEffectPosId);

        // An empty list shows UI 267 instead, the same id that the button handler closes.
        if (lstReadyEquipItem.Count > 0)
        {
            UnLockNewFuWen(lstReadyEquipItem);
        }
        else
        {
            UIManager.ShowUI(267);
        }
    }

    IEnumerator StartShowFuWenIcon(List<int> lstItemId)
    {
        // With three ids, the icons appear at about 0.2, 0.4 and 0.6 s, and ShowBtns waits 0.3 s
        // after the last one, so the button shows near 0.9 s.
        yield return new WaitForSeconds(0.2f);
        m_lstNewFuWen.Clear();
        ClearChildren(m_grid.transform);
        ClearChildren(m_effectGrid.transform);
        GameObject go = null;
        NewFuWenItem fuWenItem = null;
        for (int i = 0; i < lstItemId.Count; i++)
        {
            go = NGUITools.AddChild(m_grid.gameObject, m_prfbNewFnWenItem, true);
        }

        // A temporary empty object is cloned once per id, which gives the effect grid one child
        // per entry, and is then destroyed; the clones stay as effect anchors.
        go = new GameObject();
        for (int i = 0; i < lstItemId.Count; i++)
        {
            NGUITools.AddChild(m_effectGrid.gameObject, go, true);
		}
		m_effectGrid.Reposition ();
		GameObject.Destroy (go);

        m_grid.Reposition();
        for (int i = 0; i < lstItemId.Count; ++i)
        {
            // Children are taken by index, so the item grid must hold exactly the clones just
            // added, which the two ClearChildren calls above ensure.
            go = m_grid.transform.GetChild(i).gameObject;
            go.SetActive(true);
            fuWenItem = CheckAndAddComp<NewFuWenItem>(go);
            fuWenItem.ItemId = lstItemId[i];
            m_lstNewFuWen.Add(fuWenItem);

            // An id of -1 shows the inlay icon and a dictionary text instead of item info.
            if (fuWenItem.ItemId == -1)
            {
                fuWenItem.m_itemInfoContainer.SetActive(false);
                fuWenItem.m_inlayIcon.SetActive(true);
                fuWenItem.m_nameLabel.text = StrDictionary.GetClientDictionaryString("#{1667055}");
                fuWenItem.m_nameLabel.gameObject.SetActive(true);
                fuWenItem.m_nameLabel.color = Color.white;
            }
            else
            {
                Shark.Tab_CommonItem item = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(lstItemId[i]);
                if (item == null)
                {
                    // A missing table row skips the rest of this pass: the effect, the sound, the
                    // 0.2 s wait and, for the last id, ShowBtns.
                    continue;
                }
                fuWenItem.m_itemInfoContainer.SetActive(true);
                fuWenItem.m_inlayIcon.SetActive(false);

                CItem equipItem = new CItem();
                equipItem.ItemId = lstItemId[i];
                fuWenItem.Init(lstItemId[i]);

                // 盒子的效果
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", fuWenItem.m_onceEffectPoint, 0, "BG_UI_baoxiang_01", 5000);
            }

            EffectManager.Instance.CreateEffect("UIEffect/" + "BG_fuwen_jin_01", m_effectGrid.GetChild(i).gameObject, 0,  "BG_fuwen_jin_01");

            GameManager.gameManager.SoundManager.PlaySoundEffect(21043);

            if (i == lstItemId.Count - 1)
            {
                AddAndProcessCoroutine(ShowBtns());
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    private void ClearChildren(Transform parent)
    {
        // Each child is detached before deletion so childCount drops at once and the loop ends
        // even if the delete is deferred.
        while (parent.childCount > 0)
        {
            Transform child = parent.GetChild(0);
            child.gameObject.SetActive(false);
            child.parent = null;
            DeleteChildObj(child.gameObject, false);
        }
    }

    IEnumerator ShowBtns()
    {
        yield return new WaitForSeconds(0.3f);
        m_redrawBtn.SetActive(true);
        // The effect is created only when the anchor is empty, so repeated ShowBtns runs don't
        // stack copies.
        if (m_effectPoint.transform.childCount <= 0)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("UIEffect/").Append(EFFECT_NAME_REDRAW);
            EffectManager.Instance.CreateEffect(stringBuilder.ToString(), m_effectPoint, 0, EFFECT_NAME_REDRAW);
        }
    }

    public void GotoNextLevelBtnOnClick()
    {
        // Both branches close UI 267 with different flags, and UI 128 is opened only when the
        // current big tower id is not 101.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.MDI_BigTowerCurrentId) != 101)
        {
            UIManager.CloseUI(267, false, true);

            UIManager.ShowUI(128);
        }
        else
        {
            UIManager.CloseUI(267, true, false);
        }
    }

    void UnLockNewFuWen(List<int> lstItemId)
    {
        if (lstItemId == null)
        {
            return;
        }
        // m_titleKong is shown only for a list holding a single -1 entry; any other list gets
        // m_titleType.
        if (lstItemId.Count == 1 && lstItemId[0] == -1)
        {
            m_titleKong.SetActive(true);
            m_titleType.SetActive(false);
        }
        else
        {
            m_titleKong.SetActive(false);
            m_titleType.SetActive(true); 
        }

        AddAndProcessCoroutine(StartShowFuWenIcon(lstItemId));
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<List<int>>(EEventType.ET_FuWenUnLockEx, UnLockNewFuWen);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<List<int>>(EEventType.ET_FuWenUnLockEx, UnLockNewFuWen);

        // These group names match the last argument of each CreateEffect call in this class, so
        // all three effect kinds are cleared.
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_REDRAW);
        EffectManager.Instance.RemoveByGroupName("BG_UI_baoxiang_01");
        EffectManager.Instance.RemoveByGroupName("BG_fuwen_jin_01");

        GameManager.IsShowMain = true;
    }

    /// <summary>
    /// Resets IsShowMain as HandleOnDisable does, so the flag is set even when the object is
    /// destroyed without a switch event.
    /// </summary>
    void OnDestroy()
    {
        GameManager.IsShowMain = true;
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchSecondContainer, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchToMainContainer, HandleOnDisable);
    }
    #endregion
}
