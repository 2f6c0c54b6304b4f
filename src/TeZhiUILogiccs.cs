#region

using System.Collections.Generic;
using Games.FakeObject;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

#endregion

/// <summary>
/// Trait page: equipped traits, summed attributes, passive skills, star-soul model preview, point
/// cost and notification dots, refreshed on each show of this UI.
/// </summary>
public class TeZhiUILogiccs : ComponentBase
{
    private UILabel m_CostLab;
    private FakeObject FakeObj;

    private UISprite m_XingHunName;

    private UITexture m_FakeTexture;

    private UnityEngine.GameObject m_TeZhiRoot; //特质布局根节点

    private UnityEngine.GameObject m_AttrRoot; //属性根节点
    private UnityEngine.GameObject m_SkillRoot; //特技根节点

    private UnityEngine.GameObject m_FenJieRedPoint; //分解红点
    private UnityEngine.GameObject m_BagRedPoint; //背包红点
    private UnityEngine.GameObject m_NoEquip; //无装备显示

    private UIScrollView m_ScrollView; //特技滑动区域


    private UILabel m_NoEquipLab;


    private AttributeList attrilist;


    public override void Awake()
    {
        var tempList = GetAttrList();
        attrilist = tempList;

        // The order of entries in the AttributeList is a contract with the prefab: index 0 trait
        // root, 1 attributes, 2 skills, 3 and 4 dots, 5 empty-state label, 6 scroll view.
        var tempGoList = tempList.m_lstGameObj;
        m_TeZhiRoot = tempGoList[0];
        m_AttrRoot = tempGoList[1];
        m_SkillRoot = tempGoList[2];
        m_FenJieRedPoint = tempGoList[3];
        m_BagRedPoint = tempGoList[4];
        m_NoEquip = tempGoList[5];
        m_ScrollView = tempGoList[6].GetComponent<UIScrollView>();

        m_XingHunName = tempList.m_lstSprite[0];
        m_FakeTexture = tempList.m_lstTexture[0];
        m_CostLab = tempList.m_lstLabel[0];

        var tempBtnList = tempList.m_lstUIButton;
        tempBtnList[0].onClick.Add(new EventDelegate(HelpBtnOnClick));
        tempBtnList[1].onClick.Add(new EventDelegate(BagBtnOnClick));
        tempBtnList[2].onClick.Add(new EventDelegate(FenJieBtnOnClick));


        InitTransform();


        // Created before HandleOnEnable runs below, because ShowFake calls initFakeObject on it
        // without a null check.
        FakeObj = new FakeObject();

        // Fill the page once right away, since the page can already be open before the show event
        // is registered.
        HandleOnEnable(rootObj.name);

        // Show and hide events are broadcast with a UI name, so both handlers filter by
        // rootObj.name and ignore events for other screens.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIE_SingalShowUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIE_SingalHideUI, HandleOnDisable);
    }

    private void InitTransform()
    {
        for (var i = 0; i < m_TeZhiRoot.transform.childCount; i++) //初始化特质列表
            this.CheckAndAddComp<TeZhiItem>(m_TeZhiRoot.transform.GetChild(i).gameObject);


        for (var i = 0; i < m_SkillRoot.transform.childCount; i++) //初始化特技列表
            this.CheckAndAddComp<TeZhiSkillItem>(m_SkillRoot.transform.GetChild(i).gameObject);
    }


