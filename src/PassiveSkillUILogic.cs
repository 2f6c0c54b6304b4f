/*
 * Builds a grid of passive-skill buttons, one for each Tab_SkillList row, and shows the selected
 * row's details in a fixed side panel. Awake binds the widgets from the AttributeList by index. It
 * then calls Start, which fills the grid through Init and selects the first child. A click parses
 * the skill id from the button's GameObject name, re-enables all buttons, disables the clicked one
 * and refreshes the panel. The lock markers in the items and the panel are shown when the player's
 * PassiveSkillList lacks that passive skill id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;

internal class PassiveSkillUILogic : ComponentBase {

    GameObject PassiveSkillPrefab;
    UIGrid PassiveSkillList;
    UILabel SkillName;
    UILabel SkillGetPath;
    UISprite SkillIcon;
    UILabel SkillDesc;
    GameObject SkillLock;
    UILabel PathItemName;

    private int CurId;
    /// <summary>
    /// IsFirst stops the click sound for the automatic selection made in Start, so only later
    /// clicks play it.
    /// </summary>
    private bool IsFirst;

    public override void Awake() {

        CurId = -1;
        IsFirst = true;
        // The indices below must match the order of m_lstGameObj in this AttributeList.
        List<GameObject> l_list = this.rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        PassiveSkillPrefab = l_list[0];
        PassiveSkillList = l_list[1].GetComponent<UIGrid>();
        SkillName = l_list[2].GetComponent<UILabel>();
        SkillGetPath = l_list[3].GetComponent<UILabel>();
        SkillIcon = l_list[4].GetComponent<UISprite>();
        SkillDesc = l_list[5].GetComponent<UILabel>();
        SkillLock = l_list[6];
        PathItemName = l_list[7].GetComponent<UILabel>();

        UIEventListener.Get(PassiveSkillPrefab).onClick = OnPassiveSkillBtnClick;

        // Start is called directly here, so the grid is built and a selection is made as soon as
        // Awake runs.
        this.Start();
    }

    private void Start() {
        Init();
        // Init must run first so that child 0 exists and has a numeric name; this relies on the
        // grid having at least one child.
        OnPassiveSkillBtnClick(PassiveSkillList.transform.GetChild(0).gameObject);
    }

    public override void Dispose() {
        for (int i = 0; i < PassiveSkillList.transform.childCount; i++) {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(PassiveSkillList.transform.GetChild(i).GetComponent<UIButton>());
        }

        PassiveSkillPrefab = null;
        PassiveSkillList = null;
        SkillName = null;
        SkillGetPath = null;
        SkillIcon = null;
        SkillDesc = null;
        SkillLock = null;
        PathItemName = null;
    }

    public void OnPassiveSkillBtnClick(GameObject go) {
        int l_skillId = -1;
        // Init names each item after its table key; a child whose name is not numeric makes the
        // click do nothing, with no state change.
        if (!int.TryParse(go.name, out l_skillId))
            return;
        CurId = l_skillId;
        ClearAllButton();

        UIButton l_btn = go.GetComponent<UIButton>();
        // Disabling the clicked button after ClearAllButton leaves it as the only disabled button,
        // which marks the selection.
        if (l_btn != null) l_btn.isEnabled = false;

        UpdateRightPanel(l_skillId);

        if (!IsFirst)
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        IsFirst = false;
    }

    private void Init() {

        int l_childCount = 0;
        // Existing children are reused by index before new ones are cloned. For example, with 3
        // children and 5 rows, children 0–2 are reused and 2 clones are added. With 2 rows, child
        // 2 is hidden by the loop after this one.
        var l_allData = Shark.DataInstance<Tab_SkillList>.Instance.GetData().GetEnumerator();
        while (l_allData.MoveNext()) {
            GameObject l_item = null;
            if (l_childCount < PassiveSkillList.transform.childCount) {
                l_item = PassiveSkillList.transform.GetChild(l_childCount).gameObject;
                l_item.SetActive(true);
            }

            if (l_item == null) {
                l_item = GameObject.Instantiate(PassiveSkillPrefab);
                l_item.transform.parent = PassiveSkillList.transform;
                l_item.transform.localPosition = Vector3.zero;
                l_item.transform.localRotation = Quaternion.identity;
                l_item.transform.localScale = Vector3.one;
            }

            // The key is stored in the name so that OnPassiveSkillBtnClick can get the id back.
            l_item.name = l_allData.Current.Key.ToString();
            UIEventListener.Get(l_item).onClick = OnPassiveSkillBtnClick;

            l_childCount++;
            ResetSkillUnit(l_item.transform, l_allData.Current.Value);
        }

        for (int i = l_childCount; i < PassiveSkillList.transform.childCount; i++)
            PassiveSkillList.transform.GetChild(i).gameObject.SetActive(false);

        PassiveSkillList.Reposition();
    }

    private void ResetSkillUnit(Transform trans, Tab_SkillList vSkillList) {
        // When the row or its passive base is missing, the item keeps whatever labels it showed
        // before, because nothing is cleared.
        if (vSkillList == null)
            return;

        Tab_PassiveSkillBase l_tab_pkill = Shark.DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(vSkillList.PassiveSkillID);
        if (l_tab_pkill == null)
            return;

        // Each child node is optional, and a missing one is skipped.
        Transform l_node = trans.Find("Name");
        if (l_node != null)
            UIManager.SetLabel(l_node.GetComponent<UILabel>(), l_tab_pkill.Name);

        l_node = trans.Find("GetPath");
        if (l_node != null)
            UIManager.SetLabel(l_node.GetComponent<UILabel>(), vSkillList.Introduce);

        l_node = trans.Find("Icon");
        if (l_node != null)
            UIManager.SetSprite(l_node.GetComponent<UISprite>(), l_tab_pkill.Icon);

        l_node = trans.Find("Lock");
        if (l_node != null)
            l_node.gameObject.SetActive(!ActivePassiveSkill(vSkillList.PassiveSkillID));
    }

    private void UpdateRightPanel(int nId) {
        Tab_SkillList l_tab_slist = Shark.DataInstance<Tab_SkillList>.Instance.GetDataById(nId);
        if (l_tab_slist == null)
            return;

        Tab_PassiveSkillBase l_tab_pkill = Shark.DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(l_tab_slist.PassiveSkillID);
        if (l_tab_pkill == null)
            return;

        UIManager.SetLabel(SkillName, l_tab_pkill.Name);
        UIManager.SetLabel(SkillGetPath, l_tab_slist.GetPathName);
        UIManager.SetSprite(SkillIcon, l_tab_pkill.Icon);
        UIManager.SetLabel(PathItemName, l_tab_slist.PathItemName);
        // Swaps one inline colour code in the description for another, then prefixes an NGUI
        // colour tag so untagged text takes that colour.
        string l_desc = UITool.GetPassiveDesc(l_tab_pkill).Replace("399ff6", "1851a6");
        l_desc = "[43596bFF]" + l_desc;
        UIManager.SetLabel(SkillDesc, l_desc);
        SkillLock.SetActive(!ActivePassiveSkill(l_tab_slist.PassiveSkillID));
    }

    private bool ActivePassiveSkill(int nId) {
        // Ownership is tested with the passive skill id, not the SkillList key used for names and
        // selection.
        return GameManager.gameManager.PlayerDataPool.PassiveSkillList.Contains(nId);
    }

    private void ClearAllButton() {
        // This also re-enables buttons on hidden children.
        for (int i = 0; i < PassiveSkillList.transform.childCount; i++) {
            UIButton l_btn = PassiveSkillList.transform.GetChild(i).GetComponent<UIButton>();
            if (l_btn != null)
                l_btn.isEnabled = true;
        }
    }
}
