/*
 * Draws one row of a gem list in one of two layouts. One shows the upgraded form of a gem (id + 1)
 * with a text description. The other shows the gem itself with its count, refinement level and up
 * to three attribute lines. Pressing and releasing the row toggles its selected background. Init
 * stores the equipment, slot, guid and level for other code to read; Awake must bind the children
 * before Init runs.
 */
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using Games.GlobeDefine;
using Shark;
using System.Text;

public class DiamondTableItem : ComponentBase
{
    public GameObject m_unSelectedBg;
    public GameObject m_selectedBg;
    public UIItemCtrl m_itemCtrl;
    public GameObject m_canLevelUpContainer;
    public GameObject m_canNotLevelUpContainer;
    public UILabel m_levelUpLabel;
    public UILabel m_propertyDescLabel;
    public UIGrid m_grid;
    public UILabel m_CuiLianLevel;

    public CItem m_equipInfo;

    public int SlotIndex{get; set;}

    public long DiamondGuid {get;set;}
    public int DiamondLevel {get; set; }

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Reads the AttributeList in fixed order, indices 0 to 9; index 9 is handed to the item
        // control as its quality effect.
        AttributeList attList = this.rootObj.GetComponent<AttributeList>();
        this.m_unSelectedBg = attList.m_lstGameObj[0];
        this.m_selectedBg = attList.m_lstGameObj[1];
        this.m_itemCtrl = CheckAndAddComp<UIItemCtrl>(attList.m_lstGameObj[2]);
        // Clicks on the item icon go to the item control's own handler, separate from the row's
        // press and release.
        this.m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.m_itemCtrl.BtnOnClick));
        this.m_canLevelUpContainer = attList.m_lstGameObj[3];
        this.m_canNotLevelUpContainer = attList.m_lstGameObj[4];
        this.m_levelUpLabel = attList.m_lstGameObj[5].GetComponent<UILabel>();
        this.m_propertyDescLabel = attList.m_lstGameObj[6].GetComponent<UILabel>();
        this.m_grid = attList.m_lstGameObj[7].GetComponent<UIGrid>();
        this.m_CuiLianLevel = attList.m_lstGameObj[8].GetComponent<UILabel>();

        this.m_itemCtrl.SetQualityEffect(attList.m_lstGameObj[9]);
        // Selected is true only while the row is pressed: press sets it, release clears it.
        UIEventTrigger eventTrigger = this.rootObj.GetComponent<UIEventTrigger>();
        eventTrigger.onPress.Add(new EventDelegate(this.OnDiamondTableItemPress));
        eventTrigger.onRelease.Add(new EventDelegate(this.OnDiamondTableItemRelease));
    }

    /// <summary>
    /// The selection state is read back from the selected background, so it always matches what is
    /// shown.
    /// </summary>
    public bool Selected
    {
        get
        {
            return this.m_selectedBg.gameObject.activeSelf;
        }
        set
        {
            this.m_selectedBg.gameObject.SetActive(value);
            this.m_unSelectedBg.gameObject.SetActive(!value);
        }
    }

    public int DiamondId
    {
        get;
        set;
    }
    /// <summary>
    /// bIsLevelUp chooses the layout; the count and refinement level are passed to the item only in
    /// the plain layout.
    /// </summary>
    public void Init(int nDiamondId, int nCount, bool bIsLevelUp, CItem vEquip, int nSlotIndex,long lGuid,int nLevel)
    {
        DiamondId = nDiamondId;
        m_equipInfo = vEquip;
        SlotIndex = nSlotIndex;
        Tab_DiamondBase diamondBase;
        CItem itemInfo = new CItem();
        DiamondGuid = lGuid;
        DiamondLevel = nLevel;
        if (bIsLevelUp)
        {
            this.m_canLevelUpContainer.SetActive(true);
            this.m_canNotLevelUpContainer.SetActive(false);
            // The upgraded gem is row nDiamondId + 1, so 30105 shows 30106. That row must exist,
            // because its Id is read directly.
            diamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId + 1);
            itemInfo.ItemId = diamondBase.Id;
            this.m_itemCtrl.ChangeItem(itemInfo);
            this.m_itemCtrl.SetShowGetWay(false);
            this.m_levelUpLabel.text = StrDictionary.GetClientDictionaryString("#{1635}");
            // A StrID of -1 hides the description label.
            if (diamondBase.StrID != -1)
            {
                //只需显示属性文本描述
                StringBuilder sb = new StringBuilder();
                sb.Append("#{").Append(diamondBase.StrID).Append("}");
                this.m_propertyDescLabel.text = StrDictionary.GetClientDictionaryString(sb.ToString());
                sb = null;
            }
            else
            {
                this.m_propertyDescLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            this.m_canLevelUpContainer.SetActive(false);
            this.m_canNotLevelUpContainer.SetActive(true);
            diamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId);
            itemInfo.ItemCount = nCount;
            itemInfo.ItemId = nDiamondId;
            itemInfo.CuiLianLevel = nLevel;
            this.m_itemCtrl.ChangeItem(itemInfo);
            this.m_itemCtrl.SetShowGetWay(false);
            //隐藏之前的内容
            int nChildCount = this.m_grid.transform.childCount;
            // Grid children from earlier calls are hidden before the new lines are drawn.
            for (int i = 0; i < nChildCount; i++)
            {
                this.m_grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            int nPropertyCount = GameManager.gameManager.PlayerDataPool.InlayData.GetPropertyCount(diamondBase);

            // Places lines by count: one attribute uses the middle child 1, two use children 0 and
            // 2, and three fill children 0 to 2. Any other count shows no lines.
            switch (nPropertyCount)
            {
                case 1:
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(1), diamondBase.AttributeIDList[0], diamondBase.AttributeValueList[0], false);
                    break;
                case 2:
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(0), diamondBase.AttributeIDList[0], diamondBase.AttributeValueList[0], false);
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(2), diamondBase.AttributeIDList[1], diamondBase.AttributeValueList[1], false);
                    break;
                case 3:
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(0), diamondBase.AttributeIDList[0], diamondBase.AttributeValueList[0], false);
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(1), diamondBase.AttributeIDList[1], diamondBase.AttributeValueList[1], false);
                    GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_grid.transform.GetChild(2), diamondBase.AttributeIDList[2], diamondBase.AttributeValueList[2], false);
                    break;
                default:
                    break;
            }
        }
        // 显示/隐藏锤炼等级
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201) == true)
        {
            if (nLevel > 0)
            {
                this.m_CuiLianLevel.gameObject.SetActive(true);
                // Shows 5 percent per refinement level, so level 4 gives "20%"; level 0 hides the
                // label.
                this.m_CuiLianLevel.text = (nLevel * 5) + "%";
            }
            else
            {
                this.m_CuiLianLevel.gameObject.SetActive(false);
            }
        }

    }

    public void OnDiamondTableItemPress()
    {
        this.Selected = true;
    }

    public void OnDiamondTableItemRelease()
    {
        this.Selected = false;
    }

    public override void Dispose()
    {
    }
}