    /// <summary>
    ///     开启UI
    /// </summary>
    /// <param name="str"></param>
    private void HandleOnEnable(string str)
    {
        // Only react when the shown UI is this page.
        if (!IsEqualObjName(str)) return;


        InitTeZhiList();

        UpdateAttr();
        UpdateSkill();

        if (FakeObj != null) FakeObj.ShowFakeObj();
        ShowFake();

        CheckTeZhiFenJieRedPoint();
        CheckTeZhiBagRedPoint();
        UpdateTeZhiPoint();

        // Data events are subscribed only while the page is visible and removed in
        // HandleOnDisable, so a hidden page does no refresh work.
        CEventManager.Instance.RegisterEvent(EEventType.Status_UpdateTeZhi, UpdateTeZhiComponent); //特质数据发生变化
        CEventManager.Instance.RegisterEvent(EEventType.CheckTeZhiFenJie, CheckTeZhiFenJieRedPoint); //检查特质分解红点
        CEventManager.Instance.RegisterEvent(EEventType.CheckTeZhiBag, CheckTeZhiBagRedPoint); //检查特质背包红点
        CEventManager.Instance.RegisterEvent(EEventType.UpdateTeZhiCost, UpdateTeZhiPoint); //特质消耗点数刷新   
    }

    /// <summary>
    ///     关闭UI
    /// </summary>
    /// <param name="str"></param>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;


        // false keeps the preview object for the next show; Dispose passes true through OnDestroy.
        if (FakeObj != null) FakeObj.HideFakeObj(false);


        CEventManager.Instance.UnRegisterEvent(EEventType.Status_UpdateTeZhi, UpdateTeZhiComponent); //特质数据发生变化
        CEventManager.Instance.UnRegisterEvent(EEventType.CheckTeZhiFenJie, CheckTeZhiFenJieRedPoint); //检查特质分解红点
        CEventManager.Instance.UnRegisterEvent(EEventType.CheckTeZhiBag, CheckTeZhiBagRedPoint); //检查特质背包红点
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTeZhiCost, UpdateTeZhiPoint); //特质消耗点数刷新
    }

    public override void Dispose()
    {
        // Runs the hide path first so the data-event handlers are removed even if no hide event
        // arrived.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIE_SingalShowUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIE_SingalHideUI, HandleOnDisable);

        m_TeZhiRoot = null;
        m_AttrRoot = null;
        m_SkillRoot = null;
        m_FenJieRedPoint = null;
        m_BagRedPoint = null;
        m_NoEquip = null;
        m_ScrollView = null;
        m_XingHunName = null;
        m_FakeTexture = null;
        m_CostLab = null;

        for (var i = 0; i < attrilist.m_lstUIButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrilist.m_lstUIButton[i]);
        }
        OnDestroy();
    }

    public void OnDestroy()
    {
        if (FakeObj != null) FakeObj.HideFakeObj(true);
    }

    public override void Update()
    {
        if (FakeObj != null) FakeObj.Update();
    }

    public void ShowFake()
    {
        // If the selected star soul has no table row, the name sprite, model and texture keep what
        // they showed before.
        var xingHunId = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
        var data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(xingHunId);
        if (data == null) return;

        m_XingHunName.spriteName = data.StarSoulName;
        FakeObj.initFakeObject(data.FakeObjId,
            GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.DiscDisplay, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EM_AVATAR_TYPE_XINGHUN);
        // The preview texture is the render target of the scene's fake-object camera, so the model
        // appears in the UI without a separate camera here.
        m_FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }

    private void UpdateTeZhiComponent()
    {
        InitTeZhiList();
        UpdateAttr();
        UpdateSkill();
        CheckTeZhiFenJieRedPoint();
    }

    private void InitTeZhiList()
    {
        // Slot numbers are 1-based: child i shows the trait equipped in slot i + 1.
        for (var i = 0; i < m_TeZhiRoot.transform.childCount; i++) //初始化特质列表
        {
            var comp = this.CheckAndAddComp<TeZhiItem>(m_TeZhiRoot.transform.GetChild(i).gameObject); //初始化特质列表
            var teZhiItem = GameManager.gameManager.PlayerDataPool.XingHunData.GetEquipedTeZhiBuComponent(i + 1); //从已装备的特质中找 
            comp.InitItem(teZhiItem, i + 1);
        }
    }

    /// <summary>
    ///     检查特质分解入口红点
    /// </summary>
    public void CheckTeZhiFenJieRedPoint()
    {
        var result = GameManager.gameManager.PlayerDataPool.XingHunData.CheckTeZhiFenJieRedPoint();
        m_FenJieRedPoint.SetActive(result);
    }

    /// <summary>
    ///     检查特质背包红点
    /// </summary>
    public void CheckTeZhiBagRedPoint()
    {
        var result = GameManager.gameManager.PlayerDataPool.XingHunData.CheckTeZhiBagRedPoint();
        m_BagRedPoint.SetActive(result);
    }


    private void UpdateAttr()
    {
        var AttrList = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiAllAttr();
        // With no summed attributes the empty-state label gets dictionary string 4320 and every
        // attribute row below is hidden.
        if (AttrList.Count > 0) m_NoEquip.SetActive(false);
        else
        {
            m_NoEquip.GetComponent<UILabel>().text = StrDictionary.GetSimpleString(4320);
            m_NoEquip.SetActive(true);
        }
        // The rows are a fixed pool; attributes beyond the child count are not shown, and spare
        // rows are hidden.
        for (var i = 0; i < m_AttrRoot.transform.childCount; i++) //初始化属性列表
        {
            var item = m_AttrRoot.transform.GetChild(i);
            var AttrPrefab = item.GetComponent<UILabel>(); //入口，属性预设
            // Each row prefab needs a child named "AttrValue" with a UILabel, or this throws.
            var AttrValue = AttrPrefab.transform.Find("AttrValue").GetComponent<UILabel>(); //属性数值
            if (i < AttrList.Count)
            {
                var ent = AttrList[i];
                item.gameObject.SetActive(true);
                AttrPrefab.text = UITool.GetFormatAttrName(ent.AttrId) + ":";
                AttrValue.text = UIManager.GetAttrValueTxt(ent.AttrValue, (EPropertyType) ent.AttrId, 0);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }


    private void UpdateTeZhiPoint()
    {
        m_CostLab.text = GameManager.gameManager.PlayerDataPool.XingHunData.TeZhiPoint.ToString();
        // Fires Status_UpdateTeZhi, which while visible also runs UpdateTeZhiComponent, so a cost
        // change redraws the whole trait list.
        CEventManager.Instance.FireEvent(EEventType.Status_UpdateTeZhi);
    }

    public void UpdateSkill()
    {
        var SkillList = new List<Tab_XingHunTeZhiPassiveSkill>();
        foreach (var p in DataInstance<Tab_XingHunTeZhiPassiveSkill>.Instance.GetData())
        {
            SkillList.Add(p.Value);
        }
        // Ascending by unlock level, so the list reads in unlock order. Subtraction is fine for
        // level-sized values.
        SkillList.Sort((left, right) => left.UnLockLevel - right.UnLockLevel);

        // Up to 8 skills fit without scrolling, so dragging is turned off at that size.
        if (SkillList.Count <= 8)
            m_ScrollView.enabled = false;
        else
            m_ScrollView.enabled = true;

        for (var i = 0; i < m_SkillRoot.transform.childCount; i++) //初始化技能
        {
            var item = m_SkillRoot.transform.GetChild(i);
            if (i < SkillList.Count)
            {
                item.gameObject.SetActive(true);
                this.CheckAndAddComp<TeZhiSkillItem>(item.gameObject).InitItem(SkillList[i]);
            }
            else
                item.gameObject.SetActive(false);
        }
    }

    public void BagBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UIManager.ShowUI(432, null);
    }

    public void FenJieBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UIManager.ShowUI(431, null);
    }

    public void HelpBtnOnClick()
    {
        var instruction = StrDictionary.GetClientDictionaryString("#{1662489}");
        var strContent = StrDictionary.GetClientDictionaryString("#{1662490}");

        HelpTipsUI.OpenWaitBox(strContent, instruction, NGUIText.Alignment.Left);
    }
}
